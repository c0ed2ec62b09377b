namespace GNUstep.Foundation
{
	public partial class NSAutoreleasePool : NSObject
	{
		/// <summary>
		/// Creator used when GetId wraps a native NSAutoreleasePool pointer.
		/// </summary>
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSAutoreleasePool (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					// Looked up once on first access; the cached class then carries this creator.
					_pclass = GNUstep.Foundation.Class.GetClass ("NSAutoreleasePool");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSAutoreleasePool (objc_object *oid)
			: base(oid)
		{
		}

		public NSAutoreleasePool ()
		{
		}

		[System.ThreadStatic]
		static System.Collections.Generic.List<NSAutoreleasePool> pools;
		readonly System.Collections.Generic.List<id> objects = new System.Collections.Generic.List<id> ();

		/// <summary>Makes this the thread's innermost pool.</summary>
		public override id Init ()
		{
			(pools = pools ?? new System.Collections.Generic.List<NSAutoreleasePool> ()).Add (this);
			return this;
		}

		/// <summary>Hands the object to the innermost pool; with no pool in place it just leaks, as in Objective-C.</summary>
		public static void cls_AddObject (id anObject)
		{
			if (pools != null && pools.Count > 0)
				pools [pools.Count - 1].objects.Add (anObject);
		}

		/// <summary>Releases what was autoreleased into it, then the pool itself.</summary>
		public override void Release ()
		{
			if (pools != null)
				pools.Remove (this);
			foreach (var o in objects)
				((INSObject)o).Release ();
			objects.Clear ();
			base.Release ();
		}

		private static Class _pclass = null;
	}
}
