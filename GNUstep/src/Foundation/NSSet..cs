/*
 * Root of the set wrappers. The runtime's NSSet class is found once by name, and NSMutableSet and
 * NSCountedSet add their own cached classes on top.
 */
namespace GNUstep.Foundation 
{
    public class NSSet: NSObject ,INSCopying,INSMutableCopying,INSCoding
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSSet(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSSet");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        /// <summary>
        /// NSMutableSet and NSCountedSet override this again, so each reports its own class.
        /// </summary>
        public override Class Class()
        {
            return (Class)NSSet.ObjectiveCClass;
        }

        internal unsafe NSSet (objc_object *oid) : base(oid)
        {
        }

        public NSSet () {}
        
		private static Class _pclass = null;
	}
}
