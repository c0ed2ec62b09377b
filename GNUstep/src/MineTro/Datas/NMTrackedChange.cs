/*
 * Managed wrapper for the Objective-C class NMTrackedChange; it looks up the class and registers
 * its factory on the first access, then reuses both.
 */
namespace MineTro.Datas {
	
	public class NMTrackedChange : GNUstep.Foundation.NSObject {
		
		static unsafe GNUstep.Foundation.id NCreateInstance (GNUstep.Foundation.objc_object * oid)
		{
			return new NMTrackedChange(oid);
		}
		
		/// <summary>
		/// The null check makes the GetClass lookup and the idCreator assignment happen on first
		/// use instead of at type load.
		/// </summary>
		public static unsafe GNUstep.Foundation.Class ObjectiveCClass {
			get {
				if (_pclass == null)
				{
					_pclass = GNUstep.Foundation.Class.GetClass ("NMTrackedChange");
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
		
		internal unsafe NMTrackedChange (GNUstep.Foundation.objc_object * oid) : base (oid) {}
		
		public NMTrackedChange ()
		{}
		
	}
}
