namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSTextAttachmentCell : NSCell, INSTextAttachmentCell
	{
		/// <summary>
		/// Factory handed to the class object below, so native pointers of this class come back
		/// wrapped as NSTextAttachmentCell.
		/// </summary>
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSTextAttachmentCell (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				// Lookup and factory registration happen once, on first access; later calls return
				// the cached class.
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSTextAttachmentCell");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSTextAttachmentCell (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSTextAttachmentCell () : base () 
		{
		}
	}
}
