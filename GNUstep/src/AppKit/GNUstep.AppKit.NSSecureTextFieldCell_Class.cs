/*
 * Maps NSSecureTextFieldCell, derived from NSTextFieldCell, onto the runtime class of that name.
 * The lookup is cached, and NCreateInstance is registered so native pointers can be wrapped as
 * this type.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSSecureTextFieldCell : NSTextFieldCell
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSSecureTextFieldCell (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSSecureTextFieldCell");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		/// <summary>
		/// This constructor wraps a native pointer. NCreateInstance calls it when the class object
		/// asks for a new wrapper.
		/// </summary>
		internal unsafe NSSecureTextFieldCell (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSSecureTextFieldCell () : base () 
		{
		}
	}
}
