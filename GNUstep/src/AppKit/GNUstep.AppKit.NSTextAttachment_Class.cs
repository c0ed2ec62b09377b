/*
 * Binds NSTextAttachment to its runtime class and keeps an attached file wrapper in a managed
 * field, which is set through InitWithFileWrapper and read through FileWrapper.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSTextAttachment : NSObject, INSCoding
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSTextAttachment (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSTextAttachment");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSTextAttachment (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSTextAttachment () : base () 
		{
		}

		/// <summary>
		/// This stays null until InitWithFileWrapper runs, so FileWrapper returns null before that
		/// call.
		/// </summary>
		NSFileWrapper fileWrapper;

		/// <summary>
		/// Stores the reference without checking it, so null is accepted. Returns this so the call
		/// can be chained after construction.
		/// </summary>
		public NSTextAttachment InitWithFileWrapper (NSFileWrapper wrapper)
		{
			fileWrapper = wrapper;
			return this;
		}

		public NSFileWrapper FileWrapper ()
		{
			return fileWrapper;
		}
	}
}
