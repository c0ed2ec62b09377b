/*
 * Binds the runtime class named NSHelpManager to a managed NSObject wrapper, which is looked up by
 * name on first use and cached afterwards.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
	public class NSHelpManager : NSObject
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSHelpManager");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        /// <summary>
        /// Wraps a given native object pointer in a new NSHelpManager; the class lookup installs
        /// this method as idCreator.
        /// </summary>
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSHelpManager (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSHelpManager (objc_object* oid) : base (oid)
		{
		}
		
		public NSHelpManager () : base ()
		{
		}

	    private static Class _pclass = null;
   }
}
