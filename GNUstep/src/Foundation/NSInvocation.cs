/*
 * Maps the runtime class NSInvocation to a managed NSObject wrapper whose class is resolved once
 * and cached.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSInvocation : NSObject {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSInvocation (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSInvocation._pclass == null)) {
					NSInvocation._pclass =  GNUstep.Foundation.Class.GetClass ("NSInvocation");
					(NSInvocation._pclass).idCreator = new IdCreator (NSInvocation.NCreateInstance);
				}
				return NSInvocation._pclass;
			}
		}
		
		public override  Class Class () {
			return NSInvocation.ObjectiveCClass;
		}
		
		/// <summary>
		/// Wraps an existing native object pointer. NCreateInstance reaches instances through this
		/// constructor.
		/// </summary>
		internal unsafe  NSInvocation(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSInvocation() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
