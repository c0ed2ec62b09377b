/*
 * Maps NSTabViewItem onto its runtime class. On first use the class is looked up by name, cached,
 * and paired with NCreateInstance so that native pointers can be wrapped as NSTabViewItem.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSTabViewItem : NSObject, INSCoding
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSTabViewItem (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				// Later reads skip the lookup and return the cached object.
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSTabViewItem");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSTabViewItem (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSTabViewItem () : base () 
		{
		}
	}
}
