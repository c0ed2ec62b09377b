/*
 * Binds the runtime class NSAssertionHandler to its wrapper: one lookup by name caches the class
 * and installs a factory that wraps native pointers as NSAssertionHandler objects.
 */
namespace GNUstep.Foundation
{
	public partial class NSAssertionHandler : NSObject
	{
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSAssertionHandler (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSAssertionHandler");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSAssertionHandler (objc_object *oid)
			: base(oid)
		{
		}

		public NSAssertionHandler ()
		{
		}

		private static Class _pclass = null;
	}
}
