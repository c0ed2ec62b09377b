/*
 * Tests that open the program's helper windows, preferences, language menu and exception box from
 * a fresh document window, and drive them mostly through reflection: they call non-public
 * handlers, key processing and drag events directly instead of sending real input. Shared helpers
 * create a shown document (NewForm), add child branches (Add), find a branch's screen point (On)
 * and run code that opens modal windows while a timer closes them (WithModals). A watchdog created
 * for each test instance closes modal windows that stay open, so a stuck dialog cannot block the
 * run. Tests that change preferences, image folders or the language restore them in finally
 * blocks, and tests that save documents start the trial first through Trial.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using GNUstep.Foundation;
using MineTro.Datas;
using MineTro.GUI;
using MineTro.GUI.WindowSettings;
using SyvoRa;
using SyvoRa.Licensing;
using SyvoRa.Preference;
using SyvoRa.Windows;
using Xunit;
using TreeNode = ZendeRel.Tree.TreeNode;
using Timer = System.Windows.Forms.Timer;

namespace Tests.App
{
    using NovaView = global::MineTro.GUI.NovaView;

    /// <summary>The helper windows, the preferences, the language menu and the exception box,
    /// each opened from a document window as the program opens them.</summary>
    public class WindowJobsTests : IDisposable
    {
        /// <summary>
        /// Covers public and non-public instance members, so designer fields and protected handlers
        /// can be reached; static members are not included.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        // A modal window left open for seconds is closed, so that a failing test fails instead of waiting.
        readonly Timer watchdog = new Timer { Interval = 10000 };
        /// <summary>
        /// Snapshot of the visible modal windows at the previous watchdog tick; a window is closed
        /// only if it is in two snapshots in a row, so it has been open between 10 and 20 seconds.
        /// </summary>
        Form[] open = new Form[0];

        public WindowJobsTests()
        {
            watchdog.Tick += delegate
            {
                Form[] now = Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToArray();
                // A window first seen at this tick is left open until the next one.
                foreach (Form f in now.Intersect(open)) f.Close();
                open = now;
            };
            // A Windows Forms timer ticks on the UI thread only while messages are pumped, as
            // inside a modal loop or Application.DoEvents.
            watchdog.Start();
        }

        /// <summary>
        /// Runs after each test, because xUnit makes a new instance, and so a new watchdog, for
        /// every test.
        /// </summary>
        public void Dispose() { watchdog.Dispose(); }

        /// <summary>
        /// Searches the runtime type only, so private fields declared on a base class are not
        /// found; a missing field makes GetValue throw on a null FieldInfo.
        /// </summary>
        static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }

        static object Call(object o, string name, params object[] args)
        {
            // Matches on name and argument count only, so among overloads of equal arity the first
            // one listed is used; First throws if none matches.
            return o.GetType().GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);
        }

        /// <summary>Starts the trial as a user does, so that documents can be saved.</summary>
        static void Trial()
        {
            // The licence query is modal, so its "Continue trial" button is found with the
            // mnemonic ampersands removed from the button texts, then clicked.
            if (LicenseUtil.LicenseMode != LicenseMode.MonthTrial)
                WithModals(() => LicenseUtil.QueryLicence(), f => f.Controls.OfType<Button>().First(x => x.Text.Replace("&", "") == "Continue trial").PerformClick());
        }

        static DocumentForm NewForm()
        {
            DocumentForm form = new DocumentForm();
            // The new document is set up before Show, so the map and view exist when the window
            // appears.
            form.NewDocument();
            form.Show();
            return form;
        }

        static NMMapBranch Add(NMMapBranch parent, string text)
        {
            NMMap m = parent.Map();
            // Clearing the selection first makes the parent the only selected branch, so the
            // default child is created under it alone.
            m.RemoveAllSelectedGraphics();
            parent.EnclosedTextArea().TryToSelect();
            m.PublicCreateDefaultChildren();
            // Creating the default child leaves it as the selection, so index 0 is the new branch;
            // a null text keeps its default text.
            NMMapBranch b = (NMMapBranch)m.SelectedBranches().ObjectAtIndex(0);
            if (text != null)
                b.EnclosedTextArea().SetText(new NSAttributedString().InitWithString(text));
            return b;
        }

        /// <summary>The screen point over the middle of a branch in the map view.</summary>
        static Point On(NovaView v, NMMapBranch b)
        {
            // Frame is in map coordinates; for a frame at (100, 50) sized 60 by 20 the centre is
            // (130, 60), which ToControl turns into view coordinates before PointToScreen.
            RectangleF f = (RectangleF)typeof(NMGraphic).GetProperty("Frame", Any).GetValue(b.MainGraphic());
            PointF c = (PointF)Call(v, "ToControl", new PointF(f.X + f.Width / 2, f.Y + f.Height / 2));
            return v.PointToScreen(Point.Round(c));
        }

        /// <summary>Runs action while a timer closes each modal window that opens (after handle
        /// has seen it), and returns how many there were.</summary>
        static int WithModals(Action action, Action<Form> handle = null)
        {
            // Forms already handled are remembered, so a window that stays open after Close is not
            // handled twice; the count is the return value.
            var seen = new System.Collections.Generic.List<Form>();
            // The action usually blocks in a modal loop, which pumps messages and lets this timer
            // tick every 100 ms.
            Timer t = new Timer { Interval = 100 };
            t.Tick += delegate
            {
                // OpenForms lists windows in opening order, so the last unseen visible modal one
                // is the newest, such as a message box shown over a dialog.
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible && !seen.Contains(x));
                if (f == null)
                    return;
                seen.Add(f);
                if (handle != null) handle(f);
                // handle may already have closed the window, for example by clicking OK, so Close
                // is called only when it is still shown.
                if (!f.IsDisposed && f.Visible) f.Close();
            };
            t.Start();
            try { action(); }
            finally { t.Stop(); t.Dispose(); }
            // Zero when the action opened no modal window.
            return seen.Count;
        }

        [Fact]
        public void OutlineWindowEditsMovesAndNumbersTheBranches()
        {
            using (DocumentForm form = NewForm())
            {
                NMMapBranch root = form.GetCurrentMap().Root();
                // The first child is left without text, so the empty-row case below is checked.
                NMMapBranch a = Add(root, null), b = Add(root, "beta"), c = Add(root, "gamma");
                // Showing it loads the toolbar, whose buttons follow the selection.
                form.OutlineWindow.Visible = true;
                OutlineWindow w = form.OutlineWindow.GetValidForm();
                var view = w.View;
                OutlineNode top = (OutlineNode)view.Nodes[0];
                // The root row is expanded so that its three child rows exist and can be indexed.
                top.Expanded = true;
                OutlineNode na = (OutlineNode)top.ChildNodes[0], nb = (OutlineNode)top.ChildNodes[1], nc = (OutlineNode)top.ChildNodes[2];
                // A branch without text still has a row to click.
                Assert.True(view.GetNodeBounds(na).Height > 5 && view.GetNodeBounds(na).Width > 5);

                view.Selection.SetNodes(na);
                view.FocusedNode = na;
                // Return on the focused row starts editing it through the view's own key handling.
                Call(view, "ProcessDialogKey", Keys.Return);
                Assert.True(view.IsEditing);
                var editor = (global::ZendeRel.Text.TextView)view.EditingCell.EditingControl;
                Assert.True(editor.Height > 10);
                editor.ReplaceSelection("alpha");
                // Stopping the edit writes the typed text back to branch a.
                view.StopEditing();
                Assert.Equal("alpha", (string)a.EnclosedTextArea().Text().String());

                view.Selection.SetNodes(nc);
                // With c selected, Ctrl+Up swaps it with its previous sibling: a, b, c becomes a,
                // c, b; Ctrl+Down then restores a, b, c.
                Call(w, "ProcessDialogKey", Keys.Control | Keys.Up);
                Assert.Equal(new[] { a, c, b }, root.Children().Cast<NMMapBranch>());
                Call(w, "ProcessDialogKey", Keys.Control | Keys.Down);
                Assert.Equal(new[] { a, b, c }, root.Children().Cast<NMMapBranch>());
                // Indenting opens the new parent, so the moved node stays in sight.
                Call(w, "ProcessDialogKey", Keys.Control | Keys.Right);
                // Ctrl+Right makes c a child of its previous sibling b.
                Assert.True(b == c.Parent() && nb.Expanded);

                // Dropping a dragged node on another makes it that one's last child.
                Rectangle r = view.ToControl(view.GetNodeBounds(na));
                // A point 2 pixels inside the top-left corner of a's row, given in screen
                // coordinates as DragEventArgs expects.
                Point at = view.PointToScreen(new Point(r.X + 2, r.Y + 2));
                Call(view, "OnDragDrop", new DragEventArgs(new DataObject(new TreeNode[] { nc }), 0, at.X, at.Y, DragDropEffects.Move, DragDropEffects.Move));
                Assert.Same(a, c.Parent());

                // The global preference is saved here so that the finally block can restore it for
                // other tests.
                bool numbers = NMPreferences.cls_DisplayingOutlineNumbers();
                NMPreferences.cls_SetDisplayingOutlineNumbers(true);
                try
                {
                    view.RefreshNodes();
                    // After the drop, root's children are a and b, so b is second and its row
                    // reads "2 beta".
                    Assert.Equal("2 beta", ((OutlineNode)top.ChildNodes[1]).Value);
                }
                finally { NMPreferences.cls_SetDisplayingOutlineNumbers(numbers); }
            }
        }

        [Fact]
        public void NavigatorClickScrollsTheView()
        {
            using (DocumentForm form = NewForm())
            {
                form.NavigatorWindow.Visible = true;
                NavigatorView nav = form.NavigatorWindow.GetValidForm().Controls.OfType<NavigatorView>().Single();
                nav.Refresh();
                // VisibleArea is not public, so it is read by reflection before and after the
                // click.
                PropertyInfo area = typeof(NovaView).GetProperty("VisibleArea", Any);
                RectangleF before = (RectangleF)area.GetValue(form.CurrentView);
                // A left click near the navigator's top-left corner should move the view's visible
                // area away from where it was.
                Call(nav, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
                Assert.NotEqual(before, (RectangleF)area.GetValue(form.CurrentView));
            }
        }

        [Fact]
        public void ImagesWindowListsFolderPicturesAndADropAttachesOne()
        {
            string dir = Path.Combine(Path.GetTempPath(), "windowjobs-pictures");
            Directory.CreateDirectory(dir);
            // A small picture in its own temporary folder, so that the gallery has a known entry
            // named "red".
            using (Bitmap bmp = new Bitmap(40, 30)) bmp.Save(Path.Combine(dir, "red.png"));
            // The global list of image folders is saved, so that the finally block can restore it
            // after the test points it at the temporary folder.
            string[] old = Common.ImageDirectories.ToArray();
            try
            {
                Common.ImageDirectories = new[] { dir };
                using (DocumentForm form = NewForm())
                {
                    form.ImagesWindow.Visible = true;
                    ImageDetail lib = All(form.ImagesWindow.GetValidForm()).OfType<ImageDetail>().Single();
                    ImageGalleryTree tree = (ImageGalleryTree)typeof(ImageGallery).GetField("tree", Any).GetValue(lib);
                    TreeNode leaf = null;
                    // The gallery tree may not be filled when the window shows, so the test pumps
                    // messages and polls up to 50 times, 20 ms apart.
                    for (int i = 0; i < 50 && leaf == null; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                        // Only second-level nodes are searched, the pictures under each top node,
                        // whose value is the file name without its extension.
                        leaf = tree.Nodes == null ? null : tree.Nodes.SelectMany(n => n.ChildNodes).FirstOrDefault(n => "red".Equals(n.Value));
                    }
                    Assert.NotNull(leaf);

                    tree.Selection.SetNodes(leaf);
                    NovaView v = form.CurrentView;
                    NMMapBranch root = form.GetCurrentMap().Root();
                    Point at = On(v, root);
                    // The data comes from the gallery's own drag value; the effect starts as None,
                    // so OnDragOver must set it to Copy.
                    var drag = new DragEventArgs((IDataObject)tree.DragValue(), 0, at.X, at.Y, DragDropEffects.Copy, DragDropEffects.None);
                    Call(v, "OnDragOver", drag);
                    Assert.Equal(DragDropEffects.Copy, drag.Effect);
                    Call(v, "OnDragDrop", drag);
                    // LinkedGraphics().Count() returns an unsigned value, hence 1u.
                    Assert.Equal(1u, root.LinkedGraphics().Count());
                }
            }
            finally { Common.ImageDirectories = old; }
        }

        static System.Collections.Generic.IEnumerable<Control> All(Control c)
        {
            // Depth-first list of every nested control, each parent before its children; c itself
            // is not included.
            return c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(All(k)));
        }

        [Fact]
        public void NotesAndScreenplayAreKeptWithTheBranchAndSaved()
        {
            string file = Path.Combine(Path.GetTempPath(), "windowjobs-notes.nmind");
            // Saving needs a licence mode that allows it, which the trial provides.
            Trial();
            using (DocumentForm form = NewForm())
            {
                NMMapBranch root = form.GetCurrentMap().Root();
                // With the root selected, the text window edits the root's notes.
                root.MainGraphic().TryToSelect();
                form.TextWindow.Visible = true;
                NMTextWindow w = form.TextWindow.GetValidForm();
                // The notes ribbon is enabled because a branch is selected.
                Assert.True(Field<Control>(w, "textRibbonPanel1").Enabled);
                w.TextView.ReplaceSelection("My note");
                Assert.Equal("My note", (string)w.GetAttachedText().Text().String());

                // A branch without a screenplay opens an empty one; a character cue is set in
                // capitals, and going back to the notes leaves them as they were.
                Call(w, "buttonItemType_Click", null, EventArgs.Empty);
                Assert.Equal(TextType.ScreenWriter, w.TextType);
                // The screenplay ribbon buttons are found by their text among all nested controls.
                var sw = All(Field<Control>(w, "swRibbonPanel1")).OfType<Button>().ToList();
                w.TextView.ReplaceSelection("bob");
                sw.Single(x => x.Text == "Character").PerformClick();
                // A scene heading typed in small letters is recognised as one.
                w.TextView.ReplaceSelection("\next. garden");
                sw.Single(x => x.Text == "Scene").PerformClick();
                // Each line is indented for its kind: a cue, the dialogue under it, a transition.
                w.TextView.ReplaceSelection("\nSAM\nHi.\nfade out");
                sw.Single(x => x.Text == "Transition").PerformClick();
                var lines = w.TextView.Document.LineStyle;
                Assert.Equal(new float[] { 180, 90, 300 }, new[] { 2, 3, 4 }.Select(i => new global::ZendeRel.Text.LineStyle(lines.GetAttributes(i).Attributes).LineIndent));
                Call(w, "buttonItemType_Click", null, EventArgs.Empty);
                Assert.Equal("My note", w.TextView.Text);
                // The screenplay is stored with the branch in capitals, and the transition gains a
                // colon: "fade out" becomes "FADE OUT:".
                Assert.Contains("BOB\nEXT. GARDEN\nSAM\nHi.\nFADE OUT:<", (string)root.ScreenWriterText());

                // Setting a file name lets Save write to the temporary path directly.
                form.Document.SetMDFilename(new NSString(file));
                Assert.True(form.Save());
            }
            // A second window opens the saved file from disk, so the check below sees only what
            // was saved.
            using (DocumentForm form = new DocumentForm())
            {
                form.OpenDocument(file);
                form.Show();
                form.GetCurrentMap().Root().MainGraphic().TryToSelect();
                form.TextWindow.Visible = true;
                Assert.Equal("My note", form.TextWindow.GetValidForm().TextView.Text);
            }
            File.Delete(file);
        }

        [Fact]
        public void NotesRibbonShowsTheStyleOfTheBranchShownAndEachFontOnce()
        {
            using (DocumentForm form = NewForm())
            {
                NMMapBranch root = form.GetCurrentMap().Root(), child = Add(root, "Child");
                form.TextWindow.Visible = true;
                NMTextWindow w = form.TextWindow.GetValidForm();
                w.TextView.ReplaceSelection("Centred");
                w.TextView.TextAlignment = global::ZendeRel.Text.TextAlignment.Center;
                // The U and S faces line the selection though the designer sets no lines chosen.
                object ribbon = Field<object>(w, "textRibbonPanel1");
                // Selects "Cen", the first three characters, so the face buttons change that
                // range.
                w.TextView.Select(0, 3);
                foreach (string face in new[] { "bUnderline", "bStrikeout" })
                    typeof(BaseItem).GetMethod("RaiseClick", Any).Invoke(Field<ButtonItem>(ribbon, face), null);
                Assert.Equal(1, w.TextView.Underline);
                Assert.Equal(1, w.TextView.Strikeout);
                // Both branches' notes open with the caret at 0: the ribbon still follows.
                foreach (NMMapBranch b in new[] { root, child })
                {
                    b.Map().RemoveAllSelectedGraphics();
                    b.MainGraphic().TryToSelect();
                }
                Assert.True(Field<ButtonItem>(ribbon, "bCenter").Checked);
                var fonts = Field<ComboBoxItem>(ribbon, "comboFont").ComboBoxEx.Items.Cast<string>().ToList();
                // Each font name appears once in the font list.
                Assert.Equal(fonts.Distinct().Count(), fonts.Count);
            }
        }

        [Fact]
        public void ToolPaletteShowsItsButtonsAndSetsTheMode()
        {
            using (DocumentForm form = NewForm())
            {
                form.ToolWindow.Visible = true;
                var palette = form.ToolWindow.GetValidForm();
                // The palette must be tall enough for its buttons to be shown.
                Assert.True(palette.ClientSize.Height >= 32);
                // The Add Branch handler switches the document's view to adding child branches.
                Call(palette, "buttonAddBranch_Click", null, EventArgs.Empty);
                Assert.Equal(NovaView.ViewMode.AddChildView, form.ViewMode);
            }
        }

        [Fact]
        public void PreferencePageKeepsItsValueAndTheDialogClosesModally()
        {
            bool numbers = NMPreferences.cls_DisplayingOutlineNumbers();
            using (DocumentForm form = NewForm())
            {
                PreferenceDialog d = PreferenceDialog.Shared;
                // The colour page is added to the content panel only once.
                Assert.Single(Field<Panel>(d, "pContent").Controls.OfType<ColorPreference>());
                d.CurrentPanel = PrefPanel.Display;
                CheckBox check = All(d).OfType<CheckBox>().Single(x => x.Name == "checkDisplayOutlineNumber");
                try
                {
                    // Changing the box writes the preference at once, without OK.
                    check.Checked = !numbers;
                    Assert.Equal(!numbers, NMPreferences.cls_DisplayingOutlineNumbers());
                    // The new map takes the default.
                    Assert.Equal(!numbers, (bool)form.GetCurrentMap().DisplayingOutlineNumbers());

                    // The preference is reset while the dialog is hidden, so opening it must show
                    // the stored value again.
                    NMPreferences.cls_SetDisplayingOutlineNumbers(numbers);
                    Button ok = Field<Button>(d, "butOK");
                    bool shown = false;
                    // Layout is brought up to date before the dialog opens, so the dirty flag
                    // checked afterwards comes from the OK click.
                    Call(form.CurrentView, "EnsureLayout");
                    // The handler records whether the box shows the stored value when the dialog
                    // appears, then closes it with OK.
                    WithModals(() => Call(form, "buttonPreferences_Click", form, EventArgs.Empty), f => { shown = check.Checked == numbers; ok.PerformClick(); });
                    Assert.True(shown);
                    // The maps are laid out again with the preferences they take.
                    Assert.True(Field<bool>(form.CurrentView, "dirty"));
                    // The document window is enabled again once the modal dialog has closed.
                    Assert.True(form.Enabled);
                    // The dialog is shared, so closing it hides it without disposing it.
                    Assert.False(d.IsDisposed);
                }
                finally { NMPreferences.cls_SetDisplayingOutlineNumbers(numbers); }
            }
        }

        [Fact]
        public void ChosenLanguageIsKeptAndTheRestartMessageShowsOnce()
        {
            string old = Common.SelectedLanguage;
            using (DocumentForm one = NewForm())
            using (DocumentForm two = NewForm())
            {
                DocumentForm.ActiveDocumentForm = one;
                // A language different from the current one is chosen, so the click is a real
                // change.
                string name = old == "de" ? "fr" : "de";
                // Two document windows are open, yet only one restart message box is expected.
                int boxes = WithModals(() => Call(one, "languageItem_Click", new ButtonItem { Tag = new CultureInfo(name) }, EventArgs.Empty));
                try
                {
                    Assert.Equal(1, boxes);
                    Common stored;
                    // The choice is read back from the saved settings file, not from memory.
                    Assert.True(global::ZendeRel.Utils.SettingsWriter.TryLoad("WindowSettings.xml", out stored));
                    Assert.Equal(name, stored.Language);
                }
                finally { WithModals(() => Common.SelectedLanguage = old); }
            }
        }

        [Fact]
        public void ExceptionBoxSavesTheOpenDocuments()
        {
            string file = Path.Combine(Path.GetTempPath(), "windowjobs-crash.nmind");
            // Removing any earlier file makes the existence check show this test's save.
            File.Delete(file);
            Trial();
            using (DocumentForm form = NewForm())
            using (NMExceptionBox box = new NMExceptionBox())
            {
                // Registering the window lets the exception box find it to save.
                Program.Register(form);
                box.Exception = new InvalidOperationException("test");
                box.Show();
                // The save dialog gets the file name and its Save button; then the success box.
                WithModals(() => Field<Button>(box, "buttonSaveDocuments").PerformClick(), f =>
                {
                    // Only the save dialog has an editable combo box for the name; the success box
                    // has none, so the handler returns and WithModals closes it.
                    Control name = f.Controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    if (name == null) return;
                    name.Text = file;
                    ((Button)f.AcceptButton).PerformClick();
                });
                Assert.True(File.Exists(file));
                form.Document.SetMDFilename(null);
            }
            File.Delete(file);
        }
    }
}
