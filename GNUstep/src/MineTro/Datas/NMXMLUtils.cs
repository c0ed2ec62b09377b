/*
 * Wraps the Objective-C class NMXMLUtils, caching its Class after the first lookup together with a
 * factory that builds instances of this type from native pointers.
 */
namespace MineTro.Datas {
	
	public class NMXMLUtils : GNUstep.Foundation.NSObject {
		
		static unsafe GNUstep.Foundation.id NCreateInstance (GNUstep.Foundation.objc_object * oid)
		{
			return new NMXMLUtils(oid);
		}
		
		public static unsafe GNUstep.Foundation.Class ObjectiveCClass {
			get {
				if (_pclass == null)
				{
					_pclass = GNUstep.Foundation.Class.GetClass ("NMXMLUtils");
					_pclass.idCreator = new GNUstep.Foundation.IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}
		public override GNUstep.Foundation.Class Class ()
		{
			return ObjectiveCClass;
		}
		
		/// <summary>
		/// Starts as null and is filled by the ObjectiveCClass getter, which both the static
		/// property and Class() depend on.
		/// </summary>
		static GNUstep.Foundation.Class _pclass = null;
		
		internal unsafe NMXMLUtils (GNUstep.Foundation.objc_object * oid) : base (oid) {}
		
		public NMXMLUtils ()
		{}
		
	}
}
