/*
 * Wrapper for the runtime's NSSortDescriptor, declared copyable and codable. Its code finds the
 * runtime class by name on first use and keeps it in _pclass.
 */
namespace GNUstep.Foundation 
{
    public class NSSortDescriptor: NSObject ,INSCopying,INSCoding
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSSortDescriptor(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSSortDescriptor");
                    // Registering the creator here means wrappers built for native pointers come
                    // back typed as NSSortDescriptor.
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSSortDescriptor.ObjectiveCClass;
        }

        internal unsafe NSSortDescriptor (objc_object *oid) : base(oid)
        {
        }

        public NSSortDescriptor () {}
        
		private static Class _pclass = null;
	}
}
