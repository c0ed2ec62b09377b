/*
 * Connects the NSMessagePortNameServer runtime class to a managed NSPortNameServer subclass. The
 * class is cached after a single lookup by name, and a creator for wrappers is registered on it.
 */
namespace GNUstep.Foundation 
{
    public class NSMessagePortNameServer: NSPortNameServer
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSMessagePortNameServer(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSMessagePortNameServer");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        /// <summary>
        /// Each subclass keeps its own _pclass, so this reports NSMessagePortNameServer even though
        /// the base also defines ObjectiveCClass.
        /// </summary>
        public override Class Class()
        {
            return (Class)NSMessagePortNameServer.ObjectiveCClass;
        }

        internal unsafe NSMessagePortNameServer (objc_object *oid) : base(oid)
        {
        }

        public NSMessagePortNameServer () {}
        
		private static Class _pclass = null;
	}
}
