using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace ZendeRel.Text
{
    /// <summary>
    /// Something drawn in the text in place of a U+FFFC character, e.g. a picture. It stands on
    /// the base line and takes its own width.
    /// </summary>
    [Serializable]
    public abstract class DocumentGraphic
    {
        /// <summary>The size it takes in the text, in pixels.</summary>
        public abstract SizeF Size { get; }

        public abstract void Paint(Graphics g, RectangleF bounds);
    }

    /// <summary>
    /// A picture in the text. It keeps the bytes of the image file, so it can be serialised and
    /// written to RTF.
    /// </summary>
    [Serializable]
    public class ImageGraphic : DocumentGraphic
    {
        private readonly byte[] data;
        private readonly string filename;
        [NonSerialized]
        private Image image;

        public ImageGraphic(Image img)
        {
            if (img == null) throw new ArgumentNullException("img");
            image = new Bitmap(img);
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                data = ms.ToArray();
            }
        }

        /// <summary>Loads the picture file; throws a SystemException when it is missing or no picture.</summary>
        public ImageGraphic(string file)
        {
            data = File.ReadAllBytes(file);
            filename = file;
            image = Load(data);
        }

        private static Image Load(byte[] bytes)
        {
            using (MemoryStream ms = new MemoryStream(bytes))
            using (Image img = Image.FromStream(ms))
                return new Bitmap(img);
        }

        /// <summary>The bytes of the image file.</summary>
        public byte[] ImageData
        {
            get { return data; }
        }

        /// <summary>The file it was loaded from, or null.</summary>
        public string Filename
        {
            get { return filename; }
        }

        public Image Image
        {
            get { return image ?? (image = Load(data)); }
        }

        public override SizeF Size
        {
            get { return Image.Size; }
        }

        public override void Paint(Graphics g, RectangleF bounds)
        {
            g.DrawImage(Image, bounds);
        }
    }

    /// <summary>
    /// A graphic of a document together with its document offset.
    /// </summary>
    public class LocatedGraphic
    {
        private readonly int offset;
        private readonly DocumentGraphic graphic;

        public LocatedGraphic(RangedObject.RangedItem item)
        {
            offset = item.Location;
            graphic = (DocumentGraphic)item.Value;
        }

        public int Offset { get { return offset; } }
        public DocumentGraphic Graphic { get { return graphic; } }

        public override bool Equals(object obj)
        {
            LocatedGraphic other = obj as LocatedGraphic;
            return other != null && other.offset == offset && object.Equals(other.graphic, graphic);
        }

        public override int GetHashCode()
        {
            return offset ^ (graphic == null ? 0 : graphic.GetHashCode());
        }
    }
}
