/*
 * Binds NSMovieView, a subclass of NSView, to the "NSMovieView" runtime class. The class is cached
 * on first use and carries a factory that wraps native objects as this type.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSMovieView : NSView
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSMovieView (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSMovieView");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		/// <summary>
		/// This override returns the cached NSMovieView class and not the class of NSView.
		/// </summary>
		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSMovieView (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSMovieView () : base () 
		{
		}
	}
}
