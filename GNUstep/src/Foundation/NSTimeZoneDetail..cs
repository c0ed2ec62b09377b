/*
 * Gives the runtime's NSTimeZoneDetail a managed type derived from NSTimeZone. Its class is cached
 * after the first lookup, and a creator wraps native pointers.
 */
namespace GNUstep.Foundation 
{
    public class NSTimeZoneDetail: NSTimeZone
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSTimeZoneDetail(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSTimeZoneDetail");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            // Because _pclass is private to each class, this reports NSTimeZoneDetail, not its
            // parent.
            return (Class)NSTimeZoneDetail.ObjectiveCClass;
        }

        internal unsafe NSTimeZoneDetail (objc_object *oid) : base(oid)
        {
        }

        public NSTimeZoneDetail () {}
        
		private static Class _pclass = null;
	}
}
