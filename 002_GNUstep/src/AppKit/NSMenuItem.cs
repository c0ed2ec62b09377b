using GNUstep.Foundation;

namespace GNUstep.AppKit
{
    /// <summary>
    /// Proxy for the native NSMenuItem. Native objects of this class come back wrapped as
    /// NSMenuItem once the factory below is registered.
    /// </summary>
    public class NSMenuItem : NSObject, INSMenuItem
    {
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                // Lazy lookup. The check is not locked, so two threads racing here may each look
                // up the class and assign the factory.
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSMenuItem");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSMenuItem (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSMenuItem (objc_object* oid) : base (oid)
		{
		}
		
		public NSMenuItem () : base ()
		{
		}

	    private static Class _pclass = null;
	}
}
