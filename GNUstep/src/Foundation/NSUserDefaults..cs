/*
 * Managed face of the runtime's NSUserDefaults. Its code resolves that class by name once, caches
 * it, and wraps native pointers through NCreateInstance.
 */
namespace GNUstep.Foundation 
{
    public class NSUserDefaults: NSObject
    {
        private static unsafe id NCreateInstance(objc_object* oid)
        {
            return new NSUserDefaults(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSUserDefaults");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSUserDefaults.ObjectiveCClass;
        }

        internal unsafe NSUserDefaults(objc_object* oid) : base(oid)
        {
        }

        /// <summary>
        /// Runs NSObject's parameterless constructor and sets nothing else.
        /// </summary>
        public NSUserDefaults() { }

        private static Class _pclass = null;
    }
}
