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

	    private static Class _pclass = null;
    }

	/// <summary>
	/// Proxy for the native NSMenuView, derived from NSView.
	/// </summary>
	public class NSMenuView : NSView, INSMenuView, INSCoding
	{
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
	
		internal unsafe NSMenuView (objc_object* oid) : base (oid)
		{
		}
		
		public NSMenuView () : base ()
		{
		}

	    private static Class _pclass = null;

    }

}
