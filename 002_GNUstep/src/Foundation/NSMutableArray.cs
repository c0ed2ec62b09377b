namespace GNUstep.Foundation
{
	public partial class NSMutableArray : NSArray
	{
		/// <summary>
		/// Creator used when GetId wraps a native NSMutableArray.
		/// </summary>
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSMutableArray (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					// Looked up once on first access; the cached class then carries this creator.
					_pclass = GNUstep.Foundation.Class.GetClass ("NSMutableArray");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSMutableArray (objc_object *oid)
			: base(oid)
		{
		}

		public NSMutableArray ()
		{
		}

		private static Class _pclass = null;
	}
}
