/*
 * Pairs the NSHTTPURLResponse runtime class with this NSURLResponse subclass, resolving it by name
 * on first request and caching the result.
 */
namespace GNUstep.Foundation 
{
    public class NSHTTPURLResponse: NSURLResponse
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSHTTPURLResponse(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSHTTPURLResponse");
                    // Hands NCreateInstance to the class, so a native object pointer is wrapped as
                    // an NSHTTPURLResponse rather than a plain NSURLResponse.
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSHTTPURLResponse.ObjectiveCClass;
        }

        internal unsafe NSHTTPURLResponse (objc_object *oid) : base(oid)
        {
        }

        public NSHTTPURLResponse () {}
        
		private static Class _pclass = null;
	}
}
