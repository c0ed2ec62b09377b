/*
 * Binds the runtime class named NSImageView to a managed wrapper built on NSControl. The class is
 * cached lazily, and a creator wraps native pointers in this type.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit 
{
    public class NSImageView : NSControl
    {
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSImageView");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSImageView (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSImageView (objc_object* oid) : base (oid)
		{
		}
		
		public NSImageView () : base ()
		{
		}

	    /// <summary>
	    /// Null until ObjectiveCClass is first read, then reused by every later read.
	    /// </summary>
	    private static Class _pclass = null;

    }

}
