/*
 * Binds the runtime classes NSDrawer and NSDrawerDelegate to managed wrappers. The first is built
 * on NSResponder and the second directly on id. Each caches its looked-up class in a private
 * static field and wraps native pointers through NCreateInstance.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
	public class NSDrawer : NSResponder
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSDrawer");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSDrawer (oid);
	    }
	
	    /// <summary>
	    /// Overrides the virtual Class so that a drawer held as an NSResponder still reports the
	    /// NSDrawer class.
	    /// </summary>
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSDrawer (objc_object* oid) : base (oid)
		{
		}
		
		public NSDrawer () : base ()
		{
		}

	    private static Class _pclass = null;
    }

	public class NSDrawerDelegate : id
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                // Looks up the runtime class named NSDrawerDelegate and stores it in a cache of
                // its own, separate from the one NSDrawer keeps.
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSDrawerDelegate");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSDrawerDelegate (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSDrawerDelegate (objc_object* oid) : base (oid)
		{
		}
		
		public NSDrawerDelegate () : base ()
		{
		}

	    private static Class _pclass = null;
    }
}
