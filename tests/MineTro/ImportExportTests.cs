/*
 * Tests import and export formats: OPML in, MindManager XML out and back, RTF out, PNG, JPEG and
 * screenplay out, and gzipped OmniOutliner in. Shape prints a branch tree as one string, so a
 * whole tree is checked with one comparison. Output goes to the temp folder under fixed names. A
 * second class checks that a model notification reaches a handler registered on
 * ObjectiveCBridge.Observers.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using MineTro.Datas;
using MineTro.GUI;
using MineTro.GUI.ImportExports;
using Xunit;

namespace Tests.MineTro
{
    public class ImportExportTests
    {
        /// <summary>
        /// Writes UTF-8 text to a fixed temp path and returns it; PdfTests also uses it.
        /// </summary>
        internal static string Temp(string name, string content)
        {
            string path = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllText(path, content, Encoding.UTF8);
            return path;
        }

        // Root text, then each child in brackets: "Trip[Pack[Tent]Drive]".
        static string Shape(NMMapBranch b)
        {
            string s = (string)b.EnclosedTextArea().Text().String();
            // A leaf gives its text alone, so "Tent" appears without empty brackets.
            if (b.CountOfChildren() == 0)
                return s;
            s += "[";
            foreach (NMMapBranch c in b.Children())
                s += Shape(c);
            return s + "]";
        }

        static NMMap FirstMap(NMMapsDoc doc)
        {
            return (NMMap)doc.ObjectInMapsAtIndex(0);
        }

        [Fact]
        public void OpmlImportsAndMindManagerXmlRoundTrips()
        {
            string opml = Temp("t.opml", "<opml version=\"2.0\"><head><title>Trip</title></head><body>"
                + "<outline text=\"Pack\"><outline text=\"Tent\"/></outline><outline text=\"Drive\"/></body></opml>");
            // The OPML title becomes the root text and the outlines become its children; loading
            // leaves nothing to undo.
            NMMapsDoc doc = new OpmlReader().LoadFile(opml);
            Assert.Equal("Trip[Pack[Tent]Drive]", Shape(FirstMap(doc).Root()));
            Assert.False(doc.UndoManager().CanUndo());

            string mm = Path.Combine(Path.GetTempPath(), "t.xml");
            new MindManagerXMLImport().Save(FirstMap(doc), mm);
            Assert.Equal("Trip[Pack[Tent]Drive]", Shape(FirstMap(new MindManagerXMLImport().LoadFile(mm)).Root()));
            // The MindManager file is not OPML, so the OPML reader must reject it with a
            // FormatException.
            Assert.Throws<System.FormatException>(() => new OpmlReader().LoadFile(mm));
        }

        [Fact]
        public void RtfExportReadsBackAsOutline()
        {
            // The braces in "Pack {x}" are RTF group markers, so they only read back literally if
            // the export escapes them.
            NMMapsDoc doc = new OpmlReader().LoadFile(Temp("r.opml", "<opml><head/><body><outline text=\"Trip\"><outline text=\"Pack {x}\"/></outline></body></opml>"));
            NMMapBranch pack = (NMMapBranch)FirstMap(doc).Root().ObjectInChildrenAtIndex(0);
            NMAttachedText note = new NMAttachedText();
            note.InitWithCategoryAndUndoManager("Notes", doc.UndoManager());
            note.SetText(new global::GNUstep.Foundation.NSAttributedString().InitWithString("bring water"));
            pack.InsertObjectInAttachedTextArrayAtIndex(note, 0);
            string path = Path.Combine(Path.GetTempPath(), "t.rtf");
            // The note attached to Pack is exported after its branch text.
            new RtfExports().Save(FirstMap(doc), path);
            using (var box = new System.Windows.Forms.RichTextBox())
            {
                box.LoadFile(path);
                Assert.Equal("Trip\nPack {x}\nbring water", box.Text.Trim());
                // With TX_INCL_TEXT, only branch text is included and the note is left out.
                box.Rtf = RtfExports.ToRtf(doc, TX_INCL.TX_INCL_TEXT);
                Assert.Equal("Trip\nPack {x}", box.Text.Trim());
            }
        }

        [Fact]
        public void PictureAndScreenplayExportsReadBack()
        {
            NMMapsDoc doc = new OpmlReader().LoadFile(Temp("s.opml", "<opml><body><outline text=\"Act\"><outline text=\"Cut\"/></outline></body></opml>"));
            NMMap map = FirstMap(doc);
            foreach (var type in new[] { ImageExportType.Png, ImageExportType.Jpeg })
            {
                // The extension is the enum name, giving "t.Png" and "t.Jpeg"; the check goes by
                // the decoded format, not by the name.
                string pic = Path.Combine(Path.GetTempPath(), "t." + type);
                new ImageExports(type).Save(map, pic);
                using (var image = System.Drawing.Image.FromFile(pic))
                {
                    Assert.Equal(type == ImageExportType.Png ? System.Drawing.Imaging.ImageFormat.Png : System.Drawing.Imaging.ImageFormat.Jpeg, image.RawFormat);
                    Assert.True(image.Width > 20 && image.Height > 20);
                }
            }
            NMMapBranch cut = (NMMapBranch)map.Root().ObjectInChildrenAtIndex(0);
            map.Root().SetScreenWriterText(global::MineTro.GUI.ScreenWriter.SWUtility.ToXmlString(new global::ZendeRel.Text.Document("int. kitchen - day\nBob enters.")));
            cut.SetScreenWriterText(global::MineTro.GUI.ScreenWriter.SWUtility.ToXmlString(new global::ZendeRel.Text.Document("BOB\n(quietly)\nHello.\nFADE TO:")));
            string play = Path.Combine(Path.GetTempPath(), "t.fountain");
            new ScreenScriptExports().Save(map, play);
            // The scene heading comes out upper-cased, and blank lines separate the elements. The
            // parenthetical and the dialogue stay directly under the character name.
            Assert.Equal("INT. KITCHEN - DAY\n\nBob enters.\n\nBOB\n(quietly)\nHello.\n\nFADE TO:\n", File.ReadAllText(play).Replace("\r", ""));
            // With printing turned off for cut, its screenplay text is left out of the export.
            cut.SetPrintScreenWriterText(false);
            new ScreenScriptExports().Save(map, play);
            Assert.DoesNotContain("BOB", File.ReadAllText(play));
        }

        [Fact]
        public void OmniOutlinerImportsCompressedFile()
        {
            string path = Path.Combine(Path.GetTempPath(), "t.oo3");
            using (Stream f = File.Create(path))
            using (StreamWriter w = new StreamWriter(new GZipStream(f, CompressionMode.Compress)))
                w.Write("<outline xmlns=\"http://www.omnigroup.com/namespace/OmniOutliner/v3\"><root><item><values><text><p><run><lit>Plan</lit></run></p></text></values>"
                    + "<children><item><values><text><p><run><lit>Step </lit></run><run><lit>one</lit></run></p></text></values></item></children></item></root></outline>");
            // The file is gzip-compressed XML. The two runs of one paragraph join into "Step one".
            Assert.Equal("Plan[Step one]", Shape(FirstMap(new OmniOutlineImport().LoadFile(path)).Root()));
        }
    }

    /// <summary>
    /// Shares its name with the GNUstep bridge tests but sits in another namespace.
    /// </summary>
    public class BridgeTests
    {
        [Fact]
        public void ModelNotificationReachesObserver()
        {
            NMMapsDoc doc = NMHelper.CreateDocument();
            object sender = null;
            System.Action<global::GNUstep.Foundation.NSNotification> h = n => sender = n.Object();
            ObjectiveCBridge.Observers["UpdateMapTabsNotification"] += h;
            NMHelper.CreateMap(doc);
            Assert.Same(doc, sender);
            // The new map makes the count 2, and the handler saw the document as the sender.
            Assert.Equal(2u, doc.CountOfMaps());
            ObjectiveCBridge.Observers["UpdateMapTabsNotification"] -= h;
            sender = null;
            NMHelper.CreateMap(doc);
            // After removal the handler is not called again, so sender stays null.
            Assert.Null(sender);
        }
    }
}
