/*
 * Holds the default behaviour of the NSObject protocol that the other wrappers inherit. Identity
 * is the default equality and hash, and subclasses override both together. Class membership walks
 * the runtime class chain. Retain and Release pass to the runtime by Handle, and Autorelease hands
 * the object to the current autorelease pool.
 */
namespace GNUstep.Foundation
{
	public partial class NSObject : id, INSObject
	{
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSObject (oid);
		}

		public static unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSObject");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSObject (objc_object *oid)
			: base(oid)
		{
		}

		public NSObject()
		{
		}

		/// <summary>Initializes the object the constructor allocated; returns it.</summary>
		public virtual id Init ()
		{
			return this;
		}

		public virtual bool IsEqual (id anObject)
		{
			// Default equality is identity; subclasses that override it also override Hash.
			return ReferenceEquals (this, anObject);
		}

		public virtual uint Hash ()
		{
			// The identity hash ignores any overridden GetHashCode, so it agrees with the identity
			// test in IsEqual.
			return (uint)System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this);
		}

		/// <summary>The stand-in runtime registers no protocols.</summary>
		public virtual bool ConformsToProtocol (Protocol aProtocol)
		{
			return false;
		}

		public virtual uint RetainCount ()
		{
			return (uint)ObjC.Runtime.object_getRetainCount (Handle);
		}

		public virtual bool IsKindOfClass (id aClass)
		{
			// Walks up through Superclass until null. An NSMutableArray matches the
			// NSMutableArray, NSArray and NSObject classes.
			for (Class c = Class (); c != null; c = c.Superclass)
				if (c == aClass)
					return true;
			return false;
		}

		public virtual bool IsMemberOfClass (id aClass)
		{
			// Only the exact class matches; a superclass does not.
			return Class () == aClass;
		}

		public virtual bool IsProxy ()
		{
			return false;
		}

		public virtual id Retain ()
		{
			ObjC.Runtime.objc_retain (Handle);
			return this;
		}

		public virtual void Release ()
		{
			ObjC.Runtime.objc_release (Handle);
		}

		public virtual id Autorelease ()
		{
			// The object stays alive until the innermost pool is released; with no pool,
			// cls_AddObject keeps nothing.
			NSAutoreleasePool.cls_AddObject (this);
			return this;
		}

		public virtual id Self ()
		{
			return this;
		}

		public virtual void EncodeWithCoder (NSCoder aCoder)
		{
		}

		public virtual id InitWithCoder (NSCoder aDecoder)
		{
			return this;
		}

		public virtual void GcFinalize ()
		{
			Dispose ();
		}

		private static Class _pclass = null;

		/// <summary>Equality as the collections test it: the same object, or one that IsEqual says is equal.</summary>
		internal static bool Equal (id a, id b)
		{
			// IsEqual is asked only when a is an NSObject; otherwise only the == test can make
			// them equal.
			return a == b || a is NSObject o && o.IsEqual (b);
		}
	}
}
