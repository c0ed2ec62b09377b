/*
 * Maps the runtime class NSRecursiveLock to a managed wrapper that locks on the .NET monitor of
 * the wrapper object.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSRecursiveLock : NSObject, INSLocking, IGCFinalization {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSRecursiveLock (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSRecursiveLock._pclass == null)) {
					NSRecursiveLock._pclass =  GNUstep.Foundation.Class.GetClass ("NSRecursiveLock");
					(NSRecursiveLock._pclass).idCreator = new IdCreator (NSRecursiveLock.NCreateInstance);
				}
				return NSRecursiveLock._pclass;
			}
		}
		
		public override  Class Class () {
			return NSRecursiveLock.ObjectiveCClass;
		}
		
		/// <summary>
		/// Adopts an existing native object pointer.
		/// </summary>
		internal unsafe  NSRecursiveLock(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSRecursiveLock() {
		}
		
		private static Class _pclass = null;
		/// <summary>
		/// Monitor.Enter is reentrant. A thread that holds the lock can call Lock again without
		/// blocking, and it must call Unlock once per Lock before another thread can acquire it.
		/// </summary>
		public virtual void Lock () { System.Threading.Monitor.Enter (this); }
		public virtual void Unlock () { System.Threading.Monitor.Exit (this); }
	}
}
#pragma warning restore 1591
