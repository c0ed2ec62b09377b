/*
 * Adds editing to NSDictionary. Both methods write into the inherited entries table, keyed by the
 * given key object.
 */
namespace GNUstep.Foundation
{
	public partial class NSMutableDictionary : NSDictionary
	{
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSMutableDictionary (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSMutableDictionary");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSMutableDictionary (objc_object *oid)
			: base(oid)
		{
		}

		public NSMutableDictionary ()
		{
		}

		private static Class _pclass = null;

		public void SetObjectForKey (id anObject, id aKey)
		{
			// Assigning through the indexer adds the key or replaces the value it already holds.
			entries [aKey] = anObject;
		}

		public void RemoveObjectForKey (id aKey)
		{
			entries.Remove (aKey);
		}
	}
}
