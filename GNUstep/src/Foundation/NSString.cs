/*
 * Keeps an NSString's characters in a managed string, value. The constructor from string and
 * InitWithCharactersLength fill it, and ToString, Length, equality and the implicit conversions
 * read it. Null converts to null in both directions.
 */
namespace GNUstep.Foundation
{
	public partial class NSString : NSObject, INSCopying, INSMutableCopying, INSCoding {
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSString (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSString");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class()
		{
			unsafe{
				return ObjectiveCClass;
			}
		}

		public NSString (string val) {
			var success = false;
			try {
				// A null val throws here when Length is read; the finally then disposes the partly
				// built object.
				this.InitWithCharactersLength(val, (uint)val.Length);
				success = true;
			} finally {
				// On failure the native object allocated by the base constructor is released
				// before the exception goes on.
				if (!success)
					base.Dispose (true);
			}
		}

		internal unsafe NSString (objc_object *oid)
			: base(oid)
		{
		}

		public NSString()
		{
		}

		public override string ToString ()
		{
				// The capacity is the known length, so the buffer does not grow while
				// GetCharacters appends.
				var sb = new System.Text.StringBuilder((int)this.Length());
				this.GetCharacters(sb);
				return sb.ToString();
		}

		public override NSString Description()
		{
			return this;
		}

		public static implicit operator string (NSString s)
		{
			if (s != null)
				return s.ToString ();
			return null;
		}

		public static implicit operator NSString (string s)
		{
			if (s != null)
				return new NSString (s);
			return null;
		}

		private static Class _pclass = null;

		internal string value = "";

		/// <summary>Takes the first length characters of chars.</summary>
		public NSString InitWithCharactersLength (string chars, uint length)
		{
			// A length greater than chars.Length throws from Substring; a length of 0 gives an
			// empty string.
			value = chars.Substring (0, (int)length);
			return this;
		}

		public uint Length ()
		{
			return (uint)value.Length;
		}

		public void GetCharacters (System.Text.StringBuilder buffer)
		{
			buffer.Append (value);
		}

		public bool IsEqualToString (NSString aString)
		{
			return aString != null && aString.value == value;
		}

		public override bool IsEqual (id anObject)
		{
			return IsEqualToString (anObject as NSString);
		}

		public override uint Hash ()
		{
			// The hash comes from the text, so strings that IsEqualToString says are equal always
			// share it.
			return (uint)value.GetHashCode ();
		}
	}
}
