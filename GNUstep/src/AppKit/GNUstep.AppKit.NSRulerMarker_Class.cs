/*
 * Binds NSRulerMarker to the "NSRulerMarker" runtime class. On first access the class is looked
 * up, cached, and paired with NCreateInstance so that native objects come back as NSRulerMarker.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSRulerMarker : NSObject, INSCopying, INSCoding
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSRulerMarker (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				// The cache check stops repeated name lookups and keeps the same factory
				// registered.
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSRulerMarker");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSRulerMarker (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSRulerMarker () : base () 
		{
		}
	}
}
