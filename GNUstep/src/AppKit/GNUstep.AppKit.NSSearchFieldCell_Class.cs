/*
 * Maps NSSearchFieldCell, derived from NSTextFieldCell, onto its runtime class. The class is
 * looked up once, cached, and given NCreateInstance so native pointers can be wrapped as this
 * type.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSSearchFieldCell : NSTextFieldCell
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSSearchFieldCell (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSSearchFieldCell");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		/// <summary>
		/// This override reports NSSearchFieldCell and not the NSTextFieldCell class it inherits.
		/// </summary>
		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSSearchFieldCell (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSSearchFieldCell () : base () 
		{
		}
	}
}
