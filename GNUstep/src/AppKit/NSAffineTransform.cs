/*
 * Binds the runtime class named NSAffineTransform to a managed wrapper type. The class is looked
 * up on first use and cached, so later reads of ObjectiveCClass skip the lookup.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
	public class NSAffineTransform : NSObject, INSCopying, INSCoding
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSAffineTransform");
                    // This is set right after the lookup, so the class returned on the first read
                    // already carries the creator that builds NSAffineTransform wrappers.
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSAffineTransform (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSAffineTransform (objc_object* oid) : base (oid)
		{
		}
		
		public NSAffineTransform () : base ()
		{
		}

	    private static Class _pclass = null;
    }
}
