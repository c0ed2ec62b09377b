/*
 * Managed wrapper for the Objective-C class SWUtilities; the first class request fetches the class
 * and gives it a factory that wraps native pointers as this type.
 */
namespace MineTro.Datas {
	
	public class SWUtilities : GNUstep.Foundation.NSObject {
		
		static unsafe GNUstep.Foundation.id NCreateInstance (GNUstep.Foundation.objc_object * oid)
		{
			return new SWUtilities(oid);
		}
		
		public static unsafe GNUstep.Foundation.Class ObjectiveCClass {
			get {
				if (_pclass == null)
				{
					_pclass = GNUstep.Foundation.Class.GetClass ("SWUtilities");
					_pclass.idCreator = new GNUstep.Foundation.IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}
		public override GNUstep.Foundation.Class Class ()
		{
			return ObjectiveCClass;
		}
		
		static GNUstep.Foundation.Class _pclass = null;
		
		/// <summary>
		/// This constructor serves the factory by wrapping an existing native object; code in other
		/// assemblies can use only the public parameterless one.
		/// </summary>
		internal unsafe SWUtilities (GNUstep.Foundation.objc_object * oid) : base (oid) {}
		
		public SWUtilities ()
		{}
		
	}
}
