/*
 * Maps the runtime class NSRunLoop to a managed NSObject wrapper and caches its class after first
 * lookup.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	
	
	public class NSRunLoop : NSObject, IGCFinalization {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSRunLoop (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSRunLoop._pclass == null)) {
					NSRunLoop._pclass =  GNUstep.Foundation.Class.GetClass ("NSRunLoop");
					(NSRunLoop._pclass).idCreator = new IdCreator (NSRunLoop.NCreateInstance);
				}
				return NSRunLoop._pclass;
			}
		}
		
		public override  Class Class () {
			return NSRunLoop.ObjectiveCClass;
		}
		
		/// <summary>
		/// Wraps an existing native object pointer; this is the constructor NCreateInstance uses.
		/// </summary>
		internal unsafe  NSRunLoop(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSRunLoop() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
