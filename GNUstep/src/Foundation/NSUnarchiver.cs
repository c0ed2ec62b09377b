/*
 * Binds the runtime class NSUnarchiver to this wrapper: the class is fetched by name on first use
 * and given a factory that wraps native pointers as NSUnarchiver objects.
 */
namespace GNUstep.Foundation
{
	public partial class NSUnarchiver : NSCoder
	{
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSUnarchiver (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSUnarchiver");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSUnarchiver (objc_object *oid)
			: base(oid)
		{
		}

		public NSUnarchiver ()
		{
		}

		private static Class _pclass = null;
	}
}
