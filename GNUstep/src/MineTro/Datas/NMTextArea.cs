/*
 * Wrapper for the Objective-C class NMTextArea, a subclass of NMGraphic, which fetches its class
 * once and registers a pointer-wrapping factory the first time the class is needed.
 */
namespace MineTro.Datas {
	
	public partial class NMTextArea : NMGraphic {
		
		static unsafe GNUstep.Foundation.id NCreateInstance (GNUstep.Foundation.objc_object * oid)
		{
			return new NMTextArea(oid);
		}
		
		/// <summary>
		/// After the first access, _pclass already holds the class and its idCreator, so later
		/// accesses only return it.
		/// </summary>
		public static unsafe GNUstep.Foundation.Class ObjectiveCClass {
			get {
				if (_pclass == null)
				{
					_pclass = GNUstep.Foundation.Class.GetClass ("NMTextArea");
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
		
		internal unsafe NMTextArea (GNUstep.Foundation.objc_object * oid) : base (oid) {}
		
		public NMTextArea ()
		{}
		
	}
}
