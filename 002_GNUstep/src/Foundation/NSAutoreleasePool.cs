namespace GNUstep.Foundation
{
	public partial class NSAutoreleasePool : NSObject
	{
		/// <summary>
		/// Creator used when GetId wraps a native NSAutoreleasePool pointer.
		/// </summary>
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSAutoreleasePool (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					// Looked up once on first access; the cached class then carries this creator.
					_pclass = GNUstep.Foundation.Class.GetClass ("NSAutoreleasePool");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSAutoreleasePool (objc_object *oid)
			: base(oid)
		{
		}

		public NSAutoreleasePool ()
		{
		}

		private static Class _pclass = null;
	}
}
