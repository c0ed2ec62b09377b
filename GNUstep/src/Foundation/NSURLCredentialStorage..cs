/*
 * Wrapper for the runtime's NSURLCredentialStorage. The first access fetches the class by name and
 * registers NCreateInstance as its creator.
 */
namespace GNUstep.Foundation 
{
    public class NSURLCredentialStorage: NSObject
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSURLCredentialStorage(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSURLCredentialStorage");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            // Reads through ObjectiveCClass, so calling this first also performs the lookup.
            return (Class)NSURLCredentialStorage.ObjectiveCClass;
        }

        internal unsafe NSURLCredentialStorage (objc_object *oid) : base(oid)
        {
        }

        public NSURLCredentialStorage () {}
        
		private static Class _pclass = null;
	}
}
