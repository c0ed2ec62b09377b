/*
 * Maps the runtime class NSError to a managed NSObject wrapper that declares the copying and
 * coding interfaces and caches its class lazily.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSError : NSObject, INSCopying, INSCoding {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSError (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSError._pclass == null)) {
					NSError._pclass =  GNUstep.Foundation.Class.GetClass ("NSError");
					(NSError._pclass).idCreator = new IdCreator (NSError.NCreateInstance);
				}
				return NSError._pclass;
			}
		}
		
		public override  Class Class () {
			// Virtual counterpart of the static ObjectiveCClass, so the class comes out right
			// through a base-typed reference.
			return NSError.ObjectiveCClass;
		}
		
		internal unsafe  NSError(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSError() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
