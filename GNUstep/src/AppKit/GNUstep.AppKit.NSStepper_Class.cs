/*
 * Binds NSStepper, a subclass of NSControl, to the "NSStepper" runtime class. The class object is
 * cached on first access and given a factory that wraps native pointers.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSStepper : NSControl
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSStepper (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSStepper");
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
		/// This constructor wraps a native object that already exists, and it is used by
		/// NCreateInstance.
		/// </summary>
		internal unsafe NSStepper (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSStepper () : base () 
		{
		}
	}
}
