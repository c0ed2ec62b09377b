/*
 * Lets the runtime's NSCachedURLResponse objects appear as managed instances. Apart from lazily
 * caching the runtime class, the type only forwards a native pointer, or nothing, to NSObject.
 */
namespace GNUstep.Foundation 
{
    public class NSCachedURLResponse: NSObject ,INSCopying,INSCoding
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSCachedURLResponse(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSCachedURLResponse");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSCachedURLResponse.ObjectiveCClass;
        }

        /// <summary>
        /// Wraps an existing native object; the pointer goes straight to NSObject, and nothing else
        /// is set.
        /// </summary>
        internal unsafe NSCachedURLResponse (objc_object *oid) : base(oid)
        {
        }

        public NSCachedURLResponse () {}
        
		private static Class _pclass = null;
	}
}
