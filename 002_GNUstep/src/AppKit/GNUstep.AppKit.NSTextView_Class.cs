namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSTextView : NSText, INSTextInput
	{
		/// <summary>
		/// Registered as idCreator so native NSTextView pointers are wrapped in this managed type.
		/// </summary>
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSTextView (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				// The class is looked up by name only on first use; the factory is attached at
				// that point.
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSTextView");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSTextView (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSTextView () : base () 
		{
		}
	}
}
