/*
 * Maps the runtime class NSHTTPCookieStorage to a managed NSObject wrapper with a class lookup
 * made on first use.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSHTTPCookieStorage : NSObject {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSHTTPCookieStorage (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSHTTPCookieStorage._pclass == null)) {
					NSHTTPCookieStorage._pclass =  GNUstep.Foundation.Class.GetClass ("NSHTTPCookieStorage");
					(NSHTTPCookieStorage._pclass).idCreator = new IdCreator (NSHTTPCookieStorage.NCreateInstance);
				}
				return NSHTTPCookieStorage._pclass;
			}
		}
		
		public override  Class Class () {
			return NSHTTPCookieStorage.ObjectiveCClass;
		}
		
		/// <summary>
		/// Adopts an existing native object pointer; this is the constructor NCreateInstance calls.
		/// </summary>
		internal unsafe  NSHTTPCookieStorage(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSHTTPCookieStorage() {
		}
		
		/// <summary>
		/// Null until the first read of ObjectiveCClass.
		/// </summary>
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
