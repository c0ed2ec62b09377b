/*
 * Binds the runtime class NSConstantString to this wrapper: the class is fetched by name on first
 * use and given a factory, so native pointers come back as NSConstantString objects.
 */
namespace GNUstep.Foundation
{
	public class NSConstantString : NSString
	{
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSConstantString (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSConstantString");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSConstantString (objc_object *oid)
			: base(oid)
		{
		}

		public NSConstantString ()
		{
		}

		private static Class _pclass = null;
	}
}
