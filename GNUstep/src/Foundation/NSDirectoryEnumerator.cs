/*
 * Maps the runtime class NSDirectoryEnumerator to a managed wrapper under NSEnumerator. The new
 * keyword on ObjectiveCClass hides the base type's static property.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSDirectoryEnumerator : NSEnumerator {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSDirectoryEnumerator (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSDirectoryEnumerator._pclass == null)) {
					// Looks the class up by its exact runtime name on the first read. At the same
					// moment it gives the class a factory that wraps a native pointer as an
					// NSDirectoryEnumerator.
					NSDirectoryEnumerator._pclass =  GNUstep.Foundation.Class.GetClass ("NSDirectoryEnumerator");
					(NSDirectoryEnumerator._pclass).idCreator = new IdCreator (NSDirectoryEnumerator.NCreateInstance);
				}
				return NSDirectoryEnumerator._pclass;
			}
		}
		
		public override  Class Class () {
			return NSDirectoryEnumerator.ObjectiveCClass;
		}
		
		internal unsafe  NSDirectoryEnumerator(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSDirectoryEnumerator() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
