/*
 * Binds the runtime class NSExpression to this wrapper: the class is looked up by name once,
 * cached, and given a factory so native pointers are wrapped as NSExpression objects.
 */
namespace GNUstep.Foundation
{
	public partial class NSExpression : NSObject, INSCopying, INSCoding {
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSExpression (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSExpression");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSExpression (objc_object *oid)
			: base(oid)
		{
		}

		public NSExpression ()
		{
		}

		private static Class _pclass = null;
	}
}
