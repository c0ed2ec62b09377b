/*
 * Managed type for the runtime's NSURLAuthenticationChallenge. ObjectiveCClass looks the class up
 * by name the first time and registers a creator that wraps native pointers as this type.
 */
namespace GNUstep.Foundation 
{
    public class NSURLAuthenticationChallenge: NSObject
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSURLAuthenticationChallenge(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSURLAuthenticationChallenge");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSURLAuthenticationChallenge.ObjectiveCClass;
        }

        /// <summary>
        /// Wraps an existing native object; nothing is stored beyond the pointer handed to
        /// NSObject.
        /// </summary>
        internal unsafe NSURLAuthenticationChallenge (objc_object *oid) : base(oid)
        {
        }

        public NSURLAuthenticationChallenge () {}
        
		private static Class _pclass = null;
	}
}
