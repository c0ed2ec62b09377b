/*
 * Converts between NSColor and System.Drawing.Color. Colours made by
 * cls_ColorWithCalibratedRedGreenBlueAlpha keep four raw floats. Converting to Color first asks
 * for the colour in the lazily named calibrated-RGB space, then reads the floats and clamps each
 * to 0–255. Converting from Color divides each byte by 255.
 */
using System.Drawing;
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
  public partial class NSColor :
      NSObject,
      INSCopying,
      INSCoding
  {
    /// <summary>
    /// Cached NSString for the calibrated-RGB space name. It stays null until the property or the
    /// conversion to Color first creates it, and is reused after that.
    /// </summary>
    private static NSString _NSCalibratedRGBColorSpace = null;

    /// <summary>
    /// Maps a component to a byte. NaN and anything at or below 0 give 0, anything at or above 1
    /// gives 255, and the rest are scaled and truncated, so 0.5 gives 127, not 128.
    /// </summary>
    static int NS2Net (float f)
    {
      if (float.IsNaN(f))
        return (0);
      else if (f <= 0)
        return (0);
      else if (f >= 1)
        return (255);
      else
        return ((int) (f * 255.0));
    }
    /// <summary>
    /// Scales a byte back to a fraction, so 255 gives 1.0 and 0 gives 0; inputs outside 0–255 are
    /// not clamped.
    /// </summary>
    static float Net2NS (int c)
    {
      return ((float) ((float) c / 255.0));
    }

    private static unsafe id NCreateInstance(objc_object* oid)
    {
      return new NSColor(oid);
    }

    public static unsafe Class ObjectiveCClass
    {
      get
      {
        if (_pclass == null)
        {
          _pclass = GNUstep.Foundation.Class.GetClass("NSColor");
          _pclass.idCreator = new IdCreator(NCreateInstance);
        }
        return _pclass;
      }
    }

    public override Class Class()
    {
      return ObjectiveCClass;
    }

    internal unsafe NSColor(objc_object* oid) : base(oid)
    {
    }

    public NSColor()
    {
    }

    public static implicit operator Color(NSColor c)
    {
      int red, green, blue, opacity;

      if (c == null)
      {
        return (Color.Empty);
      }


      if (NSColor._NSCalibratedRGBColorSpace == null)
      {
        NSColor._NSCalibratedRGBColorSpace = new NSString("NSCalibratedRGBColorSpace");
      }



      float rf = 0, gf = 0, bf = 0, af = 0;
      // The space name contains "RGB", so ColorUsingColorSpaceName returns c itself, and the next
      // call copies out its stored, unclamped components.
      c = c.ColorUsingColorSpaceName(NSColor.NSCalibratedRGBColorSpace);
      c.GetRedGreenBlueAlpha(ref rf, ref gf, ref bf, ref af);


      // Each component is clamped the same way as in NS2Net: 1.5 gives 255, -0.2 gives 0, NaN
      // gives 0, and 0.5 truncates to 127.
      if (float.IsNaN(bf))
      {
        blue = 0;
      }
      else if (bf <= 0.0)
      {
        blue = 0;
      }
      else if (bf >= 1.0)
      {
        blue = 255;
      }
      else
      {
        blue = (int)(bf * 255.0);
      }

      if (float.IsNaN(gf))
      {
        green = 0;
      }
      else if (gf <= 0.0)
      {
        green = 0;
      }
      else if (gf >= 1.0)
      {
        green = 255;
      }
      else
      {
        green = (int)(gf * 255.0);
      }



      if (float.IsNaN(rf))
      {
        red = 0;
      }
      else if (rf <= 0.0)
      {
        red = 0;
      }
      else if (rf >= 1.0)
      {
        red = 255;
      }
      else
      {
        red = (int)(rf * 255.0);
      }

      if (float.IsNaN(af))
      {
        opacity = 0;
      }
      else if (af <= 0.0)
      {
        opacity = 0;
      }
      else if (af >= 1.0)
      {
        opacity = 255;
      }
      else
      {
        opacity = (int)(af * 255.0);
      }

      return (Color.FromArgb(opacity, red, green, blue));

    }

    public static explicit operator NSColor(Color c)
    {
      // Only Color.Empty maps to null; a transparent Color.FromArgb(0, 0, 0, 0) still yields a
      // colour whose components are all 0.
      if (c.IsEmpty == true)
      {
        return null;
      }

      int opacity;

      opacity = c.A;
      int red = c.R;
      int green = c.G;
      int blue = c.B;
      // Each byte is divided by 255, so 255 becomes 1.0 and 0 stays 0.
      return (NSColor.cls_ColorWithCalibratedRedGreenBlueAlpha
          ((float)((float)red / 255.0), (float)((float)green / 255.0),
           (float)((float)blue / 255.0), (float)((float)opacity / 255.0)));
    }

    public static NSString NSCalibratedRGBColorSpace
    {
      get
      {
        if (NSColor._NSCalibratedRGBColorSpace == null)
        {
          NSColor._NSCalibratedRGBColorSpace = new NSString("NSCalibratedRGBColorSpace");
        }

        return (NSColor._NSCalibratedRGBColorSpace);
      }
    }

    private static Class _pclass = null;

    /// <summary>
    /// Raw components as stored by the factory; nothing clamps them before the conversion to Color.
    /// </summary>
    float red, green, blue, alpha;

    public static NSColor cls_ColorWithCalibratedRedGreenBlueAlpha (float red, float green, float blue, float alpha)
    {
      var c = new NSColor ();
      c.red = red;
      c.green = green;
      c.blue = blue;
      c.alpha = alpha;
      return c;
    }

    /// <summary>Colours are held as RGB: asked for an RGB space the colour itself comes back, for any other none.</summary>
    public NSColor ColorUsingColorSpaceName (NSString colorSpace)
    {
      // Contains is an ordinal, case-sensitive test, so only names with uppercase "RGB" match; a
      // null name throws at the ToString call.
      return colorSpace.ToString ().Contains ("RGB") ? this : null;
    }

    public void GetRedGreenBlueAlpha (ref float red, ref float green, ref float blue, ref float alpha)
    {
      red = this.red;
      green = this.green;
      blue = this.blue;
      alpha = this.alpha;
    }

    public override bool IsEqual (id anObject)
    {
      var c = anObject as NSColor;
      // Components must match exactly, and NaN never equals itself, so a colour with a NaN
      // component is unequal even to itself.
      return c != null && c.red == red && c.green == green && c.blue == blue && c.alpha == alpha;
    }

    public override uint Hash ()
    {
      // Multiplication binds tighter than XOR, so this computes red ^ green*3 ^ blue*7 ^ alpha*11.
      return (uint)(red.GetHashCode () ^ green.GetHashCode () * 3 ^ blue.GetHashCode () * 7 ^ alpha.GetHashCode () * 11);
    }

  }
}
