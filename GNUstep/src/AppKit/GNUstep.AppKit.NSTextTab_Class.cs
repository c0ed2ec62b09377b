/*
 * Binds NSTextTab to the "NSTextTab" runtime class. The first access to ObjectiveCClass looks the
 * class up, caches it, and attaches NCreateInstance for wrapping native pointers.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSTextTab : NSObject, INSCopying
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSTextTab (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				// Later reads return the cached class with no further lookup.
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSTextTab");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSTextTab (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSTextTab () : base () 
		{
		}
	}
}
