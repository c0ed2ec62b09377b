/*
 * Binds the runtime class NSMutableString to this wrapper: the class is fetched by name on first
 * use and given a factory that wraps native pointers as NSMutableString objects.
 */
namespace GNUstep.Foundation
{
	public partial class NSMutableString : NSString
	{
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSMutableString (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSMutableString");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSMutableString (objc_object *oid)
			: base(oid)
		{
		}

		public NSMutableString ()
		{
		}

		private static Class _pclass = null;
	}
}
