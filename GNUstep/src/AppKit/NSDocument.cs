/*
 * Binds the runtime classes NSDocument and NSDocumentController to managed wrappers derived from
 * NSObject. Both follow one pattern: a lazily cached class, a creator that wraps a native pointer
 * in the matching type, and a Class override that reports that class.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
	public class NSDocument : NSObject
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSDocument");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        /// <summary>
        /// Wraps an existing native object in a new NSDocument; it is given to the class as its
        /// idCreator on the first lookup.
        /// </summary>
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSDocument (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSDocument (objc_object* oid) : base (oid)
		{
		}
		
		public NSDocument () : base ()
		{
		}

	    private static Class _pclass = null;
    }

	public class NSDocumentController : NSObject
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSDocumentController");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSDocumentController (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		/// <summary>
		/// Internal, so only this assembly can wrap a raw pointer; the pointer is passed to the
		/// base unchanged.
		/// </summary>
		internal unsafe NSDocumentController (objc_object* oid) : base (oid)
		{
		}
		
		public NSDocumentController () : base ()
		{
		}

	    private static Class _pclass = null;
    }
}
