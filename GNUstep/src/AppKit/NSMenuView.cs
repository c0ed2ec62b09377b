/*
 * Declares two native proxies: NSScreen, with no members beyond class lookup and construction, and
 * NSMenuView, which derives from NSView. Each keeps its own _pclass cache, filled on the first
 * read of its ObjectiveCClass together with a factory that wraps native pointers as that type. The
 * INSMenuView members of NSMenuView are explicit implementations that throw whatever Unrecognized
 * returns for their own names.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
	/// <summary>
	/// Proxy for the native NSScreen, kept in the NSMenuView file.
	/// </summary>
	public class NSScreen : NSObject
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                // Registering the factory lets wrapped native pointers become NSScreen instances
                // rather than a base proxy.
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSScreen");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        /// <summary>
        /// Creates a new NSScreen proxy for the pointer on each call; it is reached through the
        /// idCreator delegate.
        /// </summary>
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSScreen (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSScreen (objc_object* oid) : base (oid)
		{
		}
		
		public NSScreen () : base ()
		{
		}

	    /// <summary>
	    /// Separate from the _pclass of NSMenuView; each class caches its own native class.
	    /// </summary>
	    private static Class _pclass = null;
    }

	/// <summary>
	/// Proxy for the native NSMenuView, derived from NSView.
	/// </summary>
	public class NSMenuView : NSView, INSMenuView, INSCoding
	{
        /// <summary>
        /// Declared new so this static property hides the one reachable through the base type; only
        /// a read through NSMenuView registers this factory.
        /// </summary>
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                // The factory is set once, on the first read of ObjectiveCClass.
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSMenuView");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSMenuView (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		/// <summary>
		/// Passes the native pointer on to the matching NSView constructor.
		/// </summary>
		internal unsafe NSMenuView (objc_object* oid) : base (oid)
		{
		}
		
		public NSMenuView () : base ()
		{
		}

	    private static Class _pclass = null;
	    // Messages the stand-in runtime holds no method for.
	    float INSMenuView.ImageAndTitleOffset () { throw Unrecognized ("ImageAndTitleOffset"); }
	    /// <summary>
	    /// Reached only through an INSMenuView reference; like the rest, the float it declares is
	    /// never returned because the call throws first.
	    /// </summary>
	    float INSMenuView.KeyEquivalentWidth () { throw Unrecognized ("KeyEquivalentWidth"); }
	    GNUstep.Foundation.NSPoint INSMenuView.LocationForSubmenu (NSMenu _aSubmenu) { throw Unrecognized ("LocationForSubmenu"); }
	    void INSMenuView.SetHighlightedItemIndex (int _index) { throw Unrecognized ("SetHighlightedItemIndex"); }
	    int INSMenuView.HighlightedItemIndex () { throw Unrecognized ("HighlightedItemIndex"); }
	    float INSMenuView.StateImageWidth () { throw Unrecognized ("StateImageWidth"); }
	    void INSMenuView.SetMenu (NSMenu _menu) { throw Unrecognized ("SetMenu"); }
	    void INSMenuView.Update () { throw Unrecognized ("Update"); }
	    void INSMenuView.PerformActionWithHighlightingForItemAtIndex (int _index) { throw Unrecognized ("PerformActionWithHighlightingForItemAtIndex"); }
	    void INSMenuView.SizeToFit () { throw Unrecognized ("SizeToFit"); }
	    /// <summary>
	    /// TrackWithEvent throws as well, so this proxy does no event tracking of its own.
	    /// </summary>
	    bool INSMenuView.TrackWithEvent (NSEvent _event) { throw Unrecognized ("TrackWithEvent"); }
	    float INSMenuView.ImageAndTitleWidth () { throw Unrecognized ("ImageAndTitleWidth"); }
	    float INSMenuView.KeyEquivalentOffset () { throw Unrecognized ("KeyEquivalentOffset"); }
	    void INSMenuView.DetachSubmenu () { throw Unrecognized ("DetachSubmenu"); }

    }

}
