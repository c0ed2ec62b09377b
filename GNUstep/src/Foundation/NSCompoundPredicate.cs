/*
 * Maps the runtime class NSCompoundPredicate to a managed wrapper under NSPredicate, and looks
 * that runtime class up only when it is first needed.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	
	
	public class NSCompoundPredicate : NSPredicate {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSCompoundPredicate (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				// Only the first read runs this block: it looks the class up by name and attaches
				// NCreateInstance as the factory that wraps native pointers. Every later read
				// returns _pclass as it is.
				if ((NSCompoundPredicate._pclass == null)) {
					NSCompoundPredicate._pclass =  GNUstep.Foundation.Class.GetClass ("NSCompoundPredicate");
					(NSCompoundPredicate._pclass).idCreator = new IdCreator (NSCompoundPredicate.NCreateInstance);
				}
				return NSCompoundPredicate._pclass;
			}
		}
		
		public override  Class Class () {
			return NSCompoundPredicate.ObjectiveCClass;
		}
		
		internal unsafe  NSCompoundPredicate(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSCompoundPredicate() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
