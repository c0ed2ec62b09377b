/*
 * Represents the runtime's NSThread as an NSObject subclass whose code is limited to lazy class
 * lookup and pointer wrapping.
 */
namespace GNUstep.Foundation 
{
    public class NSThread: NSObject
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSThread(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                // This check limits the lookup and creator registration to the first access.
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSThread");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSThread.ObjectiveCClass;
        }

        internal unsafe NSThread (objc_object *oid) : base(oid)
        {
        }

        public NSThread () {}
        
		private static Class _pclass = null;
	}
}
