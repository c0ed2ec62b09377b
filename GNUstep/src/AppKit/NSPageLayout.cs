/*
 * Binds the runtime class named NSPageLayout to a managed wrapper built on NSPanel, caching the
 * looked-up class on first use.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
	public class NSPageLayout : NSPanel
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSPageLayout");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSPageLayout (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		/// <summary>
		/// Wraps an existing native object; the pointer goes to the base constructor as given.
		/// </summary>
		internal unsafe NSPageLayout (objc_object* oid) : base (oid)
		{
		}
		
		public NSPageLayout () : base ()
		{
		}

	    private static Class _pclass = null;
    }
}
