/*
 * Wraps the runtime's NSURLResponse, the parent of NSHTTPURLResponse. The class is found by name
 * on first use and kept in _pclass.
 */
namespace GNUstep.Foundation 
{
    public class NSURLResponse: NSObject ,INSCopying,INSCoding
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSURLResponse(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSURLResponse");
                    // Registers NCreateInstance so that native pointers for this class become
                    // NSURLResponse objects.
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSURLResponse.ObjectiveCClass;
        }

        internal unsafe NSURLResponse (objc_object *oid) : base(oid)
        {
        }

        public NSURLResponse () {}
        
		private static Class _pclass = null;
	}
}
