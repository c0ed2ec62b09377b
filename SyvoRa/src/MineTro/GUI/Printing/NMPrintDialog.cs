using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using MineTro.Datas;

namespace MineTro.GUI.Printing
{
    /// <summary>
    /// Prints the maps of a document, each at its print scale: a map larger than the printable
    /// area of a page runs over several pages, row by row. Print asks for the printer and pages
    /// first; PreviewDocument shows the pages.
    /// </summary>
    public class NMPrintDialog : IDisposable
    {
        /// <summary>Map units (pixels at 100%) per hundredth of an inch.</summary>
        const float UnitsPerHundredth = 0.96f;
        const float PointsPerHundredth = 0.72f;

        readonly NMMapsDoc doc;
        readonly PrintDocument print = new PrintDocument();
        readonly List<KeyValuePair<NMMap, RectangleF>> pages = new List<KeyValuePair<NMMap, RectangleF>>();
        int next, first, last;

        public NMPrintDialog(NMMapsDoc doc)
        {
            this.doc = doc;
            print.DocumentName = string.IsNullOrEmpty(doc.Filename()) ? "Untitled" : System.IO.Path.GetFileNameWithoutExtension(doc.Filename());
            // A chosen range that holds no page of the maps prints nothing.
            print.BeginPrint += (s, e) => { Paginate(); e.Cancel = first >= last; };
            print.PrintPage += PrintPage;
        }

        /// <summary>Whether a printer is installed.</summary>
        public static bool CanPrint
        {
            get
            {
                try { return PrinterSettings.InstalledPrinters.Count > 0; }
                catch (Exception) { return false; }
            }
        }

        internal PrintDocument Document { get { return print; } }

        /// <summary>The printable area of the page, in map units (Letter with one-inch margins
        /// when no printer is installed).</summary>
        internal static SizeF PageSize() { return PageSize(new PrintDocument().DefaultPageSettings); }

        static SizeF PageSize(PageSettings p)
        {
            try
            {
                // From the paper, not Bounds: Mono's Bounds already leaves the margins out.
                float w = p.Landscape ? p.PaperSize.Height : p.PaperSize.Width, h = p.Landscape ? p.PaperSize.Width : p.PaperSize.Height;
                return new SizeF((w - p.Margins.Left - p.Margins.Right) * UnitsPerHundredth, (h - p.Margins.Top - p.Margins.Bottom) * UnitsPerHundredth);
            }
            catch (InvalidPrinterException) { return new SizeF(650 * UnitsPerHundredth, 900 * UnitsPerHundredth); }
        }

        public void PrintDocument()
        {
            using (PrintDialog d = new PrintDialog())
            {
                d.Document = print;
                d.AllowSomePages = true;
                d.UseEXDialog = true;
                if (d.ShowDialog() == DialogResult.OK)
                    print.Print();
            }
        }

        public void PreviewDocument()
        {
            using (PrintPreviewDialog d = new PrintPreviewDialog())
            {
                d.Document = print;
                d.ShowDialog();
            }
        }

        static float Scale(NMMap m)
        {
            float s = m.ScaleAmount() > 0 ? m.ScaleAmount() : m.Document().ScaleAmount();
            return Math.Max(1, s) / 100;
        }

        /// <summary>Cuts each map into the page-sized pieces it prints on.</summary>
        internal int Paginate()
        {
            pages.Clear();
            SizeF page = PageSize(print.DefaultPageSettings);
            foreach (NMMap m in doc.Maps())
            {
                MapLayout.Update(m);
                RectangleF b = MapLayout.Bounds(m);
                b.Inflate(10, 10);
                float pw = page.Width / Scale(m), ph = page.Height / Scale(m);
                for (float y = b.Y; y < b.Bottom; y += ph)
                    for (float x = b.X; x < b.Right; x += pw)
                        pages.Add(new KeyValuePair<NMMap, RectangleF>(m, new RectangleF(x, y, Math.Min(pw, b.Right - x), Math.Min(ph, b.Bottom - y))));
            }
            bool some = print.PrinterSettings.PrintRange == PrintRange.SomePages;
            first = some ? Math.Max(0, print.PrinterSettings.FromPage - 1) : 0;
            last = some ? Math.Min(pages.Count, print.PrinterSettings.ToPage) : pages.Count;
            next = first;
            return pages.Count;
        }

        void PrintPage(object sender, PrintPageEventArgs e)
        {
            if (next < last) Render(e.Graphics, e.MarginBounds, next++);
            e.HasMorePages = next < last;
        }

        /// <summary>Draws page number index (from 0) into the margins, given in hundredths of an inch.</summary>
        internal void Render(Graphics g, Rectangle margins, int index)
        {
            var page = pages[index];
            float s = Scale(page.Key) / UnitsPerHundredth * PointsPerHundredth;
            var state = g.Save();
            // Mono draws text in the surface's own unit whatever the page unit: points on the printer
            // surface, pixels on a preview's bitmap. In that unit text and lines share one scale.
            g.PageUnit = print.PrintController.IsPreview ? GraphicsUnit.Pixel : GraphicsUnit.Point;
            if (print.PrintController.IsPreview) g.ScaleTransform(g.DpiX / 72, g.DpiY / 72);
            g.TranslateTransform(margins.X * PointsPerHundredth, margins.Y * PointsPerHundredth);
            g.ScaleTransform(s, s);
            g.TranslateTransform(-page.Value.X, -page.Value.Y);
            g.SetClip(page.Value);
            MapPainter.Draw(g, page.Key, page.Value, null);
            g.Restore(state);
        }

        public void Dispose()
        {
            print.Dispose();
        }
    }
}
