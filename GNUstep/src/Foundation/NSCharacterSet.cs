/*
 * Binds the runtime class NSCharacterSet to this wrapper: the class is looked up by name once,
 * cached in _pclass, and given a factory so native pointers are wrapped as NSCharacterSet objects.
 */
namespace GNUstep.Foundation
{
	public partial class NSCharacterSet : NSObject, INSCopying, INSMutableCopying, INSCoding {
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSCharacterSet (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSCharacterSet");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSCharacterSet (objc_object *oid)
			: base(oid)
		{
		}

		public NSCharacterSet ()
		{
		}

		private static Class _pclass = null;
	}
}
