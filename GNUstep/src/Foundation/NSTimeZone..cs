/*
 * Wrapper for the runtime's NSTimeZone and the base of NSTimeZoneDetail; each caches its own
 * runtime class after one lookup by name.
 */
namespace GNUstep.Foundation 
{
    public class NSTimeZone: NSObject
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSTimeZone(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSTimeZone");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            // Returns this class's cached object, not one shared with NSTimeZoneDetail.
            return (Class)NSTimeZone.ObjectiveCClass;
        }

        internal unsafe NSTimeZone (objc_object *oid) : base(oid)
        {
        }

        public NSTimeZone () {}
        
		private static Class _pclass = null;
	}
}
