namespace GNUstep.Foundation
{
	public partial class NSDictionary : NSObject, INSCopying, INSMutableCopying, INSCoding {
		/// <summary>
		/// Creator used when GetId wraps a native NSDictionary object.
		/// </summary>
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSDictionary (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					// Looked up once on first access; the cached class then carries this creator.
					_pclass = GNUstep.Foundation.Class.GetClass ("NSDictionary");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSDictionary (objc_object *oid)
			: base(oid)
		{
		}

		public NSDictionary ()
		{
		}

		private static Class _pclass = null;
	}
}
