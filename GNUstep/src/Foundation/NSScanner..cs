/*
 * Wraps the runtime's NSScanner and declares INSCopying. The code here only caches the runtime
 * class and builds wrappers from native pointers.
 */
namespace GNUstep.Foundation 
{
    public class NSScanner: NSObject ,INSCopying
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSScanner(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSScanner");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            // Returns the class cached in _pclass, so every NSScanner reports the same class
            // object.
            return (Class)NSScanner.ObjectiveCClass;
        }

        internal unsafe NSScanner (objc_object *oid) : base(oid)
        {
        }

        public NSScanner () {}
        
		private static Class _pclass = null;
	}
}
