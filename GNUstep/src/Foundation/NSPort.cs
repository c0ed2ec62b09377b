/*
 * Maps the runtime class NSPort to a managed NSObject wrapper. The NSSocketPort wrapper derives
 * from it.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSPort : NSObject, INSCopying, INSCoding {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSPort (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSPort._pclass == null)) {
					NSPort._pclass =  GNUstep.Foundation.Class.GetClass ("NSPort");
					(NSPort._pclass).idCreator = new IdCreator (NSPort.NCreateInstance);
				}
				return NSPort._pclass;
			}
		}
		
		public override  Class Class () {
			// Virtual counterpart of the static ObjectiveCClass, so a base-typed reference still
			// reports NSPort's class.
			return NSPort.ObjectiveCClass;
		}
		
		internal unsafe  NSPort(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSPort() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
