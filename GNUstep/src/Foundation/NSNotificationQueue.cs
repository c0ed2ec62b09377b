/*
 * Maps the runtime class NSNotificationQueue to a managed NSObject wrapper whose class is looked
 * up on first use.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSNotificationQueue : NSObject {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSNotificationQueue (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSNotificationQueue._pclass == null)) {
					NSNotificationQueue._pclass =  GNUstep.Foundation.Class.GetClass ("NSNotificationQueue");
					(NSNotificationQueue._pclass).idCreator = new IdCreator (NSNotificationQueue.NCreateInstance);
				}
				return NSNotificationQueue._pclass;
			}
		}
		
		public override  Class Class () {
			return NSNotificationQueue.ObjectiveCClass;
		}
		
		/// <summary>
		/// Adopts an existing native object pointer; NCreateInstance builds wrappers through it.
		/// </summary>
		internal unsafe  NSNotificationQueue(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSNotificationQueue() {
		}
		
		/// <summary>
		/// Null until ObjectiveCClass is first read.
		/// </summary>
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
