/*
 * Binds NSOpenGLView, a subclass of NSView, to the "NSOpenGLView" runtime class. The class is
 * cached on first use, and its factory wraps native pointers in this type.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSOpenGLView : NSView
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSOpenGLView (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSOpenGLView");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		/// <summary>
		/// This override returns the cached runtime class, not the base class's one.
		/// </summary>
		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSOpenGLView (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSOpenGLView () : base () 
		{
		}
	}
}
