/*
 * Maps the runtime class NSKeyedUnarchiver to a managed wrapper under NSCoder and looks up its
 * runtime class on first use.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSKeyedUnarchiver : NSCoder {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSKeyedUnarchiver (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSKeyedUnarchiver._pclass == null)) {
					NSKeyedUnarchiver._pclass =  GNUstep.Foundation.Class.GetClass ("NSKeyedUnarchiver");
					(NSKeyedUnarchiver._pclass).idCreator = new IdCreator (NSKeyedUnarchiver.NCreateInstance);
				}
				return NSKeyedUnarchiver._pclass;
			}
		}
		
		/// <summary>
		/// Overrides the virtual Class so code holding an NSCoder reference gets
		/// NSKeyedUnarchiver's class, not the one hidden by new.
		/// </summary>
		public override  Class Class () {
			return NSKeyedUnarchiver.ObjectiveCClass;
		}
		
		internal unsafe  NSKeyedUnarchiver(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSKeyedUnarchiver() {
		}
		
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
