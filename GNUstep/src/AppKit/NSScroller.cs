/*
 * Binds the runtime classes NSScroller and NSScrollView to managed wrappers on NSControl and
 * NSView. Each looks up its runtime class by name on first use, caches it, and registers a creator
 * that turns a native pointer into its own wrapper type.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
	public class NSScroller : NSControl, INSCoding
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSScroller");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSScroller (oid);
	    }
	
	    public override Class Class() 
	    {		
		    // Reads the static property, so the same cached class serves every call.
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSScroller (objc_object* oid) : base (oid)
		{
		}
		
		public NSScroller () : base ()
		{
		}

	    private static Class _pclass = null;
    }

	public class NSScrollView : NSView
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSScrollView");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSScrollView (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSScrollView (objc_object* oid) : base (oid)
		{
		}
		
		public NSScrollView () : base ()
		{
		}

	    /// <summary>
	    /// Stays null until ObjectiveCClass is read, is set once there, and is then reused.
	    /// </summary>
	    private static Class _pclass = null;
    }
}
