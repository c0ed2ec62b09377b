/*
 * Binds the runtime classes NSComboBox and NSComboBoxCell to managed wrappers that extend the text
 * field and text field cell wrappers. Each class looks up its runtime class by name on first use
 * and caches it in its own static field.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
	public class NSComboBox : NSTextField
	{
        /// <summary>
        /// Hides the inherited NSTextField property, so NSComboBox.ObjectiveCClass names the combo
        /// box class while NSTextField.ObjectiveCClass keeps its own.
        /// </summary>
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSComboBox");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSComboBox (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSComboBox (objc_object* oid) : base (oid)
		{
		}
		
		public NSComboBox () : base ()
		{
		}

	    private static Class _pclass = null;
    }

	public class NSComboBoxCell : NSTextFieldCell
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSComboBoxCell");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSComboBoxCell (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSComboBoxCell (objc_object* oid) : base (oid)
		{
		}
		
		public NSComboBoxCell () : base ()
		{
		}

	    /// <summary>
	    /// Separate from the NSTextFieldCell cache, because each class declares its own private
	    /// static field.
	    /// </summary>
	    private static Class _pclass = null;
    }
}
