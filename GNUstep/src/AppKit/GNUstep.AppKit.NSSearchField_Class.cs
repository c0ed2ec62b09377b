/*
 * Binds NSSearchField, a subclass of NSTextField, to the "NSSearchField" runtime class. The class
 * object is cached on first use and carries a factory that wraps native objects.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSSearchField : NSTextField
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSSearchField (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSSearchField");
					// The factory stays attached to the cached class object, which means it is set
					// only once.
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSSearchField (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSSearchField () : base () 
		{
		}
	}
}
