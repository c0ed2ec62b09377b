using System.Drawing;
using GNUstep.AppKit;
using GNUstep.Foundation;

namespace MineTro.GUI.Text
{
    /// <summary>
    /// Converts between the model's fonts and the screen's. A model font name is the family
    /// name, with "-Bold", "-Italic" or "-BoldItalic" for those styles.
    /// </summary>
    public static class FontManager
    {
        /// <summary>The screen font; text without a font of its own shows in the text editor's default style.</summary>
        public static Font GetFont(NSFont font)
        {
            if (font == null)
                return new Font(SystemFonts.DefaultFont.FontFamily, ZendeRel.Text.TextStyle.DefaultEmSize, GraphicsUnit.Point);
            string name = (string)font.FontName();
            FontStyle style = FontStyle.Regular;
            int dash = name.LastIndexOf('-');
            if (dash > 0)
            {
                string suffix = name.Substring(dash + 1);
                if (suffix == "Bold" || suffix == "BoldItalic")
                    style |= FontStyle.Bold;
                if (suffix == "Italic" || suffix == "BoldItalic")
                    style |= FontStyle.Italic;
                if (style != FontStyle.Regular)
                    name = name.Substring(0, dash);
            }
            return new Font(name, font.PointSize(), style, GraphicsUnit.Point);
        }

        public static NSFont GetFont(Font font)
        {
            if (font == null)
                return null;
            string suffix = font.Bold ? (font.Italic ? "-BoldItalic" : "-Bold") : font.Italic ? "-Italic" : "";
            return NSFont.cls_FontWithNameSize(font.FontFamily.Name + suffix, font.SizeInPoints);
        }
    }
}
