/*
 * Adds editing to NSArray by writing straight into the inherited objects list. Changes show at
 * once in Count, ObjectAtIndex and any enumerator in use.
 */
namespace GNUstep.Foundation
{
	public partial class NSMutableArray : NSArray
	{
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSMutableArray (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSMutableArray");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSMutableArray (objc_object *oid)
			: base(oid)
		{
		}

		public NSMutableArray ()
		{
		}

		private static Class _pclass = null;

		public void AddObject (id anObject)
		{
			objects.Add (anObject);
		}

		public void AddObjectsFromArray (NSArray otherArray)
		{
			// Adds references to otherArray's elements; otherArray itself is left unchanged.
			objects.AddRange (otherArray.objects);
		}

		public void InsertObjectAtIndex (id anObject, uint index)
		{
			// An index equal to Count appends; a larger one throws from List.Insert.
			objects.Insert ((int)index, anObject);
		}

		public void ReplaceObjectAtIndexWithObject (uint index, id anObject)
		{
			objects [(int)index] = anObject;
		}

		public void RemoveObjectAtIndex (uint index)
		{
			objects.RemoveAt ((int)index);
		}

		/// <summary>Removes every object equal to anObject.</summary>
		public void RemoveObject (id anObject)
		{
			// Uses Equal rather than identity, so every equal copy is removed, not just the first.
			objects.RemoveAll (o => Equal (o, anObject));
		}

		public void RemoveAllObjects ()
		{
			objects.Clear ();
		}
	}
}
