/*
 * Wrapper for the runtime's NSMutableSet, placed between NSSet and NSCountedSet. It holds nothing
 * but the native pointer and a lazily resolved class.
 */
namespace GNUstep.Foundation 
{
    public class NSMutableSet: NSSet
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSMutableSet(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSMutableSet");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSMutableSet.ObjectiveCClass;
        }

        internal unsafe NSMutableSet (objc_object *oid) : base(oid)
        {
        }

        public NSMutableSet () {}
        
		/// <summary>
		/// Static and private, so NSSet and NSCountedSet keep separate caches from this one.
		/// </summary>
		private static Class _pclass = null;
	}
}
