/*
 * Exposes the runtime's NSProcessInfo as a managed NSObject subclass whose only behaviour is lazy
 * class lookup and the wrapping of native pointers.
 */
namespace GNUstep.Foundation 
{
    public class NSProcessInfo: NSObject
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSProcessInfo(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSProcessInfo");
                    // The registered creator returns an NSProcessInfo for a given native object
                    // pointer.
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSProcessInfo.ObjectiveCClass;
        }

        internal unsafe NSProcessInfo (objc_object *oid) : base(oid)
        {
        }

        public NSProcessInfo () {}
        
		private static Class _pclass = null;
	}
}
