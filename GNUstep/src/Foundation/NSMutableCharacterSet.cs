/*
 * Binds the runtime class NSMutableCharacterSet to this wrapper: the class is fetched by name
 * once, cached, and given a factory that wraps native pointers as NSMutableCharacterSet objects.
 */
namespace GNUstep.Foundation
{
	public partial class NSMutableCharacterSet : NSCharacterSet
	{
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSMutableCharacterSet (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSMutableCharacterSet");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSMutableCharacterSet (objc_object *oid)
			: base(oid)
		{
		}

		public NSMutableCharacterSet ()
		{
		}

		private static Class _pclass = null;
	}
}
