/*
 * Represents the runtime's NSInputStream. ObjectiveCClass resolves and caches the class once, and
 * Class reports it for every instance.
 */
namespace GNUstep.Foundation 
{
    public class NSInputStream: NSStream
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSInputStream(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSInputStream");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSInputStream.ObjectiveCClass;
        }

        internal unsafe NSInputStream (objc_object *oid) : base(oid)
        {
        }

        /// <summary>
        /// Builds a wrapper through the parameterless NSStream and NSObject constructors; no native
        /// pointer is passed here.
        /// </summary>
        public NSInputStream () {}
        
		private static Class _pclass = null;
	}
}
