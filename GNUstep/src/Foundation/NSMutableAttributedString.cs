/*
 * Edits the per-character attribute array so that attrs stays one entry per character of text.
 * Appending joins both arrays, and the range setters write each index in the range.
 */
namespace GNUstep.Foundation
{
	public partial class NSMutableAttributedString : NSAttributedString
	{
		/// <summary>
		/// Creator used when GetId wraps a native NSMutableAttributedString object.
		/// </summary>
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSMutableAttributedString (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					// Looked up once on first access; the cached class then carries this creator
					// for GetId.
					_pclass = GNUstep.Foundation.Class.GetClass ("NSMutableAttributedString");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSMutableAttributedString (objc_object *oid)
			: base(oid)
		{
		}

		public NSMutableAttributedString ()
		{
		}

		private static Class _pclass = null;

		public void AppendAttributedString (NSAttributedString attrString)
		{
			text += attrString.text;
			// Keeps the arrays aligned: 3 characters plus 2 give 5 attribute entries.
			attrs = System.Linq.Enumerable.ToArray (System.Linq.Enumerable.Concat (attrs, attrString.attrs));
		}

		public void SetAttributesRange (NSDictionary attributes, NSRange range)
		{
			// The range must lie within the string; an index past attrs throws.
			for (uint i = range.location; i < range.location + range.length; i++)
				attrs [i] = attributes;
		}

		public void AddAttributeValueRange (NSString name, id value, NSRange range)
		{
			for (uint i = range.location; i < range.location + range.length; i++) {
				// A fresh copy is needed because one dictionary may be shared by many characters,
				// and changing it in place would alter characters outside the range.
				var d = new NSMutableDictionary ();
				foreach (var e in attrs [i].entries)
					d.entries [e.Key] = e.Value;
				d.SetObjectForKey (value, name);
				attrs [i] = d;
			}
		}
	}
}
