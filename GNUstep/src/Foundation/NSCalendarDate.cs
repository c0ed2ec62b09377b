/*
 * Binds the runtime class NSCalendarDate to this wrapper: it is fetched by name on first use and
 * given a factory that wraps native pointers as NSCalendarDate, an NSDate subclass.
 */
namespace GNUstep.Foundation
{
	public partial class NSCalendarDate : NSDate
	{
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSCalendarDate (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSCalendarDate");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSCalendarDate (objc_object *oid)
			: base(oid)
		{
		}

		public NSCalendarDate ()
		{
		}

		private static Class _pclass = null;
	}
}
