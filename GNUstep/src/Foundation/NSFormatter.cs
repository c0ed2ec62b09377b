/*
 * Maps the runtime class NSFormatter to a managed NSObject wrapper. The date and number formatter
 * wrappers derive from it.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSFormatter : NSObject, INSCopying, INSCoding {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSFormatter (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSFormatter._pclass == null)) {
					NSFormatter._pclass =  GNUstep.Foundation.Class.GetClass ("NSFormatter");
					(NSFormatter._pclass).idCreator = new IdCreator (NSFormatter.NCreateInstance);
				}
				return NSFormatter._pclass;
			}
		}
		
		public override  Class Class () {
			// Both derived formatter wrappers override this again, so each reports its own runtime
			// class and not this one.
			return NSFormatter.ObjectiveCClass;
		}
		
		internal unsafe  NSFormatter(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSFormatter() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
