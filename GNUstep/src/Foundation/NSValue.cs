/*
 * Stores a point, size, rect or range as a boxed object, unboxes it through typed accessors, and
 * bases equality and hashing on the boxed value.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSValue : NSObject, INSCopying, INSCoding {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSValue (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSValue._pclass == null)) {
					NSValue._pclass =  GNUstep.Foundation.Class.GetClass ("NSValue");
					(NSValue._pclass).idCreator = new IdCreator (NSValue.NCreateInstance);
				}
				return NSValue._pclass;
			}
		}
		
		public override  Class Class () {
			return NSValue.ObjectiveCClass;
		}
		
		internal unsafe  NSValue(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSValue() {
		}
		
		private static Class _pclass = null;

		internal object value;

		public static NSValue cls_ValueWithPoint (NSPoint aPoint) { return new NSValue { value = aPoint }; }
		public static NSValue cls_ValueWithSize (NSSize aSize) { return new NSValue { value = aSize }; }
		public static NSValue cls_ValueWithRect (NSRect aRect) { return new NSValue { value = aRect }; }
		public static NSValue cls_ValueWithRange (NSRange aRange) { return new NSValue { value = aRange }; }
		/// <summary>
		/// Each accessor needs the exact stored type: PointValue on a value made by
		/// cls_ValueWithSize throws InvalidCastException. On an instance from the public
		/// constructor, where value is null, it throws NullReferenceException.
		/// </summary>
		public NSPoint PointValue () { return (NSPoint)value; }
		public NSSize SizeValue () { return (NSSize)value; }
		public NSRect RectValue () { return (NSRect)value; }
		public NSRange RangeValue () { return (NSRange)value; }

		public override bool IsEqual (id anObject)
		{
			var v = anObject as NSValue;
			// object.Equals counts two null values as equal and otherwise defers to the boxed
			// struct's Equals. Anything that is not an NSValue gives false.
			return v != null && Equals (v.value, value);
		}

		public override uint Hash ()
		{
			// The signed hash is reinterpreted as uint, so -1 becomes 4294967295 in an unchecked
			// context.
			return value == null ? 0 : (uint)value.GetHashCode ();
		}
	}
}
#pragma warning restore 1591
