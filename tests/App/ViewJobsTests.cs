/*
 * Drives a real document window to check how the map view and the window's commands act on a map,
 * asserting the resulting selection, texts, counts and clipboard. Small helpers open a window with
 * a new document and find a branch's on-screen centre. They feed mouse and key events straight
 * into the view's protected handlers, so input follows the handlers' own paths without a message
 * loop. Private handlers and fields of the form are reached by reflection. Each test opens its own
 * window in a using block, so it is disposed when the test ends.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MineTro.Datas;
using MineTro.GUI;
using SyvoRa;
using SyvoRa.Panels;
using Xunit;

namespace Tests.App
{
    using NovaView = global::MineTro.GUI.NovaView;
    using FindTargetFlag = global::MineTro.GUI.Text.FindTargetFlag;

    /// <summary>The jobs of the map view and what acts on it, run as the window joins them.</summary>
    public class ViewJobsTests
    {
        /// <summary>
        /// Instance members of any visibility, so private handlers and fields of the form, and
        /// protected members inherited from Control, can be found.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        static object Call(object o, string name, params object[] args)
        {
            // Takes the first method with this name and parameter count; overloads with the same
            // count are not told apart, so whichever one reflection lists first is invoked.
            return o.GetType().GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);
        }

        static void Control(Control c, string name, params object[] args)
        {
            // The method is looked up on Control itself, with parameter types taken from the
            // arguments' runtime types, so every argument must be non-null; invoking a virtual
            // handler this way still runs the view's override.
            typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(c, args);
        }

        /// <summary>
        /// A missing field makes GetField return null, and the test then fails on GetValue.
        /// </summary>
        static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }

        /// <summary>
        /// Reads Frame whatever its visibility; frames are in the same coordinates that ToClient
        /// returns, as the first test compares them directly.
        /// </summary>
        static RectangleF Frame(NMGraphic g) { return (RectangleF)typeof(NMGraphic).GetProperty("Frame", Any).GetValue(g); }

        static Point At(NovaView v, NMMapBranch b)
        {
            // Refreshes before reading the frame, so the frame matches any change made just before
            // the call.
            v.Refresh();
            RectangleF f = Frame(b.MainGraphic());
            PointF o = v.ToClient(Point.Empty);
            // ToClient is treated as a plain offset: a frame at (100,40) sized 60x20 with
            // ToClient(0,0) = (30,10) has centre (130,50) and gives the client point (100,40).
            return Point.Round(new PointF(f.X + f.Width / 2 - o.X, f.Y + f.Height / 2 - o.Y));
        }

        static void Click(NovaView v, Point p, MouseButtons button = MouseButtons.Left)
        {
            // A down then an up at one point with a click count of 1 is what the view receives as
            // a single click.
            Control(v, "OnMouseDown", new MouseEventArgs(button, 1, p.X, p.Y, 0));
            Control(v, "OnMouseUp", new MouseEventArgs(button, 1, p.X, p.Y, 0));
        }

        static string Text(NMMapBranch b) { return b.EnclosedTextArea().Text().String(); }

        static void Key(NovaView v, Keys k) { Control(v, "OnKeyDown", new KeyEventArgs(k)); }

        /// <summary>
        /// Clears the selection and selects only the parent's text, then takes the parent's last
        /// child as the branch just created.
        /// </summary>
        static NMMapBranch Add(NMMap m, NMMapBranch parent, string text)
        {
            m.RemoveAllSelectedGraphics();
            parent.EnclosedTextArea().TryToSelect();
            m.PublicCreateChildrenOfTypeCustomBranchName(2, text);
            return (NMMapBranch)parent.ObjectInChildrenAtIndex(parent.CountOfChildren() - 1);
        }

        static DocumentForm Open()
        {
            DocumentForm form = new DocumentForm();
            form.NewDocument();
            form.Show();
            // Lets pending window messages run after Show so the view has its size and layout
            // before a test reads it.
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void NewWindowShowsItsRoot()
        {
            using (DocumentForm form = Open())
            {
                NovaView v = form.CurrentView;
                RectangleF root = Frame(form.GetCurrentMap().Root().MainGraphic());
                PointF middle = v.ToClient(new Point(v.ClientSize.Width / 2, v.ClientSize.Height / 2));
                // The centre of the client area, mapped into frame coordinates, must fall inside
                // the root's frame; the message shows both values on failure.
                Assert.True(root.Contains(middle), root + " " + middle);
            }
        }

        [Fact]
        public void EditKeysAndClicksActOnTheMap()
        {
            using (DocumentForm form = Open())
            {
                NovaView v = form.CurrentView;
                NMMap m = form.GetCurrentMap();
                NMMapBranch a = Add(m, m.Root(), "alpha"), b = Add(m, m.Root(), "beta");
                // Select all takes the root too, and copying it copies the whole map.
                Key(v, Keys.Control | Keys.A);
                // Three is the root plus the two added branches.
                Assert.Equal(3, (int)m.SelectedBranches().Count());
                Key(v, Keys.Control | Keys.C);
                // A click on one of several selected branches selects it alone.
                Click(v, At(v, a));
                Assert.Equal(new[] { a }, m.SelectedBranches().Cast<NMMapBranch>());
                // Pasting onto a puts the copied root in as a's only child, with alpha and beta
                // beneath it.
                Key(v, Keys.Control | Keys.V);
                Assert.Equal(new[] { "alpha", "beta" }, a.Children().Cast<NMMapBranch>().Single().Children().Cast<NMMapBranch>().Select(Text));
                Key(v, Keys.Control | Keys.Z);
                // Undo removes the pasted tree from a, and redo brings it back.
                Assert.Equal(0, (int)a.CountOfChildren());
                Key(v, Keys.Control | Keys.Y);
                Assert.Equal(1, (int)a.CountOfChildren());
                // The Edit menu: siblings, plain text as an outline, then cut.
                Click(v, At(v, a));
                // The handler is called with the form as sender, as a menu button would.
                Call(form, "buttonSelectSiblings_Click", form, EventArgs.Empty);
                Assert.Equal(new[] { a, b }, m.SelectedBranches().Cast<NMMapBranch>());
                // Both add to the selection: the root, without siblings, and its shape stay.
                m.RemoveAllSelectedGraphics();
                m.Root().MainGraphic().TryToSelect();
                Call(form, "buttonSelectSiblings_Click", form, EventArgs.Empty);
                Call(form, "buttonSelectDescendants_Click", form, EventArgs.Empty);
                Assert.Contains(m.Root().MainGraphic(), m.SelectedGraphics().Cast<NMGraphic>());
                Assert.Contains(b, m.SelectedBranches().Cast<NMMapBranch>());
                Click(v, At(v, b));
                // The tab-indented second line becomes a child of the first, so "one" lands under
                // b and "two" under "one".
                Clipboard.SetText("one\n\ttwo");
                Call(form, "buttonPasteAsPlainText_Click", form, EventArgs.Empty);
                NMMapBranch one = (NMMapBranch)b.ObjectInChildrenAtIndex(0);
                Assert.Equal("two", Text((NMMapBranch)one.ObjectInChildrenAtIndex(0)));
                Click(v, At(v, b));
                Key(v, Keys.Control | Keys.X);
                // Cutting b leaves the root with a alone.
                Assert.Equal(1, (int)m.Root().CountOfChildren());
                // Ctrl+Tab is left to the window, which moves between the maps.
                Assert.False((bool)Call(v, "IsInputKey", Keys.Control | Keys.Tab));
            }
        }

        [Fact]
        public void FindMatchesCaseAsTickedAndMovesOnAndReplaces()
        {
            using (DocumentForm form = Open())
            {
                NMMap m = form.GetCurrentMap();
                NMMapBranch a = Add(m, m.Root(), "Child one"), b = Add(m, m.Root(), "Child two");
                // Both targets point at their branch's enclosed text, starting at index 0.
                var ta = new AppFindTarget2(form, a, AppFindTarget2.CurrentType.EnclosedText, 0);
                var tb = new AppFindTarget2(form, b, AppFindTarget2.CurrentType.EnclosedText, 0);
                Assert.False(ta.Has("child", NMFindOption.MatchCase));
                Assert.True(ta.Has("Child", NMFindOption.MatchCase));
                // Without MatchCase the lowercase search finds "Child"; with it, only the exact
                // case matches.
                Assert.True(ta.Has("child", NMFindOption.None));
                // Showing a match edits its branch; the next target ends that edit and shows its own.
                Assert.True(tb.ShowFind("Child two", NMFindOption.None));
                Assert.True(ta.ShowFind("child", NMFindOption.None));
                Assert.True(tb.ShowFind("child", NMFindOption.None));
                Assert.Same(b.EnclosedTextArea(), form.CurrentView.EditingText);
                // Replace acts on the text being edited; the change is read back only after
                // StopEditing ends the edit.
                tb.Replace("child", "Kid", NMFindOption.None);
                form.CurrentView.StopEditing();
                Assert.Equal("Kid two", Text(b));
                // With MatchCase, "CHILD" matches nothing in "Child one", so the text stays as it
                // was.
                ta.ReplaceAll("CHILD", "Kid", NMFindOption.MatchCase);
                Assert.Equal("Child one", Text(a));
                // Backward, the search enters the branch before at its screenplay, and wraps from
                // the root to the map's last branch.
                Assert.Equal(new AppFindTarget2(form, a, AppFindTarget2.CurrentType.Screenwriter, 0), tb.Next(FindTargetFlag.FindAllBranches, false));
                IUIContext df = form;
                NMMapBranch br = m.Root();
                // NextBranch moves both ref arguments on; stepping backward from the root lands on
                // b, the map's last branch.
                AppFindTarget2.NextBranch(FindTargetFlag.FindAllBranches, false, ref df, ref br);
                Assert.Same(b, br);
            }
        }

        [Fact]
        public void FindInAllOpenDocumentsGoesThroughEachMapOfTheDocument()
        {
            using (DocumentForm form = Open())
            {
                NMMapBranch first = form.GetCurrentMap().Root(), br = first;
                // Adds a second map to the same document, which FindAllMaps must reach.
                NMHelper.CreateMap(form.Document);
                IUIContext df = form;
                // Forward from the first map's root moves to the root of the map at index 1, and
                // backward from there returns to the first root.
                AppFindTarget2.NextBranch(FindTargetFlag.FindAllMaps, true, ref df, ref br);
                Assert.Same(((NMMap)form.Document.ObjectInMapsAtIndex(1)).Root(), br);
                AppFindTarget2.NextBranch(FindTargetFlag.FindAllMaps, false, ref df, ref br);
                Assert.Same(first, br);
            }
        }

        [Fact]
        public void ContextMenusActOnWhatWasClicked()
        {
            using (DocumentForm form = Open())
            {
                NovaView v = form.CurrentView;
                NMMap m = form.GetCurrentMap();
                NMMapBranch a = Add(m, m.Root(), "alpha"), b = Add(m, m.Root(), "beta");
                // The link between a and b is what puts a line's bounds over a.
                m.PublicCreateLinkLineFromBranchToBranch(a, b);
                m.RemoveAllSelectedGraphics();
                // The link line's bounds cover the branch; the right click still means the branch.
                Click(v, At(v, a), MouseButtons.Right);
                Assert.Equal(new[] { a }, m.SelectedBranches().Cast<NMMapBranch>());
                // Reads the window's private context menu to check its button state.
                var menu = Field<CanvasContextMenu>(form, "_canvasContextMenu");
                // Full screen stays on its shortcut; the menu's button is disabled.
                Assert.False(Field<Control>(menu, "buttonXBaseToggleFullscreenmode").Enabled);
            }
        }

        [Fact]
        public void StatusBarZoomsAndCopiesTheMap()
        {
            using (DocumentForm form = Open())
            {
                NMMap m = form.GetCurrentMap();
                Add(m, m.Root(), "alpha");
                var drop = Field<ScaleButtonItem>(form, "buttonDropZoom");
                // Setting the status bar's scale to 50 must set the map's zoom to the same 50.
                drop.SelectedScale = 50;
                Assert.Equal(50, m.ZoomAmount());
                Call(form, "buttonCopyMindMapAsRTF_Click", form, EventArgs.Empty);
                // The RTF placed on the clipboard holds the branch text.
                Assert.Contains("alpha", (string)Clipboard.GetData(DataFormats.Rtf));
            }
        }

        [Fact]
        public void MapTabsComeGoAndCopyToAnotherWindow()
        {
            // A second window gives the copy at the end a target.
            using (DocumentForm form = Open())
            using (DocumentForm other = Open())
            {
                NMMapsDoc doc = form.Document;
                // Typing over the root renames its tab.
                NovaView v = form.CurrentView;
                v.Select(v.Document.Root().EnclosedTextArea());
                v.StartEditing();
                v.Refresh();
                // Typing goes through the editing text view, replacing the root's selected text
                // with "Plan".
                v.EditingTextView.ReplaceSelection("Plan");
                v.StopEditing();
                v.Refresh();
                // GetDockItem returns the tab for a map; its text follows the root's new text.
                Assert.Contains("Plan", ((DockContainerItem)Call(form, "GetDockItem", v.Document)).Text);
                NMHelper.CreateMap(doc);
                // Creating a map adds a view and makes the new map current.
                Assert.Equal(2, form.Views.Count());
                Assert.Same(doc.ObjectInMapsAtIndex(1), form.GetCurrentMap());
                // ProcessDialogKey reports Ctrl+Tab as handled and moves to the other map; the
                // second press returns to the last map.
                Assert.True((bool)Call(form, "ProcessDialogKey", Keys.Control | Keys.Tab));
                Assert.Same(doc.ObjectInMapsAtIndex(0), form.GetCurrentMap());
                Assert.True((bool)Call(form, "ProcessDialogKey", Keys.Control | Keys.Tab));
                // The tab of the current, last map closes.
                doc.PublicDeleteMapAtIndex(1);
                Assert.Single(form.Views);
                Assert.Same(doc.ObjectInMapsAtIndex(0), form.GetCurrentMap());
                // A ButtonItem tagged with the other window stands in for its menu entry; the
                // click copies the current map there, giving that window two maps and two views.
                Call(form, "item_Click", new ButtonItem { Tag = other }, EventArgs.Empty);
                Assert.Equal(2, (int)other.Document.CountOfMaps());
                Assert.Equal(2, other.Views.Count());
            }
        }
    }
}
