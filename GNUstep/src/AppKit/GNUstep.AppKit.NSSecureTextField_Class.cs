/*
 * Binds NSSecureTextField, which derives from NSTextField, to its runtime class. The first read of
 * ObjectiveCClass looks the class up, caches it, and attaches a factory that wraps native objects.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSSecureTextField : NSTextField
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSSecureTextField (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSSecureTextField");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		/// <summary>
		/// This override returns the subclass's own cached class, not the class of NSTextField.
		/// </summary>
		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSSecureTextField (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSSecureTextField () : base () 
		{
		}
	}
}
