/*
 * Maps NSTableColumn onto the "NSTableColumn" runtime class. The class is looked up lazily and
 * cached, and NCreateInstance is registered so native pointers become NSTableColumn wrappers.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSTableColumn : NSObject, INSCoding
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSTableColumn (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSTableColumn");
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
		/// This wraps the given native object pointer, while the public constructor uses the base
		/// default constructor.
		/// </summary>
		internal unsafe NSTableColumn (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSTableColumn () : base () 
		{
		}
	}
}
