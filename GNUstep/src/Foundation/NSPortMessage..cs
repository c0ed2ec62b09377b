/*
 * Wraps the runtime class NSPortMessage directly under NSObject. The class is resolved lazily, and
 * the registered creator builds NSPortMessage instances for native pointers.
 */
namespace GNUstep.Foundation 
{
    public class NSPortMessage: NSObject
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSPortMessage(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSPortMessage");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSPortMessage.ObjectiveCClass;
        }

        internal unsafe NSPortMessage (objc_object *oid) : base(oid)
        {
        }

        /// <summary>
        /// Sets nothing and only runs NSObject's parameterless constructor.
        /// </summary>
        public NSPortMessage () {}
        
		private static Class _pclass = null;
	}
}
