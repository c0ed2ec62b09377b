/*
 * Binds the runtime class NSPredicate to this wrapper: the class is fetched by name on first use
 * and given a factory that wraps native pointers as NSPredicate objects.
 */
namespace GNUstep.Foundation
{
	public partial class NSPredicate : NSObject, INSCopying, INSCoding {
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSPredicate (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSPredicate");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSPredicate (objc_object *oid)
			: base(oid)
		{
		}

		public NSPredicate ()
		{
		}

		private static Class _pclass = null;
	}
}
