/*
 * Binds the runtime classes NSMenu and NSMenuItemCell to managed wrappers, one on NSObject and one
 * on NSButtonCell, both declaring the copying and coding interfaces. Each resolves its class by
 * name on first use, caches it, and installs a creator that wraps native pointers in its own type.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
	public class NSMenu : NSObject, INSCopying, INSCoding
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSMenu");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSMenu (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSMenu (objc_object* oid) : base (oid)
		{
		}
		
		public NSMenu () : base ()
		{
		}

	    private static Class _pclass = null;
	}
 	  
	public class NSMenuItemCell : NSButtonCell, INSCopying, INSCoding
	{
        /// <summary>
        /// Hides NSButtonCell's property, so the class returned depends on the static type used to
        /// read it.
        /// </summary>
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSMenuItemCell");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        /// <summary>
        /// Serves as this class's idCreator, so wrapping a native pointer here gives an
        /// NSMenuItemCell.
        /// </summary>
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSMenuItemCell (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSMenuItemCell (objc_object* oid) : base (oid)
		{
		}
		
		public NSMenuItemCell () : base ()
		{
		}

	    private static Class _pclass = null;
    }

}
