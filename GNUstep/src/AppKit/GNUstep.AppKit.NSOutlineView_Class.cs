/*
 * Binds NSOutlineView, which derives from NSTableView, to its own runtime class. The class is
 * looked up once and given a factory that wraps native pointers as NSOutlineView.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSOutlineView : NSTableView
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSOutlineView (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSOutlineView");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		/// <summary>
		/// This override makes the instance report the NSOutlineView class and not the NSTableView
		/// class it inherits from.
		/// </summary>
		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSOutlineView (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSOutlineView () : base () 
		{
		}
	}
}
