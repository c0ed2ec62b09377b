/*
 * Wrapper for the runtime's NSURLRequest and the base of NSMutableURLRequest; each of the two
 * resolves and caches its own runtime class.
 */
namespace GNUstep.Foundation 
{
    public class NSURLRequest: NSObject ,INSCopying,INSMutableCopying,INSCoding
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSURLRequest(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSURLRequest");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSURLRequest.ObjectiveCClass;
        }

        /// <summary>
        /// Also reached from NSMutableURLRequest's pointer constructor, which forwards its pointer
        /// here.
        /// </summary>
        internal unsafe NSURLRequest (objc_object *oid) : base(oid)
        {
        }

        public NSURLRequest () {}
        
		private static Class _pclass = null;
	}
}
