/*
 * Maps the runtime class NSDeserializer to a managed NSObject wrapper whose class lookup is cached
 * after first use.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	
	
	public class NSDeserializer : NSObject {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSDeserializer (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSDeserializer._pclass == null)) {
					NSDeserializer._pclass =  GNUstep.Foundation.Class.GetClass ("NSDeserializer");
					(NSDeserializer._pclass).idCreator = new IdCreator (NSDeserializer.NCreateInstance);
				}
				return NSDeserializer._pclass;
			}
		}
		
		public override  Class Class () {
			return NSDeserializer.ObjectiveCClass;
		}
		
		/// <summary>
		/// Wraps an existing native object instead of creating one. NCreateInstance calls it with
		/// the pointer it receives.
		/// </summary>
		internal unsafe  NSDeserializer(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSDeserializer() {
		}
		
		/// <summary>
		/// Null until ObjectiveCClass is first read.
		/// </summary>
		private static Class _pclass = null;
	}
}
#pragma warning restore 1591
