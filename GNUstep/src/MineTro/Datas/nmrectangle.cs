/*
 * Wrapper for the Objective-C class NMRectangle, an NMGraphic subclass; it fetches its class on
 * first use and registers a factory that wraps native pointers.
 */
namespace MineTro.Datas {
	
	public class NMRectangle : NMGraphic {
		
		static unsafe GNUstep.Foundation.id NCreateInstance (GNUstep.Foundation.objc_object * oid)
		{
			return new NMRectangle(oid);
		}
		
		public static unsafe GNUstep.Foundation.Class ObjectiveCClass {
			get {
				if (_pclass == null)
				{
					_pclass = GNUstep.Foundation.Class.GetClass ("NMRectangle");
					_pclass.idCreator = new GNUstep.Foundation.IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}
		/// <summary>
		/// Returns the lazily cached ObjectiveCClass, so asking an instance for its class also
		/// triggers the one-time factory registration.
		/// </summary>
		public override GNUstep.Foundation.Class Class ()
		{
			return ObjectiveCClass;
		}
		
		static GNUstep.Foundation.Class _pclass = null;
		
		internal unsafe NMRectangle (GNUstep.Foundation.objc_object * oid) : base (oid) {}
		
		public NMRectangle ()
		{}
		
	}
}
