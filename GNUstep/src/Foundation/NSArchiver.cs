/*
 * Binds the runtime class NSArchiver to this wrapper: the class is looked up by name once and
 * given a factory, so a native NSArchiver pointer met later is wrapped as an NSArchiver.
 */
namespace GNUstep.Foundation
{
	public partial class NSArchiver : NSCoder
	{
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSArchiver (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSArchiver");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSArchiver (objc_object *oid)
			: base(oid)
		{
		}

		public NSArchiver ()
		{
		}

		private static Class _pclass = null;
	}
}
