/*
 * Maps the runtime class NSNumberFormatter to a wrapper under NSFormatter and resolves its class
 * once.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSNumberFormatter : NSFormatter {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSNumberFormatter (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSNumberFormatter._pclass == null)) {
					NSNumberFormatter._pclass =  GNUstep.Foundation.Class.GetClass ("NSNumberFormatter");
					(NSNumberFormatter._pclass).idCreator = new IdCreator (NSNumberFormatter.NCreateInstance);
				}
				return NSNumberFormatter._pclass;
			}
		}
		
		public override  Class Class () {
			// Overrides NSFormatter's Class again, so a formatter reference to this object reports
			// NSNumberFormatter's class.
			return NSNumberFormatter.ObjectiveCClass;
		}
		
		internal unsafe  NSNumberFormatter(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSNumberFormatter() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
