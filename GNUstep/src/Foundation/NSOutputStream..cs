/*
 * Managed counterpart of the runtime's NSOutputStream, a sibling of NSInputStream under NSStream.
 * Its class reference is resolved on first access.
 */
namespace GNUstep.Foundation 
{
    public class NSOutputStream: NSStream
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSOutputStream(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSOutputStream");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            // Answers the cached class, triggering the lookup if nothing has asked for it yet.
            return (Class)NSOutputStream.ObjectiveCClass;
        }

        internal unsafe NSOutputStream (objc_object *oid) : base(oid)
        {
        }

        public NSOutputStream () {}
        
		private static Class _pclass = null;
	}
}
