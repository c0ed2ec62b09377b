/*
 * Managed side of the Objective-C class NMResource; the first time its Class is requested, it
 * fetches the class and attaches a factory that wraps native pointers.
 */
namespace MineTro.Datas {
	
	public partial class NMResource : GNUstep.Foundation.NSObject {
		
		static unsafe GNUstep.Foundation.id NCreateInstance (GNUstep.Foundation.objc_object * oid)
		{
			return new NMResource(oid);
		}
		
		public static unsafe GNUstep.Foundation.Class ObjectiveCClass {
			get {
				if (_pclass == null)
				{
					_pclass = GNUstep.Foundation.Class.GetClass ("NMResource");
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
		/// base(oid) binds the wrapper to an existing native object, while the parameterless
		/// constructor below leaves setup to NSObject's own constructor.
		/// </summary>
		internal unsafe NMResource (GNUstep.Foundation.objc_object * oid) : base (oid) {}
		
		public NMResource ()
		{}
		
	}
}
