/*
 * Binds the runtime classes NSPopUpButton and NSPopUpButtonCell to managed wrappers derived from
 * NSButton and NSMenuItemCell. Each class resolves its runtime class by name the first time it is
 * asked and caches it in a private static field. It also attaches a creator that wraps native
 * pointers in its own type.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
	public class NSPopUpButton : NSButton
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSPopUpButton");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSPopUpButton (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSPopUpButton (objc_object* oid) : base (oid)
		{
		}
		
		public NSPopUpButton () : base ()
		{
		}

	    private static Class _pclass = null;
	}

	public class NSPopUpButtonCell : NSMenuItemCell
	{
        /// <summary>
        /// Hides NSMenuItemCell.ObjectiveCClass so that this cell type reports the pop-up cell
        /// class.
        /// </summary>
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSPopUpButtonCell");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSPopUpButtonCell (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSPopUpButtonCell (objc_object* oid) : base (oid)
		{
		}
		
		public NSPopUpButtonCell () : base ()
		{
		}

	    /// <summary>
	    /// Not shared with NSMenuItemCell, whose cache is its own private field.
	    /// </summary>
	    private static Class _pclass = null;
    }
}
