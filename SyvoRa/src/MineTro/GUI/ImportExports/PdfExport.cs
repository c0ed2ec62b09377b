/*
 * Builds a PDF with one page per map. Each map is rendered to a bitmap, encoded to PNG in memory
 * and drawn to fill a page sized from the bitmap's pixels. PdfDocumentMetadata gathers title,
 * author, subject, keywords and creation date from a document, and ExportToFile copies them into
 * the PDF info, turning null strings into empty ones.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using GNUstep.Foundation;
using MineTro.Datas;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace MineTro.GUI.ImportExports
{
    /// <summary>
    /// Writes maps into a PDF file (through PDFsharp): one page per map, as large as the map's
    /// picture, with the document's metadata.
    /// </summary>
    public static class PdfExport
    {
        public class PdfDocumentMetadata
        {
            public string Title, Author, Subject, Keywords;
            public DateTime CreationDate = DateTime.Now;

            /// <summary>
            /// The title is the file name without extension, or the first map's name when the
            /// document has no file name; the creation date keeps the current time unless the
            /// document has one.
            /// </summary>
            public static PdfDocumentMetadata FromMineTroDocumentMetadata(NMMapsDoc doc)
            {
                PdfDocumentMetadata m = new PdfDocumentMetadata();
                string file = doc.Filename();
                m.Title = string.IsNullOrEmpty(file) ? NMHelper.GetMapName((NMMap)doc.ObjectInMapsAtIndex(0)) : Path.GetFileNameWithoutExtension(file);
                m.Author = doc.Creator();
                m.Subject = doc.Comments();
                List<string> words = new List<string>();
                foreach (NSString word in doc.Keywords())
                    words.Add(word);
                // For example the keywords plan and draft give "plan, draft".
                m.Keywords = string.Join(", ", words.ToArray());
                if (doc.CreationDate() != null)
                    m.CreationDate = doc.CreationDate();
                return m;
            }
        }

        public static void ExportToFile(IEnumerable<NMMap> maps, string path, bool exportBackground, PdfDocumentMetadata metadata)
        {
            using (PdfDocument pdf = new PdfDocument())
            {
                pdf.Info.Title = metadata.Title ?? "";
                pdf.Info.Author = metadata.Author ?? "";
                pdf.Info.Subject = metadata.Subject ?? "";
                pdf.Info.Keywords = metadata.Keywords ?? "";
                pdf.Info.Creator = Application.ProductName;
                pdf.Info.CreationDate = metadata.CreationDate;
                foreach (NMMap map in maps)
                    using (Bitmap picture = Map2Image.ToBitmap(map, exportBackground))
                    using (MemoryStream png = new MemoryStream())
                    {
                        picture.Save(png, ImageFormat.Png);
                        // Rewinds the stream that Save left at its end, so XImage reads the PNG
                        // from its first byte.
                        png.Position = 0;
                        PdfPage page = pdf.AddPage();
                        // Pixels are taken as 1/96 inch: a picture 960 pixels wide gives 720
                        // points, ten inches.
                        page.Width = XUnit.FromPoint(picture.Width * 72.0 / 96);
                        page.Height = XUnit.FromPoint(picture.Height * 72.0 / 96);
                        using (XGraphics g = XGraphics.FromPdfPage(page))
                        using (XImage image = XImage.FromStream(png))
                            g.DrawImage(image, 0, 0, page.Width.Point, page.Height.Point);
                    }
                pdf.Save(path);
            }
        }
    }
}
