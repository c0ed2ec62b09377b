/*
 * Wraps the runtime's NSURLCache class. After the first lookup the class stays in _pclass and
 * backs both ObjectiveCClass and Class.
 */
namespace GNUstep.Foundation 
{
    public class NSURLCache: NSObject
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSURLCache(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSURLCache");
                    // From here on the class builds NSURLCache wrappers through NCreateInstance.
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSURLCache.ObjectiveCClass;
        }

        internal unsafe NSURLCache (objc_object *oid) : base(oid)
        {
        }

        public NSURLCache () {}
        
		private static Class _pclass = null;
	}
}
