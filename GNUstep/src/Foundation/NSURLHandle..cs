/*
 * Managed type for the runtime's NSURLHandle, the sender type of the INSURLHandleClient callbacks
 * on NSURL. It caches the runtime class after one lookup.
 */
namespace GNUstep.Foundation 
{
    public class NSURLHandle: NSObject
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSURLHandle(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSURLHandle");
                    // The registered creator yields NSURLHandle wrappers for native pointers.
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSURLHandle.ObjectiveCClass;
        }

        internal unsafe NSURLHandle (objc_object *oid) : base(oid)
        {
        }

        public NSURLHandle () {}
        
		private static Class _pclass = null;
	}
}
