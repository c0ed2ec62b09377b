/*
 * Wrapper type for the runtime's NSCountedSet, which sits under NSMutableSet here and keeps its
 * own cached class rather than sharing the parent's.
 */
namespace GNUstep.Foundation 
{
    public class NSCountedSet: NSMutableSet
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSCountedSet(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                // The field is null only until the first access; the lookup and creator
                // registration then happen once.
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSCountedSet");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSCountedSet.ObjectiveCClass;
        }

        internal unsafe NSCountedSet (objc_object *oid) : base(oid)
        {
        }

        public NSCountedSet () {}
        
		private static Class _pclass = null;
	}
}
