using GNUstep.Foundation;

namespace GNUstep.AppKit
{
	/// <summary>
	/// Proxy for the native NSInputManager. It implements INSTextInput.
	/// </summary>
	public class NSInputManager : NSObject, INSTextInput
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                // Lazy lookup. Native input managers wrap as NSInputManager only after this has
                // run.
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSInputManager");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSInputManager (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSInputManager (objc_object* oid) : base (oid)
		{
		}
		
		public NSInputManager () : base ()
		{
		}

	    private static Class _pclass = null;
    }
}
