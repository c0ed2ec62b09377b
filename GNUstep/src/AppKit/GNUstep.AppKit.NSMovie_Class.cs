/*
 * Binds NSMovie to the "NSMovie" runtime class. The ObjectiveCClass getter looks the class up once
 * and hands it NCreateInstance for wrapping native objects.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSMovie : NSObject, INSCopying, INSCoding
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSMovie (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSMovie");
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
		/// This constructor wraps a native object that already exists, and it is the one
		/// NCreateInstance uses.
		/// </summary>
		internal unsafe NSMovie (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSMovie () : base () 
		{
		}
	}
}
