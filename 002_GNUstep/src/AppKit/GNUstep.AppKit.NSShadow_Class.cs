namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSShadow : NSObject, INSCopying, INSCoding
	{
		/// <summary>
		/// Factory returning an NSShadow wrapper, bound as idCreator of the class found below.
		/// </summary>
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSShadow (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				// Name lookup and factory registration run only on the first read of this
				// property.
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSShadow");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSShadow (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSShadow () : base () 
		{
		}
	}
}
