/*
 * Maps NSTextContainer onto the "NSTextContainer" runtime class. The class object is cached after
 * the first lookup and paired with NCreateInstance so native pointers can be wrapped as
 * NSTextContainer.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSTextContainer : NSObject
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSTextContainer (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSTextContainer");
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
		/// This constructor wraps an existing native object and is the one NCreateInstance calls.
		/// </summary>
		internal unsafe NSTextContainer (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSTextContainer () : base () 
		{
		}
	}
}
