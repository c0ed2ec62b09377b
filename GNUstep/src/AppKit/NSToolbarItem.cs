/*
 * Binds NSToolbarItem to its runtime class. Tag is implemented explicitly for
 * INSValidatedUserInterfaceItem and throws the exception built by Unrecognized with the name
 * "Tag", so any call through the interface ends in that exception. The class object is cached on
 * first access and given a wrapping factory.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSToolbarItem : NSObject, INSValidatedUserInterfaceItem, INSCopying
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSToolbarItem (oid);
		}

		static private Class _pclass = null;
		// Messages the stand-in runtime holds no method for.
		int INSValidatedUserInterfaceItem.Tag () { throw Unrecognized ("Tag"); }
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSToolbarItem");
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
		internal unsafe NSToolbarItem (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSToolbarItem () : base () 
		{
		}
	}
}
