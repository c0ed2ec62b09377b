/*
 * Binds NSTableHeaderCell, a subclass of NSTextFieldCell, to its runtime class. The lookup is
 * cached on first access, and its factory wraps native pointers as this type.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSTableHeaderCell : NSTextFieldCell
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSTableHeaderCell (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSTableHeaderCell");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		/// <summary>
		/// This override reports NSTableHeaderCell and not the class of NSTextFieldCell.
		/// </summary>
		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSTableHeaderCell (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSTableHeaderCell () : base () 
		{
		}
	}
}
