/*
 * Maps NSProgressIndicator, a subclass of NSView, onto the runtime class of that name. The class
 * object is cached after the first lookup and gets a factory that wraps native pointers.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSProgressIndicator : NSView
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSProgressIndicator (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSProgressIndicator");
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
		/// This constructor wraps an existing native object. The parameterless constructor instead
		/// relies on the base default constructor.
		/// </summary>
		internal unsafe NSProgressIndicator (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSProgressIndicator () : base () 
		{
		}
	}
}
