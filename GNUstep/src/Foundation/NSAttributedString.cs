/*
 * Keeps an attributed string as a managed string with one attribute dictionary per character. The
 * init methods fill both arrays, and the lookup methods read one character's attributes and widen
 * a range around it. Run does the widening for both lookups, each passing its own test of
 * sameness.
 */
namespace GNUstep.Foundation
{
	public partial class NSAttributedString : NSObject, INSCopying, INSMutableCopying, INSCoding {
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSAttributedString (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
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

		internal string text = "";
		/// <summary>The attributes of each character.</summary>
		internal NSDictionary[] attrs = new NSDictionary [0];

		public NSAttributedString InitWithString (NSString aString)
		{
			return InitWithStringAttributes (aString, null);
		}

		public NSAttributedString InitWithStringAttributes (NSString aString, NSDictionary attributes)
		{
			text = aString.ToString ();
			// Every character gets an entry, so attrs stays as long as text; that lets an index
			// into the text be used directly on attrs.
			attrs = new NSDictionary [text.Length];
			for (int i = 0; i < attrs.Length; i++)
				attrs [i] = attributes ?? new NSDictionary ();
			return this;
		}

		public uint Length ()
		{
			return (uint)text.Length;
		}

		public NSString String ()
		{
			return new NSString (text);
		}

		/// <summary>The attributes at index; effectiveRange gets the run of characters around it with equal attributes.</summary>
		public NSDictionary AttributesAtIndexEffectiveRange (uint index, ref NSRange effectiveRange)
		{
			NSDictionary a = attrs [index];
			// The run covers neighbours whose whole dictionary is Equal to the one at index.
			effectiveRange = Run (index, d => Equal (d, a));
			return a;
		}

		/// <summary>The value of one attribute at index; effectiveRange gets the run around it where that value is equal.</summary>
		public id AttributeAtIndexEffectiveRange (NSString attributeName, uint index, ref NSRange effectiveRange)
		{
			id v = attrs [index].ObjectForKey (attributeName);
			// Here neighbours only need the same value for attributeName; the rest of their
			// attributes may differ.
			effectiveRange = Run (index, d => Equal (d.ObjectForKey (attributeName), v));
			return v;
		}

		/// <summary>The attributes in effect at the start of range.</summary>
		public NSDictionary FontAttributesInRange (NSRange range)
		{
			// A location past the end gets a new dictionary instead of an index error; the range
			// length is not used.
			return range.location < attrs.Length ? attrs [range.location] : new NSDictionary ();
		}

		/// <summary>
		/// Widens from index left, then right, while same holds. With attrs A A B B B and index 3,
		/// s stops at 2, e at 4, giving location 2 and length 3.
		/// </summary>
		NSRange Run (uint index, System.Func<NSDictionary, bool> same)
		{
			int s = (int)index, e = s;
			while (s > 0 && same (attrs [s - 1]))
				s--;
			while (e + 1 < attrs.Length && same (attrs [e + 1]))
				e++;
			return new NSRange ((uint)s, (uint)(e - s + 1));
		}
	}
}
