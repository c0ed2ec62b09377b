/*
 * Binds the managed NSGlyphInfo type to the runtime class named "NSGlyphInfo", caching that class
 * object and giving it a factory that wraps native object pointers as NSGlyphInfo instances.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSGlyphInfo : NSObject, INSCopying, INSCoding
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSGlyphInfo (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				// The first access looks the class up by name and caches it, so later reads return
				// the same Class object.
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSGlyphInfo");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSGlyphInfo (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSGlyphInfo () : base () 
		{
		}
	}
}
