/*
 * Wraps the native NSTextAttachmentCell class for managed code. Reading ObjectiveCClass looks the
 * class up by name once and registers NCreateInstance as its factory, so native pointers of that
 * class come back through the internal pointer constructor as NSTextAttachmentCell objects. Each
 * INSTextAttachmentCell member is implemented explicitly and throws whatever Unrecognized returns
 * for that member's name, so a caller gets an exception rather than a default result.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSTextAttachmentCell : NSCell, INSTextAttachmentCell
	{
		/// <summary>
		/// Factory handed to the class object below, so native pointers of this class come back
		/// wrapped as NSTextAttachmentCell.
		/// </summary>
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			// Each call builds a new wrapper around the given pointer; nothing here reuses an
			// earlier wrapper for the same pointer.
			return new NSTextAttachmentCell (oid);
		}

		/// <summary>
		/// Static, so one cached class object serves every instance; it stays null until
		/// ObjectiveCClass is first read.
		/// </summary>
		static private Class _pclass = null;
		// Messages the stand-in runtime holds no method for.
		GNUstep.Foundation.NSRect INSTextAttachmentCell.CellFrameForTextContainerProposedLineFragmentGlyphPositionCharacterIndex (NSTextContainer _textContainer, GNUstep.Foundation.NSRect _lineFrag, GNUstep.Foundation.NSPoint _position, uint _charIndex) { throw Unrecognized ("CellFrameForTextContainerProposedLineFragmentGlyphPositionCharacterIndex"); }
		/// <summary>
		/// Explicit interface members are reachable only through an INSTextAttachmentCell
		/// reference, not through a variable typed as NSTextAttachmentCell.
		/// </summary>
		bool INSTextAttachmentCell.WantsToTrackMouse () { throw Unrecognized ("WantsToTrackMouse"); }
		GNUstep.Foundation.NSSize INSTextAttachmentCell.CellSize () { throw Unrecognized ("CellSize"); }
		void INSTextAttachmentCell.DrawWithFrameInView (GNUstep.Foundation.NSRect _cellFrame, NSView _controlView) { throw Unrecognized ("DrawWithFrameInView"); }
		void INSTextAttachmentCell.HighlightWithFrameInView (bool _flag, GNUstep.Foundation.NSRect _cellFrame, NSView _controlView) { throw Unrecognized ("HighlightWithFrameInView"); }
		bool INSTextAttachmentCell.TrackMouseInRectOfViewAtCharacterIndexUntilMouseUp (NSEvent _theEvent, GNUstep.Foundation.NSRect _cellFrame, NSView _controlView, uint _charIndex, bool _flag) { throw Unrecognized ("TrackMouseInRectOfViewAtCharacterIndexUntilMouseUp"); }
		void INSTextAttachmentCell.DrawWithFrameInViewCharacterIndex (GNUstep.Foundation.NSRect _cellFrame, NSView _controlView, uint _charIndex) { throw Unrecognized ("DrawWithFrameInViewCharacterIndex"); }
		NSTextAttachment INSTextAttachmentCell.Attachment () { throw Unrecognized ("Attachment"); }
		void INSTextAttachmentCell.DrawWithFrameInViewCharacterIndexLayoutManager (GNUstep.Foundation.NSRect _cellFrame, NSView _controlView, uint _charIndex, NSLayoutManager _layoutManager) { throw Unrecognized ("DrawWithFrameInViewCharacterIndexLayoutManager"); }
		bool INSTextAttachmentCell.WantsToTrackMouseForEventInRectOfViewAtCharacterIndex (NSEvent _theEvent, GNUstep.Foundation.NSRect _cellFrame, NSView _controlView, uint _charIndex) { throw Unrecognized ("WantsToTrackMouseForEventInRectOfViewAtCharacterIndex"); }
		GNUstep.Foundation.NSPoint INSTextAttachmentCell.CellBaselineOffset () { throw Unrecognized ("CellBaselineOffset"); }
		/// <summary>
		/// Stores nothing: it throws before any state could change, so Attachment has nothing to
		/// return either.
		/// </summary>
		void INSTextAttachmentCell.SetAttachment (NSTextAttachment _anObject) { throw Unrecognized ("SetAttachment"); }
		bool INSTextAttachmentCell.TrackMouseInRectOfViewUntilMouseUp (NSEvent _theEvent, GNUstep.Foundation.NSRect _cellFrame, NSView _controlView, bool _flag) { throw Unrecognized ("TrackMouseInRectOfViewUntilMouseUp"); }
		static public unsafe Class ObjectiveCClass {
			get {
				// Lookup and factory registration happen once, on first access; later calls return
				// the cached class.
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSTextAttachmentCell");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		/// <summary>
		/// Returning the static property means an instance call also triggers the one-time lookup
		/// and yields the same cached object.
		/// </summary>
		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		/// <summary>
		/// Used by NCreateInstance to wrap an existing native pointer, which is handed unchanged to
		/// the base constructor.
		/// </summary>
		internal unsafe NSTextAttachmentCell (objc_object* oid) 
			: base (oid)
				{
			}
		
		/// <summary>
		/// Parameterless construction is left entirely to the base constructor.
		/// </summary>
		public NSTextAttachmentCell () : base () 
		{
		}
	}
}
