/*
 * Maps the runtime class NSSocketPort to a wrapper under NSPort, with its own lazily cached class.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSSocketPort : NSPort, IGCFinalization {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSSocketPort (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSSocketPort._pclass == null)) {
					NSSocketPort._pclass =  GNUstep.Foundation.Class.GetClass ("NSSocketPort");
					(NSSocketPort._pclass).idCreator = new IdCreator (NSSocketPort.NCreateInstance);
				}
				return NSSocketPort._pclass;
			}
		}
		
		public override  Class Class () {
			// Returns this type's class, not NSPort's, because the static property here is
			// declared new and hides the base one.
			return NSSocketPort.ObjectiveCClass;
		}
		
		internal unsafe  NSSocketPort(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSSocketPort() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
