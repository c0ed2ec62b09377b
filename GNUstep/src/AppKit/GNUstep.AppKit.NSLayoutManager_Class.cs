/*
 * Ties NSLayoutManager to the runtime class of the same name. The class object is cached on first
 * use and given NCreateInstance, which wraps a native pointer in a new NSLayoutManager.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSLayoutManager : NSObject
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSLayoutManager (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSLayoutManager");
					// The class object keeps this factory, so it can build NSLayoutManager
					// wrappers.
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSLayoutManager (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSLayoutManager () : base () 
		{
		}
	}
}
