/*
 * Binds the runtime classes NSSavePanel and NSOpenPanel to managed wrappers, with the open panel
 * deriving from the save panel. Each class keeps its own cached runtime class, so reading one
 * never fills the other's cache.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
	public class NSSavePanel : NSPanel
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSSavePanel");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSSavePanel (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSSavePanel (objc_object* oid) : base (oid)
		{
		}
		
		public NSSavePanel () : base ()
		{
		}

	    private static Class _pclass = null;

    }	

	public class NSOpenPanel : NSSavePanel, INSCoding
	{
        /// <summary>
        /// Hides NSSavePanel.ObjectiveCClass; reading NSSavePanel.ObjectiveCClass still returns the
        /// save panel class.
        /// </summary>
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSOpenPanel");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSOpenPanel (oid);
	    }
	
	    /// <summary>
	    /// Returns the open panel class even when the object is held as an NSSavePanel or an
	    /// NSPanel.
	    /// </summary>
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSOpenPanel (objc_object* oid) : base (oid)
		{
		}
		
		public NSOpenPanel () : base ()
		{
		}

	    /// <summary>
	    /// A distinct field from NSSavePanel's _pclass, which is private to that class.
	    /// </summary>
	    private static Class _pclass = null;

    }
}
