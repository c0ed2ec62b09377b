/*
 * Exports a two-map document to PDF with PdfSharp and reads back its page count and metadata.
 */
using System.IO;
using MineTro.Datas;
using MineTro.GUI;
using MineTro.GUI.ImportExports;
using PdfSharp.Pdf.IO;
using Xunit;

namespace Tests.MineTro
{
    public class PdfTests
    {
        [Fact]
        public void PdfExportWritesOnePagePerMapWithMetadata()
        {
            NMMapsDoc doc = new OpmlReader().LoadFile(ImportExportTests.Temp("p.opml", "<opml><body><outline text=\"Plan\"><outline text=\"Go\"/></outline></body></opml>"));
            // Adds a second map whose root reads "Two", so the export holds one page per map.
            NMHelper.CreateMap(doc).Root().EnclosedTextArea().SetText(new global::GNUstep.Foundation.NSAttributedString().InitWithString("Two"));
            doc.PublicSetDocumentMetaDataWithCreatorOrganizationKeywordsComments("Ann", "Org", null, "About plans");
            string path = Path.Combine(Path.GetTempPath(), "t.pdf");
            using (PdfExportDialog dialog = new PdfExportDialog(doc))
                PdfExport.ExportToFile(dialog.MapsToExport, path, dialog.ExportMapBackground, PdfExport.PdfDocumentMetadata.FromMineTroDocumentMetadata(doc));
            using (var pdf = PdfReader.Open(path, PdfDocumentOpenMode.Import))
            {
                Assert.Equal(2, pdf.PageCount);
                Assert.Equal("Ann", pdf.Info.Author);
                // The title comes from the first map's root text, and the author from the creator
                // set above.
                Assert.Equal("Plan", pdf.Info.Title);
            }
        }
    }
}
