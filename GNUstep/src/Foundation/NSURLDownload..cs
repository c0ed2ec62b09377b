/*
 * Represents the runtime's NSURLDownload. The class is resolved on first use and kept, and
 * NCreateInstance wraps native pointers as NSURLDownload objects.
 */
namespace GNUstep.Foundation 
{
	public class NSURLDownload: NSObject
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSURLDownload(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSURLDownload");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSURLDownload.ObjectiveCClass;
        }

        /// <summary>
        /// The pointer goes to NSObject unchanged.
        /// </summary>
        internal unsafe NSURLDownload (objc_object *oid) : base(oid)
        {
        }

        public NSURLDownload () {}
        
		private static Class _pclass = null;
	}
}
