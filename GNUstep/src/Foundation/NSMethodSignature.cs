/*
 * Maps the runtime class NSMethodSignature to a managed NSObject wrapper whose class is cached
 * after its first lookup.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSMethodSignature : NSObject {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSMethodSignature (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSMethodSignature._pclass == null)) {
					// Looks the class up by name and registers NCreateInstance as its wrapping
					// factory. This happens only while _pclass is still null.
					NSMethodSignature._pclass =  GNUstep.Foundation.Class.GetClass ("NSMethodSignature");
					(NSMethodSignature._pclass).idCreator = new IdCreator (NSMethodSignature.NCreateInstance);
				}
				return NSMethodSignature._pclass;
			}
		}
		
		public override  Class Class () {
			return NSMethodSignature.ObjectiveCClass;
		}
		
		internal unsafe  NSMethodSignature(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSMethodSignature() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
