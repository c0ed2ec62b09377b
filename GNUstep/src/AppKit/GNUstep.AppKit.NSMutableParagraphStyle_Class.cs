/*
 * Binds NSMutableParagraphStyle to its runtime class in the same way as its parent, and adds a
 * setter for the alignment that NSParagraphStyle stores.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSMutableParagraphStyle : NSParagraphStyle
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSMutableParagraphStyle (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSMutableParagraphStyle");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSMutableParagraphStyle (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSMutableParagraphStyle () : base () 
		{
		}

		/// <summary>
		/// This writes the inherited protected field, so the new value shows up in Alignment,
		/// IsEqual and Hash. For example, after SetAlignment(x), Hash returns (uint)x.
		/// </summary>
		public void SetAlignment (NSTextAlignment newAlignment)
		{
			alignment = newAlignment;
		}
	}
}
