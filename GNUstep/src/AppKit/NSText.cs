/*
 * Binds the runtime classes NSTextField and NSTextFieldCell to managed wrappers built on NSControl
 * and NSActionCell. Each resolves its runtime class by name on first read and caches it in its own
 * static field. It also installs a creator that wraps native pointers in the matching type.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
	public class NSTextField : NSControl
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSTextField");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        /// <summary>
        /// Creates a fresh NSTextField around the pointer on every call; no existing wrapper is
        /// looked up or reused.
        /// </summary>
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSTextField (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSTextField (objc_object* oid) : base (oid)
		{
		}
		
		public NSTextField () : base ()
		{
		}

	    private static Class _pclass = null;
    }

	public class NSTextFieldCell : NSActionCell, INSCoding
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSTextFieldCell");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSTextFieldCell (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSTextFieldCell (objc_object* oid) : base (oid)
		{
		}
		
		public NSTextFieldCell () : base ()
		{
		}

	    /// <summary>
	    /// Null until the first read of ObjectiveCClass, then kept for later reads.
	    /// </summary>
	    private static Class _pclass = null;

    }
}
