using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using GNUstep.Foundation;

namespace MineTro.GUI
{
    /// <summary>
    /// Pictures read from files and carried in the model as data.
    /// </summary>
    public static class ImageUtil
    {
        static readonly string[] extensions = { ".png", ".jpg", ".jpeg", ".gif", ".bmp", ".tif", ".tiff", ".ico", ".emf", ".wmf" };

        public static string AllImageFileFilter
        {
            get { return "Image files|*" + string.Join(";*", extensions) + "|All files|*.*"; }
        }

        /// <summary>
        /// True for a file whose extension names a picture format.
        /// </summary>
        public static bool IsImage(string path)
        {
            return Array.IndexOf(extensions, System.IO.Path.GetExtension(path).ToLowerInvariant()) >= 0;
        }

        /// <summary>
        /// The picture of a file, read without keeping the file open; null when it holds none.
        /// </summary>
        public static Image GetImage(string path)
        {
            try
            {
                return Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// The picture held in model data; null for no data or data that holds no picture.
        /// </summary>
        public static Image GetImage(this NSData data)
        {
            if (data == null)
                return null;
            try
            {
                return Image.FromStream(new MemoryStream(data.GetBytes()));
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// The picture as model data, encoded in the format GetExtension names.
        /// </summary>
        public static NSData GetNSData(this Image image)
        {
            string ext = GetExtension(image);
            ImageFormat format = ext == "jpg" ? ImageFormat.Jpeg : ext == "gif" ? ImageFormat.Gif : ext == "bmp" ? ImageFormat.Bmp
                : ext == "tiff" ? ImageFormat.Tiff : ext == "ico" ? ImageFormat.Icon : ImageFormat.Png;
            using (MemoryStream s = new MemoryStream())
            {
                image.Save(s, format);
                return new NSData(s.ToArray());
            }
        }

        /// <summary>
        /// The file extension (without dot) of the picture's own format; png when unknown.
        /// </summary>
        public static string GetExtension(this Image image)
        {
            Guid f = image.RawFormat.Guid;
            if (f == ImageFormat.Jpeg.Guid) return "jpg";
            if (f == ImageFormat.Gif.Guid) return "gif";
            if (f == ImageFormat.Bmp.Guid) return "bmp";
            if (f == ImageFormat.Tiff.Guid) return "tiff";
            if (f == ImageFormat.Icon.Guid) return "ico";
            return "png";
        }

        /// <summary>
        /// The picture's size in points (1/72 inch) from its resolution; empty for no picture.
        /// </summary>
        public static SizeF GetPointSize(Image image)
        {
            if (image == null)
                return SizeF.Empty;
            return new SizeF(image.Width * 72f / image.HorizontalResolution, image.Height * 72f / image.VerticalResolution);
        }
    }
}
