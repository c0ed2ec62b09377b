/*
 * Binds the runtime class named NSWorkspace to a managed NSObject wrapper, which is looked up by
 * name on first use and then cached.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
	public class NSWorkspace : NSObject
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSWorkspace");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSWorkspace (oid);
	    }
	
	    /// <summary>
	    /// Virtual override, so a workspace held as an NSObject still reports the NSWorkspace
	    /// class.
	    /// </summary>
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSWorkspace (objc_object* oid) : base (oid)
		{
		}
		
		public NSWorkspace () : base ()
		{
		}

	    private static Class _pclass = null;
    }
}
