/*
 * Base stream wrapper for the runtime's NSStream. GSServerStream, NSInputStream and NSOutputStream
 * each extend it with a separately cached class.
 */
namespace GNUstep.Foundation 
{
    public class NSStream: NSObject
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSStream(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSStream");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSStream.ObjectiveCClass;
        }

        internal unsafe NSStream (objc_object *oid) : base(oid)
        {
        }

        /// <summary>
        /// Runs only NSObject's parameterless constructor; no pointer is given.
        /// </summary>
        public NSStream () {}
        
		private static Class _pclass = null;
	}
}
