/*
 * Maps NSOpenGLPixelFormat onto its runtime class. The ObjectiveCClass getter looks the class up
 * lazily, caches it, and registers NCreateInstance so native pointers are wrapped as
 * NSOpenGLPixelFormat.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSOpenGLPixelFormat : NSObject
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSOpenGLPixelFormat (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSOpenGLPixelFormat");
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
		/// This constructor wraps the given native object pointer and is the path NCreateInstance
		/// takes.
		/// </summary>
		internal unsafe NSOpenGLPixelFormat (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSOpenGLPixelFormat () : base () 
		{
		}
	}
}
