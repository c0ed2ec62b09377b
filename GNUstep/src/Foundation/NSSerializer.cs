/*
 * Maps the runtime class NSSerializer to a managed NSObject wrapper with a class resolved on first
 * use.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	
	
	public class NSSerializer : NSObject {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSSerializer (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSSerializer._pclass == null)) {
					// Only the first read looks the class up and attaches NCreateInstance as its
					// wrapping factory; later reads return the cache.
					NSSerializer._pclass =  GNUstep.Foundation.Class.GetClass ("NSSerializer");
					(NSSerializer._pclass).idCreator = new IdCreator (NSSerializer.NCreateInstance);
				}
				return NSSerializer._pclass;
			}
		}
		
		public override  Class Class () {
			return NSSerializer.ObjectiveCClass;
		}
		
		internal unsafe  NSSerializer(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSSerializer() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
