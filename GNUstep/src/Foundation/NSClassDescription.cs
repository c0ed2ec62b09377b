/*
 * Binds the runtime class NSClassDescription to this wrapper: one lookup by name caches the class
 * and installs the factory that wraps native pointers as NSClassDescription objects.
 */
namespace GNUstep.Foundation
{
	public partial class NSClassDescription : NSObject
	{
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSClassDescription (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSClassDescription");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSClassDescription (objc_object *oid)
			: base(oid)
		{
		}

		public NSClassDescription ()
		{
		}

		private static Class _pclass = null;
	}
}
