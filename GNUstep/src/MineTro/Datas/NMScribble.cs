/*
 * Wrapper for the Objective-C class NMScribble; although it derives from NMGraphic, it looks up
 * and caches its own class by name and registers its own factory.
 */
namespace MineTro.Datas {
	
	public class NMScribble : NMGraphic {
		
		static unsafe GNUstep.Foundation.id NCreateInstance (GNUstep.Foundation.objc_object * oid)
		{
			return new NMScribble(oid);
		}
		
		/// <summary>
		/// Class() routes here as well, so both instance and static callers go through this one
		/// lazy lookup and factory registration.
		/// </summary>
		public static unsafe GNUstep.Foundation.Class ObjectiveCClass {
			get {
				if (_pclass == null)
				{
					_pclass = GNUstep.Foundation.Class.GetClass ("NMScribble");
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
		
		internal unsafe NMScribble (GNUstep.Foundation.objc_object * oid) : base (oid) {}
		
		public NMScribble ()
		{}
		
	}
}
