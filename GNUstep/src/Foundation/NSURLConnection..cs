/*
 * Exposes the runtime's NSURLConnection as a managed NSObject subclass. The class is fetched by
 * name on first use, and NCreateInstance wraps native pointers.
 */
namespace GNUstep.Foundation 
{
    public class NSURLConnection: NSObject
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSURLConnection(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSURLConnection");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSURLConnection.ObjectiveCClass;
        }

        internal unsafe NSURLConnection (objc_object *oid) : base(oid)
        {
        }

        /// <summary>
        /// Runs only the base parameterless constructor; no native pointer is supplied.
        /// </summary>
        public NSURLConnection () {}
        
		private static Class _pclass = null;
	}
}
