/*
 * Binds the managed NSOpenGLContext type to the runtime class named "NSOpenGLContext". The class
 * object is cached together with a factory that wraps native objects.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSOpenGLContext : NSObject
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSOpenGLContext (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				// The class lookup runs only while the cache is still null, and the factory is
				// attached at that same moment.
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSOpenGLContext");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSOpenGLContext (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSOpenGLContext () : base () 
		{
		}
	}
}
