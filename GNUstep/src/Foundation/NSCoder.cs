/*
 * Binds the runtime class NSCoder to this wrapper: the class is fetched by name once and given a
 * factory, so native NSCoder pointers are wrapped as NSCoder objects.
 */
namespace GNUstep.Foundation
{
	public partial class NSCoder : NSObject
	{
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSCoder (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSCoder");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSCoder (objc_object *oid)
			: base(oid)
		{
		}

		public NSCoder ()
		{
		}

		private static Class _pclass = null;
	}
}
