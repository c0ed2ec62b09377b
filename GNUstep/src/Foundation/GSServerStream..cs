/*
 * Binds the GSServerStream runtime class to this NSStream subclass. The class is found by name on
 * first use, and its creator builds GSServerStream wrappers around native pointers.
 */
namespace GNUstep.Foundation 
{
    public class GSServerStream: NSStream
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new GSServerStream(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("GSServerStream");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            // Because _pclass is private to this class, this answers GSServerStream's class, not
            // NSStream's.
            return (Class)GSServerStream.ObjectiveCClass;
        }

        internal unsafe GSServerStream (objc_object *oid) : base(oid)
        {
        }

        public GSServerStream () {}
        
		private static Class _pclass = null;
	}
}
