/*
 * Wraps a native NSInputManager object for managed code. The first read of ObjectiveCClass looks
 * up the native class, caches it and attaches NCreateInstance as its factory, so native pointers
 * of that class are then wrapped as NSInputManager. Every INSTextInput member is implemented
 * explicitly and throws whatever Unrecognized returns for that member's own name, so none of them
 * yields a value.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
	/// <summary>
	/// Proxy for the native NSInputManager. It implements INSTextInput.
	/// </summary>
	public class NSInputManager : NSObject, INSTextInput
	{
        /// <summary>
        /// Declared new, so this static property hides the base one; the lookup and factory
        /// registration here happen only when it is read through NSInputManager.
        /// </summary>
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                // Lazy lookup. Native input managers wrap as NSInputManager only after this has
                // run.
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSInputManager");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        /// <summary>
        /// Builds a fresh proxy around the given native pointer on each call and keeps no
        /// per-pointer cache.
        /// </summary>
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSInputManager (oid);
	    }
	
	    /// <summary>
	    /// Returns the same cached value as ObjectiveCClass, so calling it also performs the
	    /// first-time registration.
	    /// </summary>
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSInputManager (objc_object* oid) : base (oid)
		{
		}
		
		public NSInputManager () : base ()
		{
		}

	    private static Class _pclass = null;
	    // Messages the stand-in runtime holds no method for.
	    GNUstep.Foundation.NSRange INSTextInput.MarkedRange () { throw Unrecognized ("MarkedRange"); }
	    /// <summary>
	    /// These explicit implementations can only be reached through an INSTextInput reference,
	    /// not through an NSInputManager variable.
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
    }
}
