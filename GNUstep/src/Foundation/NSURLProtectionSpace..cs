/*
 * Wraps the runtime's NSURLProtectionSpace and declares INSCopying. ObjectiveCClass fetches the
 * class by name once, caches it and attaches a creator for wrapping native pointers.
 */
namespace GNUstep.Foundation 
{
    public class NSURLProtectionSpace: NSObject ,INSCopying
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSURLProtectionSpace(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSURLProtectionSpace");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        /// <summary>
        /// Every instance reports the one cached class object.
        /// </summary>
        public override Class Class()
        {
            return (Class)NSURLProtectionSpace.ObjectiveCClass;
        }

        internal unsafe NSURLProtectionSpace (objc_object *oid) : base(oid)
        {
        }

        public NSURLProtectionSpace () {}
        
		private static Class _pclass = null;
	}
}
