/*
 * Drives the document window's menu handlers and keyboard shortcuts by reflection, as a click or
 * key press would reach them, then checks the files written, the window's state and the messages
 * shown. Modal dialogs are answered by a Dialogs object, which finds each new modal window and
 * runs the next queued answer (Press, Enter or a custom action), so the blocked handler call can
 * return. Run wraps most tests: it settles the licence on the month trial, sets demo mode or not,
 * and afterwards restores the flag and disposes the windows the job opened. Export and print
 * output is rendered to PNG with Ghostscript (gs) and checked by pixel. The last test compiles a
 * small child executable with mcs and runs it twice under mono, to check that a second start hands
 * its file to the first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MineTro.Datas;
using MineTro.GUI;
using SyvoRa;
using SyvoRa.Licensing;
using Xunit;

namespace Tests.App
{
    /// <summary>The application menu's jobs, called as its items and shortcuts call them.</summary>
    public class FileJobsTests
    {
        /// <summary>Answers the modal windows that show while it lives, in order; what each one said is kept in Seen.
        /// A window with no answer left is closed, so that the test fails instead of waiting.</summary>
        sealed class Dialogs : IDisposable
        {
            /// <summary>
            /// Answers not yet used; each new modal window found takes the next one.
            /// </summary>
            readonly Queue<Action<Form>> answers;
            /// <summary>
            /// A Windows Forms timer ticks on the UI thread, including inside the message loop a
            /// modal dialog runs, so it can answer a dialog while the handler call that opened it
            /// is still blocked; it looks again every 50 ms.
            /// </summary>
            readonly Timer timer = new Timer { Interval = 50 };
            /// <summary>
            /// Windows already handled, so a dialog still visible while it closes is not answered
            /// or recorded twice.
            /// </summary>
            readonly List<Form> done = new List<Form>();
            /// <summary>
            /// Each entry is the window's title, a colon and a space, then its private msgbox_text
            /// field where the form type has one, else the form type's name; a message with an
            /// empty title thus reads ": text".
            /// </summary>
            public readonly List<string> Seen = new List<string>();

            public Dialogs(params Action<Form>[] answers)
            {
                this.answers = new Queue<Action<Form>>(answers);
                timer.Tick += delegate
                {
                    // Takes the last form in Application.OpenForms that is modal, visible and not
                    // yet handled.
                    Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible && !done.Contains(x));
                    if (f == null)
                        return;
                    done.Add(f);
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Seen.Add(f.Text + ": " + (text != null ? text.GetValue(f) : f.GetType().Name));
                    // Tests that pass no answers rely on this to let a message show, be recorded
                    // and go away.
                    if (this.answers.Count > 0) this.answers.Dequeue()(f); else f.Close();
                };
                timer.Start();
            }

            /// <summary>
            /// Only stops the timer; answers still queued are dropped without failing anything.
            /// </summary>
            public void Dispose() { timer.Dispose(); }
        }

        /// <summary>
        /// Clicks the top-level button whose text, with the &amp; mnemonic markers removed, equals
        /// the caption, so "&amp;Yes" matches "Yes"; with no such button the window is closed so
        /// the test cannot hang.
        /// </summary>
        static Action<Form> Press(string button)
        {
            return f =>
            {
                Button b = f.Controls.OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == button);
                if (b != null) b.PerformClick(); else f.Close();
            };
        }

        /// <summary>Types the path into a file dialog (or the path box of the PDF dialog) and accepts it.</summary>
        static Action<Form> Enter(string path)
        {
            return f =>
            {
                // The name box wanted is a drop-down ComboBox whose exact type is ComboBox;
                // without one, the first TextBox takes the path, and the window's accept button
                // confirms it.
                Control box = f.Controls.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                (box ?? f.Controls.OfType<TextBox>().First()).Text = path;
                ((Button)f.AcceptButton).PerformClick();
            };
        }

        /// <summary>
        /// Invokes a private event handler of the window by name, with the window itself as sender.
        /// </summary>
        static void Call(DocumentForm form, string handler)
        {
            typeof(DocumentForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
        }

        /// <summary>
        /// Returns whether the window took the key, which the tests assert for each shortcut; the
        /// Message passed is empty.
        /// </summary>
        static bool Key(Form form, Keys keys)
        {
            // As a key press reaches the window: its command keys first, then its dialog keys.
            return (bool)typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new Message(), keys })
                || (bool)typeof(Control).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { keys });
        }

        static T Field<T>(DocumentForm form, string name)
        {
            return (T)typeof(DocumentForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Reads a text from the non-public static properties of the program's MsgStr type, so
        /// assertions compare with the same string the program builds its message from.
        /// </summary>
        static string Msg(string key)
        {
            return (string)typeof(DocumentForm).Assembly.GetType("SyvoRa.MsgStr").GetProperty(key, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        /// <summary>
        /// Each call makes a new uniquely named folder under the temp path, so tests and runs never
        /// share files; callers wanting only a fresh folder pass a dummy name and take its
        /// directory.
        /// </summary>
        static string Temp(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "syvora-files-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        /// <summary>
        /// Clears the first map's selection, selects the root's text area, calls
        /// PublicCreateDefaultChildren and sets the root's text; tests use it to give a document
        /// unsaved changes before Save, Close or Quit.
        /// </summary>
        static void Change(NMMapsDoc doc, string text)
        {
            NMMap map = (NMMap)doc.ObjectInMapsAtIndex(0);
            map.RemoveAllSelectedGraphics();
            map.Root().EnclosedTextArea().TryToSelect();
            map.PublicCreateDefaultChildren();
            map.Root().EnclosedTextArea().SetText(new global::GNUstep.Foundation.NSAttributedString().InitWithString(text));
        }

        static string RootText(DocumentForm form)
        {
            return (string)((NMMap)form.Document.ObjectInMapsAtIndex(0)).Root().EnclosedTextArea().Text().String();
        }

        /// <summary>Runs the job with the modules the trial (or demo mode) gives, and closes every window it opened.
        /// The trial comes as it comes to a user: through the licence query and its dialog's "Continue trial".</summary>
        static void Run(bool licensed, Action job)
        {
            // Settles the licence once: the query shows the trial dialog, answered with Continue
            // trial, and must end in MonthTrial; later runs skip this because the mode is already
            // set.
            if (LicenseUtil.LicenseMode != LicenseMode.MonthTrial)
                using (new Dialogs(Press("Continue trial")))
                    Assert.Equal(LicenseMode.MonthTrial, LicenseUtil.QueryLicence());
            bool was = NMRuntime.AppLicensed;
            // With licensed false this forces demo mode; with true it keeps what the trial set,
            // since it can only clear the flag, never set it.
            NMRuntime.AppLicensed = licensed && NMRuntime.AppLicensed;
            List<DocumentForm> before = Program.GetForms().ToList();
            try { job(); }
            finally
            {
                NMRuntime.AppLicensed = was;
                // Runs even when the job throws: the flag is restored, and the windows not present
                // before the job are disposed.
                foreach (DocumentForm f in Program.GetForms().Except(before)) f.Dispose();
            }
        }

        [Fact]
        public void NewFillsTheEmptyWindowAndCtrlNOpensAnother()
        {
            Run(true, () =>
            {
                DocumentForm form = new DocumentForm();
                Call(form, "buttonNew_Click");
                Assert.NotNull(form.Document);
                // Ctrl+N opens a second window, the last in GetForms, with its own new document.
                Assert.True(Key(form, Keys.Control | Keys.N));
                DocumentForm other = Program.GetForms().Last();
                Assert.NotSame(form, other);
                Assert.NotNull(other.Document);
                Assert.NotSame(form.Document, other.Document);
            });
        }

        [Fact]
        public void SaveAsThenSaveWriteTheFileAndTheRecentListOpensIt()
        {
            Run(true, () =>
            {
                string path = Temp("Plan.nmind");
                DocumentForm form = new DocumentForm();
                form.NewDocument();
                Change(form.Document, "Plan");
                // Ctrl+S on an untitled document asks for the file.
                using (new Dialogs(Enter(path)))
                    Assert.True(Key(form, Keys.Control | Keys.S));
                // After Save As the document carries the chosen path, its undo history is empty
                // and the title is built from the file's name without extension.
                Assert.Equal(path, (string)form.Document.Filename());
                Assert.False(form.Document.UndoManager().CanUndo());
                Assert.Equal("MineTro - Plan", form.Text);

                Change(form.Document, "Plan B");
                // No answers: any dialog would land in Seen, so an empty Seen shows the titled
                // document was saved without asking.
                using (Dialogs none = new Dialogs())
                {
                    Call(form, "buttonSave_Click");
                    Assert.Empty(none.Seen);
                }
                Assert.Contains("Plan B", File.ReadAllText(path));
                // The autosave timer writes beside the file and says where.
                Change(form.Document, "Plan C");
                // Invokes the private static autosave tick directly instead of waiting for its
                // timer.
                typeof(AutoSaveManager).GetMethod("HSaveTimerTick", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { null, EventArgs.Empty });
                Assert.Contains("Plan C", File.ReadAllText(Path.ChangeExtension(path, ".nmautosave")));
                Assert.EndsWith("Plan.nmautosave", Field<LabelItem>(form, "labelStatus").Text);
                // Saving after it writes the file chosen, under its name.
                Assert.True(Key(form, Keys.Control | Keys.S));
                Assert.Equal(path, (string)form.Document.Filename());
                Assert.Contains("Plan C", File.ReadAllText(path));

                // The recent list shows the file; its item opens it in the empty window.
                DocumentForm empty = new DocumentForm();
                ButtonItem recent = Field<ButtonItem>(empty, "buttonRecent");
                // The recent item is expanded while its subitem, whose text is the full path, is
                // looked up and clicked through the private OnClick.
                recent.Expanded = true;
                BaseItem item = recent.SubItems.Cast<BaseItem>().First(i => i.Text == path);
                typeof(BaseItem).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(item, null);
                recent.Expanded = false;
                Assert.Equal("Plan C", RootText(empty));
            });
        }

        [Fact]
        public void OpenReplacesTheUntouchedDocumentInItsWindow()
        {
            Run(true, () =>
            {
                string path = Temp("Trip.nmind");
                // Written through the helper, not a window, so no window holds the file before
                // Open.
                NMMapsDoc saved = NMHelper.CreateDocument();
                Change(saved, "Trip");
                NMHelper.SaveFile(saved, path);

                DocumentForm form = new DocumentForm();
                form.NewDocument();
                using (new Dialogs(Enter(path)))
                    Call(form, "buttonOpen_Click");
                Assert.Equal("Trip", RootText(form));
                Assert.Equal(path, (string)form.Document.Filename());
                Assert.False(form.Document.UndoManager().CanUndo());
                // Exactly one window shows the file, so Open reused the window with the untouched
                // new document instead of adding one.
                Assert.Contains(path, form.RecentFiles);
                Assert.Single(Program.GetForms(), f => f.Document != null && (string)f.Document.Filename() == path);
            });
        }

        [Fact]
        public void SaveAsInDemoModeWritesNothingAndTheDocumentStaysOpen()
        {
            Run(false, () =>
            {
                string path = Temp("Demo.nmind");
                DocumentForm form = new DocumentForm();
                form.NewDocument();
                Change(form.Document, "Demo");
                // Close asks to save; Yes goes through Save As, which is refused.
                using (Dialogs d = new Dialogs(Press("Yes"), Enter(path), Press("OK")))
                {
                    Call(form, "buttonClose_Click");
                    Assert.Contains(Msg("NoSaveInDemoMode"), d.Seen.Last());
                }
                Assert.False(File.Exists(path));
                Assert.NotNull(form.Document);
                Assert.Null((string)form.Document.Filename());
            });
        }

        [Fact]
        public void CloseAndExitAskForAModifiedDocument()
        {
            Run(true, () =>
            {
                DocumentForm form = new DocumentForm();
                form.NewDocument();
                form.Show();
                Change(form.Document, "Draft");
                // Ctrl+Q: quit? OK; save changes? Cancel keeps the window.
                using (Dialogs d = new Dialogs(Press("OK"), Press("Cancel")))
                {
                    Assert.True(Key(form, Keys.Control | Keys.Q));
                    Assert.Equal(2, d.Seen.Count);
                }
                Assert.False(form.IsDisposed);
                Assert.NotNull(form.Document);
                // Close, not saving: the window stays, empty.
                using (new Dialogs(Press("No")))
                    Call(form, "buttonClose_Click");
                Assert.Null(form.Document);
                Assert.False(form.IsDisposed);
            });
        }

        [Fact]
        public void ImportsOpenEachFormatInANewWindow()
        {
            Run(true, () =>
            {
                // Three minimal files, one per import format, each with a single root topic whose
                // text is read back.
                string mm = Temp("m.xml"), oo = Temp("o.oo3"), opml = Temp("p.opml");
                File.WriteAllText(mm, "<ap:Map xmlns:ap=\"http://schemas.mindjet.com/MindManager/Application/2003\"><ap:OneTopic><ap:Topic><ap:Text PlainText=\"Mind\"/></ap:Topic></ap:OneTopic></ap:Map>");
                File.WriteAllText(oo, "<outline xmlns=\"http://www.omnigroup.com/namespace/OmniOutliner/v3\"><root><item><values><text><p><run><lit>Omni</lit></run></p></text></values></item></root></outline>");
                File.WriteAllText(opml, "<opml><body><outline text=\"Outline\"/></body></opml>");
                DocumentForm form = new DocumentForm();
                form.NewDocument();
                // The window's document has changes, and the test expects each import in a new
                // window, the last in GetForms, not in this one.
                Change(form.Document, "Busy");
                foreach (var job in new[] { Tuple.Create("buttonImportMindManagerXML_Click", mm, "Mind"),
                    Tuple.Create("buttonImportOmniOutline_Click", oo, "Omni"), Tuple.Create("buttonImportOPML_Click", opml, "Outline") })
                {
                    using (new Dialogs(Enter(job.Item2)))
                        Call(form, job.Item1);
                    DocumentForm opened = Program.GetForms().Last();
                    Assert.NotSame(form, opened);
                    Assert.Equal(job.Item3, RootText(opened));
                }
            });
        }

        [Fact]
        public void ExportsWriteTheirFilesAndDemoModeRefuses()
        {
            Run(true, () =>
            {
                string dir = Path.GetDirectoryName(Temp("x"));
                DocumentForm form = new DocumentForm();
                form.NewDocument();
                Change(form.Document, "Scene");
                NMMapBranch root = ((NMMap)form.Document.ObjectInMapsAtIndex(0)).Root();
                // Gives the root screenwriter text, built from a one-line document, for the
                // screenwriter export.
                root.SetScreenWriterText(global::MineTro.GUI.ScreenWriter.SWUtility.ToXmlString(new global::ZendeRel.Text.Document("int. kitchen - day")));
                foreach (string job in new[] { "buttonExportMindManager_Click", "buttonExportScreenWriter_Click", "buttonExportRTF_Click",
                    "buttonExportPNG_Click", "buttonExportJPEG_Click", "buttonItemExportToPDF_Click" })
                {
                    // Each export is handed job + ".out"; the check matches job + ".*", so a
                    // handler may put its own extension, but exactly one file must come out, over
                    // 10 bytes, with the job's name as the failure message.
                    using (new Dialogs(Enter(Path.Combine(dir, job + ".out"))))
                        Call(form, job);
                    FileInfo file = new DirectoryInfo(dir).GetFiles(job + ".*").Single();
                    Assert.True(file.Length > 10, job);
                }
                // Demo mode is switched on inside the job; Run restores the flag afterwards.
                NMRuntime.AppLicensed = false;
                using (Dialogs d = new Dialogs(Press("OK")))
                {
                    Call(form, "buttonExportRTF_Click");
                    // Exactly one dialog: the refusal, under an empty title.
                    Assert.Equal(new[] { ": " + Msg("NoSaveInDemoMode") }, d.Seen);
                }
            });
        }

        [Fact]
        public void PdfExportWithoutTheMapBackgroundLeavesItOut()
        {
            Run(true, () =>
            {
                string file = Temp("plain.pdf");
                DocumentForm form = new DocumentForm();
                form.NewDocument();
                Change(form.Document, "Plain");
                form.Document.PublicSetBackgroundColor(System.Drawing.Color.Yellow);
                // The PDF dialog is answered by clearing its first check box, which this test
                // takes as the background option, then entering the path.
                using (new Dialogs(f => { f.Controls.OfType<CheckBox>().First().Checked = false; Enter(file)(f); }))
                    Call(form, "buttonItemExportToPDF_Click");
                // Ghostscript (gs, which must be on the path) renders the PDF to a PNG at 72 dpi;
                // the pixel at (1, 1) must be white, not the yellow background.
                Process.Start(new ProcessStartInfo("gs", "-q -sDEVICE=png16m -r72 -o " + file + ".png " + file) { UseShellExecute = false }).WaitForExit();
                using (var page = new System.Drawing.Bitmap(file + ".png"))
                    Assert.Equal(System.Drawing.Color.White.ToArgb(), page.GetPixel(1, 1).ToArgb());
            });
        }

        [Fact]
        public void PrintingToAFileYieldsTheMap()
        {
            Run(true, () =>
            {
                DocumentForm form = new DocumentForm();
                form.NewDocument();
                Change(form.Document, "Printed");
                NMMapBranch root = ((NMMap)form.Document.ObjectInMapsAtIndex(0)).Root();
                // Branch type 2 is set before the root's inherited fill colour is read; the
                // printed page is then searched for that colour.
                root.PublicChangeToBranchType(2);
                System.Drawing.Color fill = root.MainGraphic().InheritedFillColor();
                ButtonItem menu = Field<ButtonItem>(form, "buttonAppMenu");
                // Runs the application menu's expand handler, as opening the menu would, before
                // checking that Print is enabled.
                typeof(DocumentForm).GetMethod("buttonAppMenu_ExpandChange", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { menu, EventArgs.Empty });
                Assert.True(Field<ButtonItem>(form, "buttonPrint").Enabled);
                // Ctrl+P: the printer dialog with "Print to file", then the file's name.
                string file = Temp("map.ps");
                Action<Form> toFile = f =>
                {
                    // Walks down from the window, at each level taking the first child that is a
                    // check box or directly holds one, until the check box itself is reached; it
                    // is ticked before OK is pressed.
                    Control box = f;
                    while (!(box is CheckBox)) box = box.Controls.Cast<Control>().First(c => c is CheckBox || c.Controls.OfType<CheckBox>().Any());
                    ((CheckBox)box).Checked = true;
                    Press("OK")(f);
                };
                using (new Dialogs(toFile, Enter(file)))
                    Assert.True(Key(form, Keys.Control | Keys.P));
                // The page as it comes out of a printer shows the root's shape.
                Process.Start(new ProcessStartInfo("gs", "-q -sDEVICE=png16m -r48 -o " + file + ".png " + file) { UseShellExecute = false }).WaitForExit();
                using (var page = new System.Drawing.Bitmap(file + ".png"))
                    Assert.Contains(Enumerable.Range(0, page.Width * page.Height / 3), i => page.GetPixel(i * 3 % page.Width, i * 3 / page.Width).ToArgb() == fill.ToArgb());
            });
        }

        [Fact]
        public void PrintPreviewShowsAMapNarrowerThanThePageOnOnePageWithEachTextInItsBranch()
        {
            // About 5.8 inches wide: within the printable width of Letter and A4.
            string path = Temp("wide.opml");
            File.WriteAllText(path, "<opml><body><outline text='Root topic'><outline text='Child A'/><outline text='Child B'><outline text='Grand B1'/></outline></outline></body></opml>");
            // No window or licence is involved: the OPML file is read straight into a document.
            NMMapsDoc doc = new global::MineTro.GUI.ImportExports.OpmlReader().LoadFile(path);
            NMMapBranch b1 = (NMMapBranch)((NMMapBranch)((NMMap)doc.ObjectInMapsAtIndex(0)).Root().ObjectInChildrenAtIndex(1)).ObjectInChildrenAtIndex(0);
            b1.PublicChangeToBranchType(2);
            int fill = ((System.Drawing.Color)b1.MainGraphic().InheritedFillColor()).ToArgb();
            using (var dialog = new global::MineTro.GUI.Printing.NMPrintDialog(doc))
            {
                // The pages as the preview dialog gets them.
                var print = (System.Drawing.Printing.PrintDocument)dialog.GetType().GetProperty("Document", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                var preview = new System.Drawing.Printing.PreviewPrintController();
                print.PrintController = preview;
                print.Print();
                Assert.Single(preview.GetPreviewPageInfo());
                // The branch's box, from its fill; the text's ink lies within it.
                var page = (System.Drawing.Bitmap)preview.GetPreviewPageInfo()[0].Image;
                // Only the first quarter of the pixels in row order is scanned, so the branch's
                // box must lie in the top quarter of the page.
                var box = Enumerable.Range(0, page.Width * page.Height / 4).Select(i => new System.Drawing.Point(i % page.Width, i / page.Width)).Where(p => page.GetPixel(p.X, p.Y).ToArgb() == fill).ToList();
                // The box is shrunk by 3 pixels on each side to stay clear of its edges.
                int left = box.Min(p => p.X) + 3, right = box.Max(p => p.X) - 3, top = box.Min(p => p.Y) + 3, bottom = box.Max(p => p.Y) - 3;
                // More than half the inner columns must hold a dark pixel (brightness below 0.5):
                // an inner box 40 pixels wide needs ink in at least 21 of them.
                Assert.True(Enumerable.Range(left, right - left).Count(x => Enumerable.Range(top, bottom - top).Any(y => page.GetPixel(x, y).GetBrightness() < 0.5f)) > (right - left) / 2);
                // Pages 2 to 3 of this one page: nothing is printed.
                print.PrinterSettings.PrintRange = System.Drawing.Printing.PrintRange.SomePages;
                print.PrinterSettings.FromPage = 2;
                print.PrinterSettings.ToPage = 3;
                print.PrintController = preview = new System.Drawing.Printing.PreviewPrintController();
                print.Print();
                Assert.Empty(preview.GetPreviewPageInfo());
            }
        }

        [Fact]
        public void LicencePurchaseAndMailJobsEndInTheirMessages()
        {
            Run(true, () =>
            {
                DocumentForm form = new DocumentForm();
                form.NewDocument();
                // In the trial the licence item shows the trial dialog again.
                using (Dialogs d = new Dialogs(Press("Continue trial")))
                {
                    Call(form, "buttonLicense_Click");
                    // The trial dialog has no msgbox_text field, so its entry ends with its type
                    // name.
                    Assert.EndsWith(": TrialLicenceAlert", Assert.Single(d.Seen));
                }
                // The licence engine refuses and no desktop opens pages or mails: each job says where to go instead.
                Distributor site = Distributor.Current;
                // Each job gets a Dialogs with no answers: exactly one window must show, be closed
                // by the timer and contain the distributor's site text or URL, or the start of a
                // mail address.
                foreach (var job in new[] { Tuple.Create("buttonPurchase_Click", site.WebsiteText), Tuple.Create("buttonVisitMineTro_Click", site.WebsiteUrl),
                    Tuple.Create("buttonItemSendFeedback_Click", "feedback@"), Tuple.Create("buttonItemSendDefectReport_Click", "bugs@") })
                    using (Dialogs d = new Dialogs())
                    {
                        Call(form, job.Item1);
                        Assert.Contains(job.Item2, Assert.Single(d.Seen));
                    }
                Assert.Equal(LicenseMode.MonthTrial, LicenseUtil.LicenseMode);
            });
        }

        /// <summary>A user's start of the program in a child process: Continue trial, then report the window and the file it is handed.</summary>
        public static int Child(string[] args)
        {
            Timer user = null;
            bool shown = false;
            // Application.Idle fires once the message loop runs; the null check keeps it from
            // starting more than one timer.
            Application.Idle += delegate
            {
                if (user != null)
                    return;
                user = new Timer { Interval = 100 };
                // Each 100 ms tick plays the user: presses Continue on every visible trial alert,
                // then looks for the first visible document window.
                user.Tick += delegate
                {
                    foreach (TrialLicenceAlert alert in Application.OpenForms.OfType<TrialLicenceAlert>().Where(a => a.Visible).ToArray())
                        ((Button)alert.Controls.Find("buttonContinue", true)[0]).PerformClick();
                    DocumentForm form = Program.GetForms().FirstOrDefault(f => f.Visible);
                    if (form == null)
                        return;
                    // "ready" is printed once, when a document window first shows; the parent
                    // waits for it before starting the second process.
                    if (!shown)
                        Console.WriteLine("ready");
                    shown = true;
                    // Once the title is no longer the untitled one, the window has taken a file:
                    // its title and the licence flag are printed and the program quits.
                    if (form.Text != "MineTro - Untitled")
                    {
                        Console.WriteLine(form.Text + " " + NMRuntime.AppLicensed);
                        user.Stop();
                        Program.Quit();
                    }
                };
                user.Start();
            };
            Program.Main(args);
            return 0;
        }

        [Fact]
        public void SecondStartHandsItsFileToTheFirst()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory, exe = Path.Combine(dir, "FileJobsChild.exe");
            if (!File.Exists(exe))
            {
                // Builds the child executable only when missing: a one-line C# program whose Main
                // calls Child by reflection through this class's assembly-qualified name, compiled
                // with mcs in the test's base folder.
                File.WriteAllText(exe + ".cs", "class Child { [System.STAThread] static int Main(string[] a) { return (int)System.Type.GetType(\""
                    + typeof(FileJobsTests).AssemblyQualifiedName + "\").GetMethod(\"Child\").Invoke(null, new object[] { a }); } }");
                using (Process mcs = Process.Start(new ProcessStartInfo("mcs", "-nologo -out:FileJobsChild.exe FileJobsChild.exe.cs") { WorkingDirectory = dir, UseShellExecute = false }))
                    Assert.True(mcs.WaitForExit(60000) && mcs.ExitCode == 0);
            }
            // A fresh folder serves as both children's HOME and holds the file the second start is
            // given.
            string home = Path.GetDirectoryName(Temp("x")), path = Path.Combine(home, "Plan.nmind");
            NMHelper.SaveFile(NMHelper.CreateDocument(), path);
            Func<string, Process> start = arg =>
            {
                // The argument string follows the quoted executable path directly, so callers add
                // their own leading space.
                ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\"" + arg) { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = dir };
                info.EnvironmentVariables["HOME"] = home;
                return Process.Start(info);
            };
            using (Process first = start(""))
            {
                try
                {
                    Task<string> ready = first.StandardOutput.ReadLineAsync();
                    Assert.True(ready.Wait(60000));
                    Assert.Equal("ready", ready.Result);
                    using (Process second = start(" \"" + path + "\""))
                    {
                        Assert.True(second.WaitForExit(30000));
                        Assert.Equal(0, second.ExitCode);
                        // The second process must exit with 0 and print nothing: had a document
                        // window of its own become visible, its Child timer would have printed
                        // "ready".
                        Assert.Equal("", second.StandardOutput.ReadToEnd());
                    }
                    // The first opens the file in its untouched window, under the trial's licence.
                    Task<string> opened = first.StandardOutput.ReadLineAsync();
                    Assert.True(opened.Wait(30000));
                    Assert.Equal("MineTro - Plan True", opened.Result);
                    Assert.True(first.WaitForExit(30000));
                }
                finally
                {
                    // Kills the first process if a check failed before it quit on its own.
                    if (!first.HasExited) first.Kill();
                }
            }
        }
    }
}
