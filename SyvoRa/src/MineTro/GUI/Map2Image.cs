using System;
using System.Drawing;
using MineTro.Datas;

namespace MineTro.GUI
{
    /// <summary>A map drawn into a bitmap at 100%, as far as its branches, attachments and
    /// boundaries reach, with a small margin.</summary>
    public static class Map2Image
    {
        /// <summary>Without background, only the map's graphics are drawn, on a transparent ground.</summary>
        public static Bitmap ToBitmap(NMMap map, bool background = true)
        {
            MapLayout.Update(map);
            RectangleF b = MapLayout.Bounds(map);
            b.Inflate(10, 10);
            Bitmap bmp = new Bitmap(Math.Max(1, (int)Math.Ceiling(b.Width)), Math.Max(1, (int)Math.Ceiling(b.Height)));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.TranslateTransform(-b.X, -b.Y);
                MapPainter.Draw(g, map, b, null, background);
            }
            return bmp;
        }
    }
}
