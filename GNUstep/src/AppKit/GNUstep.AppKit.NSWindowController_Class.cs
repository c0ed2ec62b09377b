/*
 * Maps NSWindowController onto its runtime class. The class object is fetched once, cached, and
 * given a factory so that native pointers come back as NSWindowController wrappers.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSWindowController : NSObject, INSCoding
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSWindowController (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSWindowController");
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
		/// This wraps the given native object, while the parameterless constructor relies on the
		/// base default constructor.
		/// </summary>
		internal unsafe NSWindowController (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSWindowController () : base () 
		{
		}
	}
}
