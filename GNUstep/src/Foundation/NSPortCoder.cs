/*
 * Maps the runtime class NSPortCoder to a managed wrapper under NSCoder whose class is cached
 * after first use.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSPortCoder : NSCoder {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSPortCoder (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSPortCoder._pclass == null)) {
					// Runs only while _pclass is null. It looks up the class by name and registers
					// NCreateInstance as the factory that wraps native pointers.
					NSPortCoder._pclass =  GNUstep.Foundation.Class.GetClass ("NSPortCoder");
					(NSPortCoder._pclass).idCreator = new IdCreator (NSPortCoder.NCreateInstance);
				}
				return NSPortCoder._pclass;
			}
		}
		
		public override  Class Class () {
			return NSPortCoder.ObjectiveCClass;
		}
		
		internal unsafe  NSPortCoder(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSPortCoder() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
