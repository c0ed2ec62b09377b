/*
 * Binds NSParagraphStyle to its runtime class and holds the text alignment in managed code.
 * Equality and hashing both depend on that one value alone.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSParagraphStyle : NSObject, INSCopying, INSMutableCopying, INSCoding
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSParagraphStyle (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSParagraphStyle");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSParagraphStyle (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSParagraphStyle () : base () 
		{
		}

		/// <summary>
		/// Starts as NSNaturalTextAlignment. It is protected so that
		/// NSMutableParagraphStyle.SetAlignment can change it.
		/// </summary>
		protected NSTextAlignment alignment = NSTextAlignment.NSNaturalTextAlignment;

		public NSTextAlignment Alignment ()
		{
			return alignment;
		}

		/// <summary>
		/// Returns false for null and for any object that is not an NSParagraphStyle. A mutable
		/// subclass instance with the same alignment counts as equal.
		/// </summary>
		public override bool IsEqual (id anObject)
		{
			var p = anObject as NSParagraphStyle;
			return p != null && p.alignment == alignment;
		}

		/// <summary>
		/// Equal styles have equal alignments, so their hashes match as well.
		/// </summary>
		public override uint Hash ()
		{
			return (uint)alignment;
		}
	}
}
