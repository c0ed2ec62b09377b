/*
 * Maps the runtime class NSHTTPCookie to a managed NSObject wrapper whose runtime class is cached
 * after the first lookup.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSHTTPCookie : NSObject {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSHTTPCookie (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSHTTPCookie._pclass == null)) {
					// Runs only while _pclass is null. It resolves the class by its runtime name
					// and registers NCreateInstance as the wrapping factory at the same time.
					NSHTTPCookie._pclass =  GNUstep.Foundation.Class.GetClass ("NSHTTPCookie");
					(NSHTTPCookie._pclass).idCreator = new IdCreator (NSHTTPCookie.NCreateInstance);
				}
				return NSHTTPCookie._pclass;
			}
		}
		
		public override  Class Class () {
			return NSHTTPCookie.ObjectiveCClass;
		}
		
		internal unsafe  NSHTTPCookie(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSHTTPCookie() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
