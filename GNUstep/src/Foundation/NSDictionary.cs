/*
 * Stores key-to-object pairs in a managed dictionary whose comparer matches keys by value through
 * Equal and Hash, so two distinct NSString keys with the same text reach the same entry.
 * ObjectiveCClass resolves the runtime class on first access and attaches the creator that GetId
 * uses to wrap native pointers.
 */
namespace GNUstep.Foundation
{
	public partial class NSDictionary : NSObject, INSCopying, INSMutableCopying, INSCoding {
		/// <summary>
		/// Creator used when GetId wraps a native NSDictionary object.
		/// </summary>
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSDictionary (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					// Looked up once on first access; the cached class then carries this creator.
					_pclass = GNUstep.Foundation.Class.GetClass ("NSDictionary");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSDictionary (objc_object *oid)
			: base(oid)
		{
		}

		public NSDictionary ()
		{
		}

		private static Class _pclass = null;

		/// <summary>Keys are matched by value, as IsEqual and Hash say.</summary>
		sealed class KeyComparer : System.Collections.Generic.IEqualityComparer<id>
		{
			public bool Equals (id a, id b) { return Equal (a, b); }
			/// <summary>
			/// The hash must agree with Equal: equal NSStrings give equal Hash values, so they land
			/// in the same bucket.
			/// </summary>
			public int GetHashCode (id o) { return o is NSObject n ? (int)n.Hash () : o.GetHashCode (); }
		}

		internal System.Collections.Generic.Dictionary<id, id> entries = new System.Collections.Generic.Dictionary<id, id> (new KeyComparer ());

		public static NSDictionary cls_DictionaryWithObjectForKey (id anObject, id aKey)
		{
			var d = new NSDictionary ();
			d.entries [aKey] = anObject;
			return d;
		}

		public NSDictionary InitWithObjectsForKeys (NSArray objects, NSArray keys)
		{
			// Pairs objects with keys by index and loops over the keys only, so objects needs at
			// least as many items as keys. A repeated key keeps its last object.
			for (uint i = 0; i < keys.Count (); i++)
				entries [keys.ObjectAtIndex (i)] = objects.ObjectAtIndex (i);
			return this;
		}

		public uint Count ()
		{
			return (uint)entries.Count;
		}

		public id ObjectForKey (id aKey)
		{
			id o = null;
			// Null keys are skipped because Dictionary.TryGetValue throws on null.
			if (aKey != null)
				entries.TryGetValue (aKey, out o);
			return o;
		}

		public NSArray AllKeys ()
		{
			var a = new NSArray ();
			a.objects.AddRange (entries.Keys);
			return a;
		}

		public override bool IsEqual (id anObject)
		{
			var d = anObject as NSDictionary;
			// Comparing counts first makes the one-way loop enough: {a:1} against {a:1,b:2} fails
			// here.
			if (d == null || d.entries.Count != entries.Count)
				return false;
			foreach (var e in entries)
				if (!Equal (e.Value, d.ObjectForKey (e.Key)))
					return false;
			return true;
		}
	}
}
