/*
 * Binds NSStepperCell, derived from NSActionCell, to its runtime class. That class is looked up
 * lazily, cached, and paired with a factory that wraps native objects in this type.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSStepperCell : NSActionCell
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSStepperCell (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSStepperCell");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		/// <summary>
		/// This override reports NSStepperCell in place of the class of NSActionCell.
		/// </summary>
		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSStepperCell (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSStepperCell () : base () 
		{
		}
	}
}
