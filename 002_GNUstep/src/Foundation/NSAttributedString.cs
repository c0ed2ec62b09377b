namespace GNUstep.Foundation
{
	public partial class NSAttributedString : NSObject, INSCopying, INSMutableCopying, INSCoding {
		/// <summary>
		/// Creator used when GetId wraps a native NSAttributedString object.
		/// </summary>
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSAttributedString (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					// Looked up once on first access; the cached class then carries this creator
					// for GetId.
					_pclass = GNUstep.Foundation.Class.GetClass ("NSAttributedString");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSAttributedString (objc_object *oid)
			: base(oid)
		{
		}

		public NSAttributedString ()
		{
		}

		private static Class _pclass = null;
	}
}
