/*
 * Maps the runtime class NSIndexSet to a managed NSObject wrapper. The NSMutableIndexSet wrapper
 * derives from it.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSIndexSet : NSObject, INSCopying, INSMutableCopying, INSCoding {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSIndexSet (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSIndexSet._pclass == null)) {
					NSIndexSet._pclass =  GNUstep.Foundation.Class.GetClass ("NSIndexSet");
					(NSIndexSet._pclass).idCreator = new IdCreator (NSIndexSet.NCreateInstance);
				}
				return NSIndexSet._pclass;
			}
		}
		
		public override  Class Class () {
			return NSIndexSet.ObjectiveCClass;
		}
		
		internal unsafe  NSIndexSet(objc_object* oid) : 
				base(oid) {
		}
		
		/// <summary>
		/// Builds a wrapper through the base parameterless constructor, with no native pointer
		/// passed in, unlike the internal constructor.
		/// </summary>
		public  NSIndexSet() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
