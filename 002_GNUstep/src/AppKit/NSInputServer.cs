using GNUstep.Foundation;

namespace GNUstep.AppKit
{
	/// <summary>
	/// Proxy for the native NSInputServer. It implements both the mouse tracker and the service
	/// provider interfaces.
	/// </summary>
	public class NSInputServer : NSObject, INSInputServerMouseTracker, INSInputServiceProvider
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                // The factory is registered on first access, and later reads return the cached
                // class.
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSInputServer");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSInputServer (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSInputServer (objc_object* oid) : base (oid)
		{
		}
		
		public NSInputServer () : base ()
		{
		}

	    private static Class _pclass = null;
    }
}
