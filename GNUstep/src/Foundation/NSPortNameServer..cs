/*
 * Base wrapper for the runtime's NSPortNameServer. NSMessagePortNameServer and
 * NSSocketPortNameServer derive from it, but each caches its own class.
 */
namespace GNUstep.Foundation 
{
    public class NSPortNameServer: NSObject
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSPortNameServer(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                // The first access fetches the class and registers NCreateInstance; later accesses
                // return the same object.
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSPortNameServer");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSPortNameServer.ObjectiveCClass;
        }

        internal unsafe NSPortNameServer (objc_object *oid) : base(oid)
        {
        }

        public NSPortNameServer () {}
        
		private static Class _pclass = null;
	}
}
