/*
 * Gives managed code an NSAlert wrapper tied to the runtime class of that name, which is looked up
 * once and then cached.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
	public class NSAlert : NSObject
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSAlert");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSAlert (oid);
	    }
	
	    /// <summary>
	    /// Virtual, so a call made through an NSObject reference still reports the NSAlert runtime
	    /// class.
	    /// </summary>
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSAlert (objc_object* oid) : base (oid)
		{
		}
		
		public NSAlert () : base ()
		{
		}

	    private static Class _pclass = null;
	}
}
