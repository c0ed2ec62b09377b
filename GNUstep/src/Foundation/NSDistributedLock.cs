/*
 * Maps the runtime class NSDistributedLock to a plain managed NSObject wrapper. It has no members
 * of its own beyond class lookup and construction.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSDistributedLock : NSObject {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSDistributedLock (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSDistributedLock._pclass == null)) {
					NSDistributedLock._pclass =  GNUstep.Foundation.Class.GetClass ("NSDistributedLock");
					(NSDistributedLock._pclass).idCreator = new IdCreator (NSDistributedLock.NCreateInstance);
				}
				return NSDistributedLock._pclass;
			}
		}
		
		public override  Class Class () {
			return NSDistributedLock.ObjectiveCClass;
		}
		
		internal unsafe  NSDistributedLock(objc_object* oid) : 
				base(oid) {
		}
		
		/// <summary>
		/// Builds a wrapper through the base parameterless constructor. The internal constructor
		/// instead adopts an existing native pointer.
		/// </summary>
		public  NSDistributedLock() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
