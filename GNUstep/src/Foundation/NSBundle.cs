/*
 * Binds the runtime class NSBundle to this wrapper: the class is fetched by name on first use and
 * given a factory, so native NSBundle pointers come back as NSBundle objects.
 */
namespace GNUstep.Foundation
{
	public partial class NSBundle : NSObject
	{
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSBundle (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSBundle");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSBundle (objc_object *oid)
			: base(oid)
		{
		}

		public NSBundle ()
		{
		}

		private static Class _pclass = null;
	}
}
