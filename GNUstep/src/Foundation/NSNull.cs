/*
 * Maps the runtime class NSNull to a managed NSObject wrapper with a lazily cached class.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSNull : NSObject, INSCopying, INSCoding {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSNull (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSNull._pclass == null)) {
					// The first read resolves the class by name and attaches NCreateInstance as
					// its factory for wrapping native pointers. Later reads skip this block.
					NSNull._pclass =  GNUstep.Foundation.Class.GetClass ("NSNull");
					(NSNull._pclass).idCreator = new IdCreator (NSNull.NCreateInstance);
				}
				return NSNull._pclass;
			}
		}
		
		public override  Class Class () {
			return NSNull.ObjectiveCClass;
		}
		
		internal unsafe  NSNull(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSNull() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
