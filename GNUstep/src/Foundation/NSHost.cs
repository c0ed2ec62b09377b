/*
 * Maps the runtime class NSHost to a managed NSObject wrapper and caches its class.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSHost : NSObject {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSHost (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSHost._pclass == null)) {
					NSHost._pclass =  GNUstep.Foundation.Class.GetClass ("NSHost");
					(NSHost._pclass).idCreator = new IdCreator (NSHost.NCreateInstance);
				}
				return NSHost._pclass;
			}
		}
		
		public override  Class Class () {
			// Returns the per-type static class, so a virtual call through an NSObject reference
			// still yields NSHost's class.
			return NSHost.ObjectiveCClass;
		}
		
		internal unsafe  NSHost(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSHost() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
