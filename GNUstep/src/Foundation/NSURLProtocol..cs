/*
 * Gives the runtime's NSURLProtocol a managed NSObject subclass whose code resolves the class
 * lazily and builds wrappers from native pointers.
 */
namespace GNUstep.Foundation 
{
    public class NSURLProtocol: NSObject
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSURLProtocol(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSURLProtocol");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                // Later reads return the cached class without another lookup.
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSURLProtocol.ObjectiveCClass;
        }

        internal unsafe NSURLProtocol (objc_object *oid) : base(oid)
        {
        }

        public NSURLProtocol () {}
        
		private static Class _pclass = null;
	}
}
