/*
 * Wrapper for the runtime's NSMessagePort, derived from NSPort and marked IGCFinalization. Its own
 * code only resolves the runtime class lazily and wraps native pointers.
 */
namespace GNUstep.Foundation 
{
	public class NSMessagePort: NSPort ,IGCFinalization
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSMessagePort(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSMessagePort");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSMessagePort.ObjectiveCClass;
        }

        /// <summary>
        /// Reached from NCreateInstance, the creator registered on the class, with a pointer to an
        /// existing native object.
        /// </summary>
        internal unsafe NSMessagePort (objc_object *oid) : base(oid)
        {
        }

        public NSMessagePort () {}
        
		private static Class _pclass = null;
	}
}
