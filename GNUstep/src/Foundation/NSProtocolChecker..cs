/*
 * Managed type for the runtime's NSProtocolChecker, derived from NSProxy rather than NSObject. Its
 * class is looked up once by name and cached.
 */
namespace GNUstep.Foundation 
{
    public class NSProtocolChecker: NSProxy
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSProtocolChecker(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSProtocolChecker");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSProtocolChecker.ObjectiveCClass;
        }

        /// <summary>
        /// Passes the native pointer to the NSProxy constructor without further work.
        /// </summary>
        internal unsafe NSProtocolChecker (objc_object *oid) : base(oid)
        {
        }

        public NSProtocolChecker () {}
        
		private static Class _pclass = null;
	}
}
