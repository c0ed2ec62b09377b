/*
 * Maps NSNib onto the runtime class "NSNib". The class object is fetched and cached on first
 * access, and NCreateInstance is attached so native pointers can become NSNib wrappers.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSNib : NSObject, INSCoding
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSNib (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSNib");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSNib (objc_object* oid) 
			: base (oid)
				{
			}
		
		/// <summary>
		/// Public construction goes through the base default constructor and wraps no existing
		/// native object.
		/// </summary>
		public NSNib () : base () 
		{
		}
	}
}
