/*
 * Maps the runtime class NSConnection to a managed NSObject subclass and looks the class up on
 * first use.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	
	
	public class NSConnection : NSObject {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSConnection (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSConnection._pclass == null)) {
					NSConnection._pclass =  GNUstep.Foundation.Class.GetClass ("NSConnection");
					(NSConnection._pclass).idCreator = new IdCreator (NSConnection.NCreateInstance);
				}
				return NSConnection._pclass;
			}
		}
		
		public override  Class Class () {
			// Returns the static, per-type class, so a caller holding an NSObject reference still
			// gets NSConnection's class through this virtual call.
			return NSConnection.ObjectiveCClass;
		}
		
		internal unsafe  NSConnection(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSConnection() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
