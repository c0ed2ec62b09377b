/*
 * Managed wrapper for the Objective-C class NMOPMLImportExport; the first access to
 * ObjectiveCClass looks up that class and registers a factory that wraps native pointers as this
 * type.
 */
namespace MineTro.Datas {
	
	public class NMOPMLImportExport : GNUstep.Foundation.NSObject {
		
		static unsafe GNUstep.Foundation.id NCreateInstance (GNUstep.Foundation.objc_object * oid)
		{
			return new NMOPMLImportExport(oid);
		}
		
		public static unsafe GNUstep.Foundation.Class ObjectiveCClass {
			get {
				// _pclass is null only before the first access; later accesses skip the lookup and
				// the registration and return the cached Class.
				if (_pclass == null)
				{
					_pclass = GNUstep.Foundation.Class.GetClass ("NMOPMLImportExport");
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
		
		internal unsafe NMOPMLImportExport (GNUstep.Foundation.objc_object * oid) : base (oid) {}
		
		public NMOPMLImportExport ()
		{}
		
	}
}
