/*
 * Maps the runtime class NSMutableIndexSet to a wrapper under NSIndexSet, with its own lazily
 * cached class.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSMutableIndexSet : NSIndexSet {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSMutableIndexSet (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSMutableIndexSet._pclass == null)) {
					NSMutableIndexSet._pclass =  GNUstep.Foundation.Class.GetClass ("NSMutableIndexSet");
					(NSMutableIndexSet._pclass).idCreator = new IdCreator (NSMutableIndexSet.NCreateInstance);
				}
				return NSMutableIndexSet._pclass;
			}
		}
		
		public override  Class Class () {
			// Returns this type's class, not the NSIndexSet one, because the static
			// ObjectiveCClass here hides the base property.
			return NSMutableIndexSet.ObjectiveCClass;
		}
		
		internal unsafe  NSMutableIndexSet(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSMutableIndexSet() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
