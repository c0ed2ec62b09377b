/*
 * Maps the runtime class NSDistributedNotificationCenter to a wrapper under NSNotificationCenter,
 * so it inherits the Notification event and the post methods.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSDistributedNotificationCenter : NSNotificationCenter {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSDistributedNotificationCenter (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSDistributedNotificationCenter._pclass == null)) {
					NSDistributedNotificationCenter._pclass =  GNUstep.Foundation.Class.GetClass ("NSDistributedNotificationCenter");
					(NSDistributedNotificationCenter._pclass).idCreator = new IdCreator (NSDistributedNotificationCenter.NCreateInstance);
				}
				return NSDistributedNotificationCenter._pclass;
			}
		}
		
		public override  Class Class () {
			return NSDistributedNotificationCenter.ObjectiveCClass;
		}
		
		internal unsafe  NSDistributedNotificationCenter(objc_object* oid) : 
				base(oid) {
		}
		
		/// <summary>
		/// Each instance keeps its own subscriber list and delivery delegate, because those are
		/// instance fields of the base class. cls_DefaultCenter still returns the base type's
		/// shared center, not an instance of this type.
		/// </summary>
		public  NSDistributedNotificationCenter() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
