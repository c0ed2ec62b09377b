/*
 * Maps the runtime class NSPipe to a managed NSObject wrapper with a cached class lookup.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;

	public class NSPipe : NSObject {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSPipe (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSPipe._pclass == null)) {
					NSPipe._pclass =  GNUstep.Foundation.Class.GetClass ("NSPipe");
					(NSPipe._pclass).idCreator = new IdCreator (NSPipe.NCreateInstance);
				}
				return NSPipe._pclass;
			}
		}
		
		public override  Class Class () {
			return NSPipe.ObjectiveCClass;
		}

		/// <summary>
		/// Wraps an existing native object pointer instead of creating one; NCreateInstance calls
		/// it.
		/// </summary>
		internal unsafe  NSPipe(objc_object* oid) : base(oid) {
		}
		
		public  NSPipe() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
