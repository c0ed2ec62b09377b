/*
 * Maps NSSound onto the "NSSound" runtime class. The class object is cached after the first lookup
 * and given NCreateInstance so that native pointers come back as NSSound wrappers.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSSound : NSObject, INSCopying, INSCoding
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSSound (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				// The name lookup happens only while nothing has been cached yet.
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSSound");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSSound (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSSound () : base () 
		{
		}
	}
}
