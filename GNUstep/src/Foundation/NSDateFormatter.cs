/*
 * Maps the runtime class NSDateFormatter to a subclass of the NSFormatter wrapper. Its own
 * ObjectiveCClass, declared with new, hides the base one.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSDateFormatter : NSFormatter, INSCopying, INSCoding {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSDateFormatter (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				// The first read resolves the class by name and registers NCreateInstance, which
				// wraps a native pointer as an NSDateFormatter. Later reads return the cached
				// value.
				if ((NSDateFormatter._pclass == null)) {
					NSDateFormatter._pclass =  GNUstep.Foundation.Class.GetClass ("NSDateFormatter");
					(NSDateFormatter._pclass).idCreator = new IdCreator (NSDateFormatter.NCreateInstance);
				}
				return NSDateFormatter._pclass;
			}
		}
		
		public override  Class Class () {
			return NSDateFormatter.ObjectiveCClass;
		}
		
		internal unsafe  NSDateFormatter(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSDateFormatter() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
