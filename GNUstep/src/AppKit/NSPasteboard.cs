/*
 * Binds the runtime class named NSPasteboard to a managed NSObject wrapper whose runtime class is
 * resolved once and then cached.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
	public class NSPasteboard : NSObject
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    // The lookup uses this exact name, and the result is stored before the creator
                    // is attached to it.
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSPasteboard");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSPasteboard (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSPasteboard (objc_object* oid) : base (oid)
		{
		}
		
		public NSPasteboard () : base ()
		{
		}

	    private static Class _pclass = null;
    }
}
