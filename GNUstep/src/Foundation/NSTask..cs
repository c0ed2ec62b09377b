/*
 * Managed wrapper for the runtime's NSTask, marked IGCFinalization. It resolves the runtime class
 * once by name and wraps native pointers as NSTask objects.
 */
namespace GNUstep.Foundation 
{
	public class NSTask: NSObject ,IGCFinalization
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSTask(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSTask");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSTask.ObjectiveCClass;
        }

        /// <summary>
        /// Called through the registered creator with a pointer to an existing native object.
        /// </summary>
        internal unsafe NSTask (objc_object *oid) : base(oid)
        {
        }

        public NSTask () {}
        
		private static Class _pclass = null;
	}
}
