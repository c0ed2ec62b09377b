/*
 * Maps the runtime class NSFileManager to a managed NSObject wrapper whose class is looked up on
 * first use.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSFileManager : NSObject {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSFileManager (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				// The null check makes the lookup and the NCreateInstance registration run only
				// once. Later reads go straight to the cached value.
				if ((NSFileManager._pclass == null)) {
					NSFileManager._pclass =  GNUstep.Foundation.Class.GetClass ("NSFileManager");
					(NSFileManager._pclass).idCreator = new IdCreator (NSFileManager.NCreateInstance);
				}
				return NSFileManager._pclass;
			}
		}
		
		public override  Class Class () {
			return NSFileManager.ObjectiveCClass;
		}
		
		internal unsafe  NSFileManager(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSFileManager() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
