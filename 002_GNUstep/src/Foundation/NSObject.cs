namespace GNUstep.Foundation
{
	public partial class NSObject : id, INSObject
	{
		/// <summary>
		/// Registered as the idCreator, so GetId builds an NSObject when it wraps a native object
		/// of this class.
		/// </summary>
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSObject (oid);
		}

		public static unsafe Class ObjectiveCClass {
			get {
				// Looks the class up once, then attaches this type's creator before returning it.
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSObject");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSObject (objc_object *oid)
			: base(oid)
		{
		}

		public NSObject()
		{
		}

		private static Class _pclass = null;
	}
}
