/*
 * Wrapper for the Objective-C class NMTitleConnection; it inherits from NMConnectionGraphic but
 * keeps its own cached class and factory registration under its own name.
 */
namespace MineTro.Datas {
	
	public class NMTitleConnection : NMConnectionGraphic {
		
		/// <summary>
		/// The factory stored in idCreator; it builds an NMTitleConnection around the given native
		/// pointer through the internal constructor.
		/// </summary>
		static unsafe GNUstep.Foundation.id NCreateInstance (GNUstep.Foundation.objc_object * oid)
		{
			return new NMTitleConnection(oid);
		}
		
		public static unsafe GNUstep.Foundation.Class ObjectiveCClass {
			get {
				if (_pclass == null)
				{
					_pclass = GNUstep.Foundation.Class.GetClass ("NMTitleConnection");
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
		
		internal unsafe NMTitleConnection (GNUstep.Foundation.objc_object * oid) : base (oid) {}
		
		public NMTitleConnection ()
		{}
		
	}
}
