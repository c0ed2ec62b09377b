/*
 * Maps the runtime class NSProxy to a wrapper built on id rather than NSObject, so it supplies the
 * INSObject members itself. It answers identity questions from Class() and sends reference
 * counting to runtime functions on Handle.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSProxy : id, INSObject {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSProxy (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSProxy._pclass == null)) {
					NSProxy._pclass =  GNUstep.Foundation.Class.GetClass ("NSProxy");
					(NSProxy._pclass).idCreator = new IdCreator (NSProxy.NCreateInstance);
				}
				return NSProxy._pclass;
			}
		}
		
		public override  Class Class () {
			return NSProxy.ObjectiveCClass;
		}
		
		internal unsafe  NSProxy(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSProxy() {
		}
		
		private static Class _pclass = null;
		public virtual bool ConformsToProtocol (Protocol aProtocol) { return false; }
		public virtual uint RetainCount () { return (uint)ObjC.Runtime.object_getRetainCount (Handle); }
		/// <summary>
		/// Walks from Class() up the Superclass chain until it reaches null. For example, if
		/// Class() is C and C's superclass is the NSProxy class, passing NSProxy.ObjectiveCClass
		/// matches on the second step, while IsMemberOfClass returns false.
		/// </summary>
		public virtual bool IsKindOfClass (id aClass) { for (Class c = Class (); c != null; c = c.Superclass) if (c == aClass) return true; return false; }
		public virtual bool IsMemberOfClass (id aClass) { return Class () == aClass; }
		public virtual bool IsProxy () { return true; }
		public virtual id Retain () { ObjC.Runtime.objc_retain (Handle); return this; }
		public virtual void Release () { ObjC.Runtime.objc_release (Handle); }
		public virtual id Autorelease () { NSAutoreleasePool.cls_AddObject (this); return this; }
		public virtual id Self () { return this; }
	}
}
#pragma warning restore 1591
