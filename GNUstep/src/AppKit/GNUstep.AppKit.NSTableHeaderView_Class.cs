/*
 * Maps NSTableHeaderView, derived from NSView, onto its runtime class. The class is looked up
 * once, cached, and given NCreateInstance so native pointers come back as NSTableHeaderView.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSTableHeaderView : NSView
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSTableHeaderView (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				// The null check makes sure the lookup and the factory registration each happen
				// once.
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSTableHeaderView");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSTableHeaderView (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSTableHeaderView () : base () 
		{
		}
	}
}
