/*
 * Gives the runtime's NSMutableURLRequest a managed type below NSURLRequest. The class is fetched
 * by name once and then served from _pclass.
 */
namespace GNUstep.Foundation 
{
    public class NSMutableURLRequest: NSURLRequest
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSMutableURLRequest(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSMutableURLRequest");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSMutableURLRequest.ObjectiveCClass;
        }

        /// <summary>
        /// Wraps a native object for NCreateInstance, passing the pointer up through NSURLRequest
        /// to NSObject.
        /// </summary>
        internal unsafe NSMutableURLRequest (objc_object *oid) : base(oid)
        {
        }

        public NSMutableURLRequest () {}
        
		private static Class _pclass = null;
	}
}
