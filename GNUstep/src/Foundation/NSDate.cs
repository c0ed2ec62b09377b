using System;

namespace GNUstep.Foundation {
	public partial class NSDate : NSObject, INSCopying, INSCoding {
		private static Class _pclass = null;

		double seconds;
		static readonly NSDate distantPast = new NSDate ().InitWithTimeIntervalSince1970 (-62135596800);

		/// <summary>Now.</summary>
		public override id Init ()
		{
			seconds = (DateTime.UtcNow - ReferenceDate).TotalSeconds;
			return this;
		}

		public NSDate InitWithTimeIntervalSince1970 (double secs)
		{
			seconds = secs;
			return this;
		}

		public double TimeIntervalSince1970 ()
		{
			return seconds;
		}

		public static id cls_Date ()
		{
			return new NSDate ().Init ();
		}

		/// <summary>The first day of year 1; the same object on every call.</summary>
		public static id cls_DistantPast ()
		{
			return distantPast;
		}

		public bool IsEqualToDate (NSDate otherDate)
		{
			return otherDate != null && otherDate.seconds == seconds;
		}

		public override bool IsEqual (id anObject)
		{
			return IsEqualToDate (anObject as NSDate);
		}

		public override uint Hash ()
		{
			return (uint)seconds.GetHashCode ();
		}

		/// <summary>The inverse of the conversion to DateTime, so a date read back shows as it was given.</summary>
		public static explicit operator NSDate (DateTime d)
		{
			return new NSDate ().InitWithTimeIntervalSince1970 ((d - ReferenceDate).TotalSeconds);
		}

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
