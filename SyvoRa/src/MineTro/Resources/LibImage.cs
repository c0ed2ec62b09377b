using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace MineTro.Resources
{
    /// <summary>
    /// A picture of the image library: from a file or from an archive entry. The picture is
    /// decoded on first use; the search matches its name and keywords.
    /// </summary>
    public class LibImage
    {
        readonly string path;
        byte[] data;
        Image image, minimage;

        public LibImage(string path)
        {
            this.path = path;
            FriendlyName = System.IO.Path.GetFileNameWithoutExtension(path);
            Keywords = "";
        }

        internal LibImage(string entryName, byte[] data, string friendlyName, string keywords)
        {
            path = entryName;
            this.data = data;
            FriendlyName = friendlyName ?? System.IO.Path.GetFileNameWithoutExtension(entryName);
            Keywords = keywords ?? "";
        }

        public string FriendlyName { get; private set; }

        public string Keywords { get; private set; }

        public byte[] Data
        {
            get { return data ?? (data = File.ReadAllBytes(path)); }
        }

        public Image Image
        {
            get { return image ?? (image = data == null ? MineTro.GUI.ImageUtil.GetImage(path) : Image.FromStream(new MemoryStream(data))); }
        }

        /// <summary>
        /// A copy fitting the gallery's 16x16 pixel glyph; null when the file holds no picture.
        /// </summary>
        public Image GetMinimage()
        {
            if (minimage == null && Image != null)
            {
                float scale = Math.Min(1f, Math.Min(16f / Image.Width, 16f / Image.Height));
                minimage = new Bitmap(Image, Math.Max(1, (int)(Image.Width * scale)), Math.Max(1, (int)(Image.Height * scale)));
            }
            return minimage;
        }

        /// <summary>
        /// True when the (lower-case) term occurs in the name or the keywords.
        /// </summary>
        public bool Match(string term)
        {
            return FriendlyName.ToLower().Contains(term) || Keywords.ToLower().Contains(term);
        }

        /// <summary>
        /// The drag and drop form of the picture: its file name and its bytes.
        /// </summary>
        public KeyValuePair<string, byte[]> ToNamedImage()
        {
            return new KeyValuePair<string, byte[]>(System.IO.Path.GetFileName(path), Data);
        }
    }

    /// <summary>
    /// Display names of the image library's folders (GraphicCategories: top level) and pictures,
    /// by their names in the archives; a name not listed is shown as it is.
    /// </summary>
    public static class Strings
    {
        public static readonly IDictionary<string, string> Graphics = new Dictionary<string, string>();
        public static readonly IDictionary<string, string> GraphicCategories = new Dictionary<string, string>();
    }
}
