/*
 * Helpers that produce or draw new images from System.Drawing images: cropping away fully
 * transparent borders, placing an image in a rectangle the way a PictureBox size mode does, and
 * making a grey copy through a color matrix. The input image is only read.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace MineTro.Utils.Drawing
{
    public static class Image
    {
        /// <summary>
        /// Returns a copy cut to the smallest rectangle holding every pixel that is not fully
        /// transparent. A bitmap with no such pixel is copied whole.
        /// </summary>
        public static Bitmap AutoCropBitmap(Bitmap bitmap)
        {
            // The starting bounds lie outside every pixel, so the first visible pixel sets all
            // four. If no visible pixel is found, right stays at -1.
            int left = bitmap.Width, top = bitmap.Height, right = -1, bottom = -1;
            for (int y = 0; y < bitmap.Height; y++)
                for (int x = 0; x < bitmap.Width; x++)
                    if (bitmap.GetPixel(x, y).A != 0)
                    {
                        if (x < left) left = x;
                        if (x > right) right = x;
                        if (y < top) top = y;
                        if (y > bottom) bottom = y;
                    }
            if (right < 0)
                return new Bitmap(bitmap);
            // FromLTRB treats right and bottom as exclusive, hence the +1. For example, visible
            // pixels at x 2..5 give a width of 4.
            return bitmap.Clone(Rectangle.FromLTRB(left, top, right + 1, bottom + 1), PixelFormat.Format32bppArgb);
        }

        /// <summary>
        /// Draws the image into the rectangle the way a PictureBox of that mode places it.
        /// </summary>
        public static void DrawSizedImage(Graphics g, System.Drawing.Image image, Rectangle r, PictureBoxSizeMode mode)
        {
            if (image == null)
                return;
            Rectangle target;
            switch (mode)
            {
                case PictureBoxSizeMode.StretchImage:
                    target = r;
                    break;
                case PictureBoxSizeMode.Zoom:
                    // For example, a 200x100 image in a 100x100 rectangle gives scale 0.5, a size
                    // of 100x50, and a vertical offset of 25.
                    float scale = System.Math.Min((float)r.Width / image.Width, (float)r.Height / image.Height);
                    int w = (int)(image.Width * scale), h = (int)(image.Height * scale);
                    target = new Rectangle(r.X + (r.Width - w) / 2, r.Y + (r.Height - h) / 2, w, h);
                    break;
                case PictureBoxSizeMode.CenterImage:
                    // An image larger than the rectangle gets negative offsets and is drawn
                    // centred. The clip set below cuts off whatever spills over.
                    target = new Rectangle(r.X + (r.Width - image.Width) / 2, r.Y + (r.Height - image.Height) / 2, image.Width, image.Height);
                    break;
                default:
                    target = new Rectangle(r.Location, image.Size);
                    break;
            }
            // Saving and restoring the state keeps the clip from staying on the caller's Graphics.
            GraphicsState state = g.Save();
            g.SetClip(r);
            g.DrawImage(image, target);
            g.Restore(state);
        }

        /// <summary>
        /// A grey copy (luminance weights) that keeps the alpha channel.
        /// </summary>
        public static System.Drawing.Image GetGrayScaleImage(System.Drawing.Image image)
        {
            Bitmap result = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
            // The first three rows give how much each of red, green and blue adds to every output
            // channel, so all three channels receive the same weighted sum. The fourth row copies
            // alpha unchanged.
            ColorMatrix m = new ColorMatrix(new float[][] {
                new float[] { .299f, .299f, .299f, 0, 0 },
                new float[] { .587f, .587f, .587f, 0, 0 },
                new float[] { .114f, .114f, .114f, 0, 0 },
                new float[] { 0, 0, 0, 1, 0 },
                new float[] { 0, 0, 0, 0, 1 } });
            using (ImageAttributes attributes = new ImageAttributes())
            using (Graphics g = Graphics.FromImage(result))
            {
                attributes.SetColorMatrix(m);
                g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
            return result;
        }
    }
}
