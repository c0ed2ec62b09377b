/*
 * Binds NSTableView, a subclass of NSControl, to its runtime class and implements
 * INSUserInterfaceValidations explicitly. ValidateUserInterfaceItem throws the exception built by
 * Unrecognized with the message name, so any call made through the interface ends in that
 * exception. The class object is cached on first access and given a wrapping factory.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSTableView : NSControl, INSUserInterfaceValidations
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSTableView (oid);
		}

		static private Class _pclass = null;
		// Messages the stand-in runtime holds no method for.
		bool INSUserInterfaceValidations.ValidateUserInterfaceItem (INSValidatedUserInterfaceItem _anItem) { throw Unrecognized ("ValidateUserInterfaceItem"); }
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSTableView");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		/// <summary>
		/// Subclasses such as NSOutlineView override this again to report their own class.
		/// </summary>
		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSTableView (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSTableView () : base () 
		{
		}
	}
}
