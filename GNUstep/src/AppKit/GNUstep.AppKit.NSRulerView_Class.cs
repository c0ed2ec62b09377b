/*
 * Binds NSRulerView, a subclass of NSView, to its runtime class. That class is cached lazily
 * together with a factory that wraps native pointers in new NSRulerView objects.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSRulerView : NSView
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSRulerView (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSRulerView");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		/// <summary>
		/// This returns the cached class, so it triggers the lookup if nothing has read it yet.
		/// </summary>
		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSRulerView (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSRulerView () : base () 
		{
		}
	}
}
