/*
 * Binds NSTabView, which derives from NSView, to its runtime class. The class object is fetched
 * once, cached, and given a factory that wraps native objects as NSTabView.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSTabView : NSView, INSCoding
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSTabView (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSTabView");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		/// <summary>
		/// This override returns the cached NSTabView class and not the class of NSView.
		/// </summary>
		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSTabView (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSTabView () : base () 
		{
		}
	}
}
