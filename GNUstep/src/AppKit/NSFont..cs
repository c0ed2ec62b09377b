/*
 * Wraps the native font class: ObjectiveCClass looks it up by name once and registers a factory
 * for native pointers, while cls_FontWithNameSize builds a managed font holding only a name and
 * point size. Equality compares both, but the hash uses only the name.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit {
    /// <summary>
    /// Wrapper for native NSFont; it implements INSCopying and INSCoding.
    /// </summary>
    public class NSFont : NSObject, 
                          INSCopying, 
                          INSCoding
    {
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSFont(oid);
        }
    
        /// <summary>
        /// First access resolves "NSFont" by name and caches it; the factory attached here wraps
        /// native font pointers as NSFont.
        /// </summary>
        public static unsafe Class ObjectiveCClass 
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSFont");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }
        
		public override Class Class()
        {
            return (Class)NSFont.ObjectiveCClass;
        }
    
	    internal unsafe NSFont (objc_object *oid) : base(oid){}
        
        public NSFont () {}

     	private static Class _pclass = null;

     	NSString fontName;
     	float pointSize;

     	/// <summary>
     	/// The name and size are stored as given, with no range check on fontSize.
     	/// </summary>
     	public static NSFont cls_FontWithNameSize (NSString fontName, float fontSize)
     	{
     	    var f = new NSFont ();
     	    f.fontName = fontName;
     	    f.pointSize = fontSize;
     	    return f;
     	}

     	public NSString FontName ()
     	{
     	    return fontName;
     	}

     	public float PointSize ()
     	{
     	    return pointSize;
     	}

     	public override bool IsEqual (id anObject)
     	{
     	    var f = anObject as NSFont;
     	    // A null or non-NSFont argument gives false, and sizes must match exactly as floats.
     	    return f != null && Equal (f.fontName, fontName) && f.pointSize == pointSize;
     	}

     	public override uint Hash ()
     	{
     	    // A null name hashes to 0, and fonts that differ only in size share a hash.
     	    return fontName == null ? 0 : fontName.Hash ();
     	}
	}
}
