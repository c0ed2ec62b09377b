/*
 * Binds NSTextStorage, derived from NSMutableAttributedString, to its runtime class. That class is
 * looked up lazily, cached, and given a factory that wraps native objects in this type.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSTextStorage : NSMutableAttributedString
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSTextStorage (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSTextStorage");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		/// <summary>
		/// This override reports NSTextStorage and not the class of NSMutableAttributedString.
		/// </summary>
		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSTextStorage (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSTextStorage () : base () 
		{
		}
	}
}
