/*
 * Maps the runtime class NSPropertyListSerialization to a managed NSObject wrapper whose runtime
 * class is looked up on first use.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSPropertyListSerialization : NSObject {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSPropertyListSerialization (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSPropertyListSerialization._pclass == null)) {
					// The lookup and the NCreateInstance registration happen together, once. Every
					// later read returns the same cached class.
					NSPropertyListSerialization._pclass =  GNUstep.Foundation.Class.GetClass ("NSPropertyListSerialization");
					(NSPropertyListSerialization._pclass).idCreator = new IdCreator (NSPropertyListSerialization.NCreateInstance);
				}
				return NSPropertyListSerialization._pclass;
			}
		}
		
		public override  Class Class () {
			return NSPropertyListSerialization.ObjectiveCClass;
		}
		
		internal unsafe  NSPropertyListSerialization(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSPropertyListSerialization() {
		}
		
		/// <summary>
		/// Private, so it is not shared with the NSObject wrapper's own cache.
		/// </summary>
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
