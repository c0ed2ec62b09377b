/*
 * Binds four runtime classes used for printing (NSPrinter, NSPrintInfo, NSPrintOperation and
 * NSPrintPanel) to managed wrappers. Each class follows one pattern: ObjectiveCClass resolves the
 * runtime class by name on first read and stores it in that class's own _pclass. It then attaches
 * NCreateInstance as the creator that wraps a native pointer in the matching managed type. Class()
 * returns that property, so the answer follows the object's actual type.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
	public class NSPrinter : NSObject, INSCoding
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSPrinter");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSPrinter (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		/// <summary>
		/// Wraps a native object that already exists; the public constructor below goes through the
		/// parameterless base constructor instead.
		/// </summary>
		internal unsafe NSPrinter (objc_object* oid) : base (oid)
		{
		}
		
		public NSPrinter () : base ()
		{
		}

	    private static Class _pclass = null;
    }

	public class NSPrintInfo : NSObject, INSCopying, INSCoding
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSPrintInfo");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        /// <summary>
        /// Returns an NSPrintInfo around the given pointer; it is installed as the creator on the
        /// class's first lookup.
        /// </summary>
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSPrintInfo (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSPrintInfo (objc_object* oid) : base (oid)
		{
		}
		
		public NSPrintInfo () : base ()
		{
		}

	    private static Class _pclass = null;
    }

	public class NSPrintOperation : NSObject
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSPrintOperation");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSPrintOperation (oid);
	    }
	
	    /// <summary>
	    /// Calls made through an NSObject reference land here, so a print operation reports its own
	    /// class.
	    /// </summary>
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSPrintOperation (objc_object* oid) : base (oid)
		{
		}
		
		public NSPrintOperation () : base ()
		{
		}

	    private static Class _pclass = null;
    }

	/// <summary>
	/// Built on NSPanel, unlike the other three classes here, which derive from NSObject.
	/// </summary>
	public class NSPrintPanel : NSPanel
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSPrintPanel");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSPrintPanel (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSPrintPanel (objc_object* oid) : base (oid)
		{
		}
		
		public NSPrintPanel () : base ()
		{
		}

	    private static Class _pclass = null;
    }
}
