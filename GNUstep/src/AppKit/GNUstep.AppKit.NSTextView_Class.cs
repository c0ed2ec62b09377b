/*
 * Wraps the native NSTextView class for managed code: ObjectiveCClass finds the class by name on
 * first use and binds NCreateInstance as its factory, so native pointers become NSTextView
 * objects. Every INSTextInput member throws what Unrecognized returns for its own name.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSTextView : NSText, INSTextInput
	{
		/// <summary>
		/// Registered as idCreator so native NSTextView pointers are wrapped in this managed type.
		/// </summary>
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSTextView (oid);
		}

		static private Class _pclass = null;
		// Messages the stand-in runtime holds no method for.
		GNUstep.Foundation.NSRange INSTextInput.MarkedRange () { throw Unrecognized ("MarkedRange"); }
		/// <summary>
		/// Explicit members are callable only through an INSTextInput reference; none of them
		/// returns a value or changes state.
		/// </summary>
		uint INSTextInput.CharacterIndexForPoint (GNUstep.Foundation.NSPoint _thePoint) { throw Unrecognized ("CharacterIndexForPoint"); }
		GNUstep.Foundation.NSRange INSTextInput.SelectedRange () { throw Unrecognized ("SelectedRange"); }
		void INSTextInput.InsertText (GNUstep.Foundation.id _aString) { throw Unrecognized ("InsertText"); }
		bool INSTextInput.HasMarkedText () { throw Unrecognized ("HasMarkedText"); }
		GNUstep.Foundation.NSRect INSTextInput.FirstRectForCharacterRange (GNUstep.Foundation.NSRange _theRange) { throw Unrecognized ("FirstRectForCharacterRange"); }
		void INSTextInput.UnmarkText () { throw Unrecognized ("UnmarkText"); }
		int INSTextInput.ConversationIdentifier () { throw Unrecognized ("ConversationIdentifier"); }
		NSArray INSTextInput.ValidAttributesForMarkedText () { throw Unrecognized ("ValidAttributesForMarkedText"); }
		NSAttributedString INSTextInput.AttributedSubstringFromRange (GNUstep.Foundation.NSRange _theRange) { throw Unrecognized ("AttributedSubstringFromRange"); }
		void INSTextInput.SetMarkedTextSelectedRange (GNUstep.Foundation.id _aString, GNUstep.Foundation.NSRange _selRange) { throw Unrecognized ("SetMarkedTextSelectedRange"); }
		/// <summary>
		/// Both Class() and direct reads share this cache, so the name lookup runs once.
		/// </summary>
		static public unsafe Class ObjectiveCClass {
			get {
				// The class is looked up by name only on first use; the factory is attached at
				// that point.
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSTextView");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		/// <summary>
		/// Used only by the factory to wrap an existing pointer; the public constructor below
		/// creates none.
		/// </summary>
		internal unsafe NSTextView (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSTextView () : base () 
		{
		}
	}
}
