/*
 * Maps the runtime class NSLock to a managed wrapper whose Lock and Unlock use the .NET monitor of
 * this wrapper object, not a runtime call.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSLock : NSObject, INSLocking, IGCFinalization {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSLock (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSLock._pclass == null)) {
					NSLock._pclass =  GNUstep.Foundation.Class.GetClass ("NSLock");
					(NSLock._pclass).idCreator = new IdCreator (NSLock.NCreateInstance);
				}
				return NSLock._pclass;
			}
		}
		
		public override  Class Class () {
			return NSLock.ObjectiveCClass;
		}
		
		internal unsafe  NSLock(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSLock() {
		}
		
		private static Class _pclass = null;
		public virtual void Lock () { System.Threading.Monitor.Enter (this); }
		/// <summary>
		/// Monitor.Exit throws SynchronizationLockException if the calling thread does not hold the
		/// monitor, so each Unlock must follow a Lock on the same thread.
		/// </summary>
		public virtual void Unlock () { System.Threading.Monitor.Exit (this); }
	}
}
#pragma warning restore 1591
