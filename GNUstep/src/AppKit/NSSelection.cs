/*
 * Binds three runtime classes (NSSelection, NSSpellChecker and NSSpellServer) to managed NSObject
 * wrappers. Each class caches its runtime class after the first lookup by name. It registers
 * NCreateInstance, which wraps a native object pointer in a new instance of that same class, and
 * Class() hands back the cached value.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
	public class NSSelection : NSObject, INSCoding
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSSelection");
                    // Attached right after the lookup, so the class handed out on the first read
                    // already carries this creator.
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSSelection (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		/// <summary>
		/// Used when a native object already exists; it is internal, so code outside this assembly
		/// cannot wrap raw pointers.
		/// </summary>
		internal unsafe NSSelection (objc_object* oid) : base (oid)
		{
		}
		
		public NSSelection () : base ()
		{
		}

	    private static Class _pclass = null;
    }

	public class NSSpellChecker : NSObject
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSSpellChecker");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSSpellChecker (oid);
	    }
	
	    /// <summary>
	    /// Overrides NSObject's Class so that a spell checker held as an NSObject reports this
	    /// class.
	    /// </summary>
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSSpellChecker (objc_object* oid) : base (oid)
		{
		}
		
		public NSSpellChecker () : base ()
		{
		}

	    private static Class _pclass = null;

    }

	public class NSSpellServer : NSObject
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSSpellServer");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSSpellServer (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSSpellServer (objc_object* oid) : base (oid)
		{
		}
		
		public NSSpellServer () : base ()
		{
		}

	    /// <summary>
	    /// Private to NSSpellServer; NSSpellChecker and NSSelection each keep their own.
	    /// </summary>
	    private static Class _pclass = null;
    }
}
