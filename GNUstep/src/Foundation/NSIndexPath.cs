/*
 * Maps the runtime class NSIndexPath to a managed NSObject wrapper that declares copying and
 * coding, with its runtime class looked up lazily.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSIndexPath : NSObject, INSCopying, INSCoding {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSIndexPath (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSIndexPath._pclass == null)) {
					// On the first read, looks the class up by name and registers NCreateInstance
					// as the factory that wraps native pointers. Later reads reuse the cache.
					NSIndexPath._pclass =  GNUstep.Foundation.Class.GetClass ("NSIndexPath");
					(NSIndexPath._pclass).idCreator = new IdCreator (NSIndexPath.NCreateInstance);
				}
				return NSIndexPath._pclass;
			}
		}
		
		public override  Class Class () {
			return NSIndexPath.ObjectiveCClass;
		}
		
		internal unsafe  NSIndexPath(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSIndexPath() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
