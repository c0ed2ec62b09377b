/*
 * Maps the runtime class NSConditionLock to a managed wrapper whose Lock and Unlock use the .NET
 * monitor of the wrapper object itself, not a runtime call.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSConditionLock : NSObject, INSLocking, IGCFinalization {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSConditionLock (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSConditionLock._pclass == null)) {
					NSConditionLock._pclass =  GNUstep.Foundation.Class.GetClass ("NSConditionLock");
					(NSConditionLock._pclass).idCreator = new IdCreator (NSConditionLock.NCreateInstance);
				}
				return NSConditionLock._pclass;
			}
		}
		
		public override  Class Class () {
			return NSConditionLock.ObjectiveCClass;
		}
		
		internal unsafe  NSConditionLock(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSConditionLock() {
		}
		
		private static Class _pclass = null;
		/// <summary>
		/// Monitor.Enter is reentrant, so one thread may lock again and must unlock as many times.
		/// Any lock statement elsewhere on this same wrapper contends for the same monitor.
		/// </summary>
		public virtual void Lock () { System.Threading.Monitor.Enter (this); }
		/// <summary>
		/// Monitor.Exit throws SynchronizationLockException if the calling thread does not hold the
		/// monitor, so Unlock must run on the thread that locked.
		/// </summary>
		public virtual void Unlock () { System.Threading.Monitor.Exit (this); }
	}
}
#pragma warning restore 1591
