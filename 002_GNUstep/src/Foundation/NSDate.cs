using System;

namespace GNUstep.Foundation {
	public partial class NSDate : NSObject, INSCopying, INSCoding {
		private static Class _pclass = null;

		/// <summary>
		/// Creator used when GetId wraps a native NSDate.
		/// </summary>
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSDate (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSDate");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSDate (objc_object *oid)
			: base(oid)
		{
		}

		public NSDate()
		{
		}
		
		/// <summary>
		/// Converts an NSDate to a System.DateTime.
		/// </summary>
		/// <remarks>
		/// Throws ArgumentNullException if d is a null reference.
		/// </remarks>
		public static implicit operator System.DateTime(NSDate d)
		{
			if (d == null)
				throw new ArgumentNullException ();
			// Counts seconds from the Unix epoch in UTC. For example, 86400 gives 1970-01-02 00:00
			// UTC.
			return ReferenceDate.AddSeconds(d.TimeIntervalSince1970 ());
		}
		static System.DateTime ReferenceDate;
		static NSDate ()
		{
			ReferenceDate = new System.DateTime (1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
		}
	}
}
