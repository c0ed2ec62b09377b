/*
 * Ties the runtime's NSSocketPortNameServer to a managed NSPortNameServer subclass. The class is
 * resolved lazily, and NCreateInstance builds wrappers from native pointers.
 */
namespace GNUstep.Foundation 
{
    public class NSSocketPortNameServer: NSPortNameServer
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSSocketPortNameServer(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSSocketPortNameServer");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSSocketPortNameServer.ObjectiveCClass;
        }

        /// <summary>
        /// Forwards the pointer through NSPortNameServer to NSObject and stores nothing itself.
        /// </summary>
        internal unsafe NSSocketPortNameServer (objc_object *oid) : base(oid)
        {
        }

        public NSSocketPortNameServer () {}
        
		private static Class _pclass = null;
	}
}
