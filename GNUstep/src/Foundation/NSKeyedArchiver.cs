/*
 * Maps the runtime class NSKeyedArchiver to a managed wrapper under NSCoder, with a lazily cached
 * class lookup.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSKeyedArchiver : NSCoder {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSKeyedArchiver (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSKeyedArchiver._pclass == null)) {
					// Runs only on the first read. It resolves the class by name and attaches
					// NCreateInstance, which wraps a native pointer as an NSKeyedArchiver.
					NSKeyedArchiver._pclass =  GNUstep.Foundation.Class.GetClass ("NSKeyedArchiver");
					(NSKeyedArchiver._pclass).idCreator = new IdCreator (NSKeyedArchiver.NCreateInstance);
				}
				return NSKeyedArchiver._pclass;
			}
		}
		
		public override  Class Class () {
			return NSKeyedArchiver.ObjectiveCClass;
		}
		
		internal unsafe  NSKeyedArchiver(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSKeyedArchiver() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
