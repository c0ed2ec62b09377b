/*
 * Maps the runtime class NSTimer to a managed NSObject wrapper whose class is cached after first
 * lookup.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	
	
	public class NSTimer : NSObject {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSTimer (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSTimer._pclass == null)) {
					// Runs once, while _pclass is null. It resolves the class by name and
					// registers NCreateInstance to wrap native pointers.
					NSTimer._pclass =  GNUstep.Foundation.Class.GetClass ("NSTimer");
					(NSTimer._pclass).idCreator = new IdCreator (NSTimer.NCreateInstance);
				}
				return NSTimer._pclass;
			}
		}
		
		public override  Class Class () {
			return NSTimer.ObjectiveCClass;
		}
		
		internal unsafe  NSTimer(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSTimer() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
