/*
 * Renders a map to a bitmap and writes it as PNG or JPEG. The type given to the constructor
 * chooses both the file dialog filter and the encoder, and the inherited Save(map) asks for the
 * path.
 */
using System.Drawing;
using System.Drawing.Imaging;
using MineTro.Datas;

namespace MineTro.GUI.ImportExports
{
    public enum ImageExportType { Png, Jpeg }

    /// <summary>
    /// Writes a map as a picture file of the chosen format.
    /// </summary>
    public class ImageExports : NMReader
    {
        readonly ImageExportType type;

        public ImageExports(ImageExportType type)
        {
            this.type = type;
        }

        protected override string Filter
        {
            get { return type == ImageExportType.Png ? "PNG images|*.png|All files|*.*" : "JPEG images|*.jpg;*.jpeg|All files|*.*"; }
        }

        public override void Save(NMMap map, string path)
        {
            using (Bitmap picture = Map2Image.ToBitmap(map))
                picture.Save(path, type == ImageExportType.Png ? ImageFormat.Png : ImageFormat.Jpeg);
        }
    }
}
