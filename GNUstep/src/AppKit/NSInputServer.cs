/*
 * Wraps a native NSInputServer object. Reading ObjectiveCClass looks up the native class, caches
 * it in _pclass and attaches NCreateInstance as its factory, after which native pointers of that
 * class become NSInputServer proxies. Class() returns the same cached value. Every member of
 * INSInputServiceProvider and INSInputServerMouseTracker is implemented explicitly and throws
 * whatever Unrecognized returns for the member's own name, so none of these calls returns
 * normally.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
	/// <summary>
	/// Proxy for the native NSInputServer. It implements both the mouse tracker and the service
	/// provider interfaces.
	/// </summary>
	public class NSInputServer : NSObject, INSInputServerMouseTracker, INSInputServiceProvider
	{
        /// <summary>
        /// Declared new to hide the base static property; a read through the base type does the
        /// base lookup, not this one.
        /// </summary>
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                // The factory is registered on first access, and later reads return the cached
                // class.
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSInputServer");
                    // Assigned only inside the null check, so the delegate is set once per cached
                    // class object.
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        /// <summary>
        /// Wraps the raw pointer in a new NSInputServer each time it is called.
        /// </summary>
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSInputServer (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		/// <summary>
		/// Binds a proxy to an existing native object; NCreateInstance uses it, while the public
		/// constructor below goes through the parameterless base constructor.
		/// </summary>
		internal unsafe NSInputServer (objc_object* oid) : base (oid)
		{
		}
		
		public NSInputServer () : base ()
		{
		}

	    /// <summary>
	    /// Null until ObjectiveCClass is first read, then shared by all NSInputServer instances.
	    /// </summary>
	    private static Class _pclass = null;
	    // Messages the stand-in runtime holds no method for.
	    void INSInputServiceProvider.InputClientDisabled (GNUstep.Foundation.id _sender) { throw Unrecognized ("InputClientDisabled"); }
	    /// <summary>
	    /// As explicit interface implementations these are reachable only through an
	    /// INSInputServiceProvider reference; each passes its own member name to Unrecognized.
	    /// </summary>
	    bool INSInputServiceProvider.WantsToHandleMouseEvents () { throw Unrecognized ("WantsToHandleMouseEvents"); }
	    bool INSInputServiceProvider.WantsToInterpretAllKeystrokes () { throw Unrecognized ("WantsToInterpretAllKeystrokes"); }
	    void INSInputServiceProvider.InputClientResignActive (GNUstep.Foundation.id _sender) { throw Unrecognized ("InputClientResignActive"); }
	    void INSInputServiceProvider.ActiveConversationChangedToNewConversation (GNUstep.Foundation.id _sender, int _newConversation) { throw Unrecognized ("ActiveConversationChangedToNewConversation"); }
	    void INSInputServiceProvider.MarkedTextSelectionChangedClient (GNUstep.Foundation.NSRange _newSelection, GNUstep.Foundation.id _sender) { throw Unrecognized ("MarkedTextSelectionChangedClient"); }
	    void INSInputServiceProvider.InputClientEnabled (GNUstep.Foundation.id _sender) { throw Unrecognized ("InputClientEnabled"); }
	    void INSInputServiceProvider.InsertTextClient (GNUstep.Foundation.id _aString, GNUstep.Foundation.id _sender) { throw Unrecognized ("InsertTextClient"); }
	    void INSInputServiceProvider.MarkedTextAbandoned (GNUstep.Foundation.id _sender) { throw Unrecognized ("MarkedTextAbandoned"); }
	    bool INSInputServiceProvider.CanBeDisabled () { throw Unrecognized ("CanBeDisabled"); }
	    bool INSInputServiceProvider.WantsToDelayTextChangeNotifications () { throw Unrecognized ("WantsToDelayTextChangeNotifications"); }
	    void INSInputServiceProvider.InputClientBecomeActive (GNUstep.Foundation.id _sender) { throw Unrecognized ("InputClientBecomeActive"); }
	    void INSInputServiceProvider.Terminate (GNUstep.Foundation.id _sender) { throw Unrecognized ("Terminate"); }
	    void INSInputServiceProvider.ActiveConversationWillChangeFromOldConversation (GNUstep.Foundation.id _sender, int _oldConversation) { throw Unrecognized ("ActiveConversationWillChangeFromOldConversation"); }
	    /// <summary>
	    /// The mouse-tracking members follow the same pattern through INSInputServerMouseTracker;
	    /// the boolean results they declare are never produced because each throws first.
	    /// </summary>
	    bool INSInputServerMouseTracker.MouseDraggedOnCharacterIndexAtCoordinateWithModifierClient (uint _index, GNUstep.Foundation.NSPoint _point, uint _flags, GNUstep.Foundation.id _sender) { throw Unrecognized ("MouseDraggedOnCharacterIndexAtCoordinateWithModifierClient"); }
	    void INSInputServerMouseTracker.MouseUpOnCharacterIndexAtCoordinateWithModifierClient (uint _index, GNUstep.Foundation.NSPoint _point, uint _flags, GNUstep.Foundation.id _sender) { throw Unrecognized ("MouseUpOnCharacterIndexAtCoordinateWithModifierClient"); }
	    bool INSInputServerMouseTracker.MouseDownOnCharacterIndexAtCoordinateWithModifierClient (uint _index, GNUstep.Foundation.NSPoint _point, uint _flags, GNUstep.Foundation.id _sender) { throw Unrecognized ("MouseDownOnCharacterIndexAtCoordinateWithModifierClient"); }
    }
}
