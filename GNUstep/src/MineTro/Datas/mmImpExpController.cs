/*
 * Wrapper for the Objective-C class mmImpExpController, whose Class is fetched once, cached, and
 * given a factory that creates instances of this type for native pointers.
 */
namespace MineTro.Datas {
	
	public class mmImpExpController : GNUstep.Foundation.NSObject {
		
		static unsafe GNUstep.Foundation.id NCreateInstance (GNUstep.Foundation.objc_object * oid)
		{
			return new mmImpExpController(oid);
		}
		
		/// <summary>
		/// Every later call returns the same cached Class, and its idCreator is assigned only
		/// during the first call.
		/// </summary>
		public static unsafe GNUstep.Foundation.Class ObjectiveCClass {
			get {
				if (_pclass == null)
				{
					_pclass = GNUstep.Foundation.Class.GetClass ("mmImpExpController");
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
		
		internal unsafe mmImpExpController (GNUstep.Foundation.objc_object * oid) : base (oid) {}
		
		public mmImpExpController ()
		{}
		
	}
}
