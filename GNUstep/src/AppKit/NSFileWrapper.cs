/*
 * Wraps the runtime NSFileWrapper class and also keeps a regular file's contents in a managed
 * field. InitRegularFileWithContents sets that field and RegularFileContents reads it back.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
	public class NSFileWrapper : NSObject
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSFileWrapper");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSFileWrapper (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSFileWrapper (objc_object* oid) : base (oid)
		{
		}
		
		public NSFileWrapper () : base ()
		{
		}

	    private static Class _pclass = null;

		NSData contents;

		/// <summary>
		/// Replaces any earlier contents and returns this, so creation and initialisation can be
		/// chained.
		/// </summary>
		public NSFileWrapper InitRegularFileWithContents (NSData data)
		{
			contents = data;
			return this;
		}

		/// <summary>
		/// Holds nothing until InitRegularFileWithContents has run.
		/// </summary>
		public NSData RegularFileContents ()
		{
			return contents;
		}
    }
}
