/*
 * Maps the runtime class NSFileHandle to a managed NSObject wrapper. The runtime class is resolved
 * once and cached in _pclass.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSFileHandle : NSObject {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSFileHandle (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSFileHandle._pclass == null)) {
					NSFileHandle._pclass =  GNUstep.Foundation.Class.GetClass ("NSFileHandle");
					(NSFileHandle._pclass).idCreator = new IdCreator (NSFileHandle.NCreateInstance);
				}
				return NSFileHandle._pclass;
			}
		}
		
		public override  Class Class () {
			return NSFileHandle.ObjectiveCClass;
		}
		
		/// <summary>
		/// Adopts an existing native object pointer; NCreateInstance uses this constructor.
		/// </summary>
		internal unsafe  NSFileHandle(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSFileHandle() {
		}
		
		/// <summary>
		/// Private, so any subclass wrapper caches its own class separately.
		/// </summary>
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
