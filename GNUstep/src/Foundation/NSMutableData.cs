/*
 * Maps the runtime class NSMutableData to a wrapper under NSData, so it inherits NSData's managed
 * byte storage and copy methods.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSMutableData : NSData {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSMutableData (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSMutableData._pclass == null)) {
					NSMutableData._pclass =  GNUstep.Foundation.Class.GetClass ("NSMutableData");
					(NSMutableData._pclass).idCreator = new IdCreator (NSMutableData.NCreateInstance);
				}
				return NSMutableData._pclass;
			}
		}
		
		public override  Class Class () {
			return NSMutableData.ObjectiveCClass;
		}
		
		internal unsafe  NSMutableData(objc_object* oid) : 
				base(oid) {
		}
		
		/// <summary>
		/// Leaves the inherited byte array empty, so Length returns 0 and GetBytes returns an empty
		/// array until InitWithBytesLength fills it.
		/// </summary>
		public  NSMutableData() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
