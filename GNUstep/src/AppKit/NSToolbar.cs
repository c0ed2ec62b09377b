/*
 * Maps NSToolbar onto its runtime class. The ObjectiveCClass getter looks the class up once,
 * caches it, and registers NCreateInstance so native pointers can be wrapped as NSToolbar.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSToolbar : NSObject
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSToolbar (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				// The null check keeps the lookup and the factory registration to one time.
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSToolbar");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSToolbar (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSToolbar () : base () 
		{
		}
	}
}
