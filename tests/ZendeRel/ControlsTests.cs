/*
 * Drives the ZendeRel controls directly: popups and the shared popup manager, a popup button's
 * container, tooltips, window snapping, an option grid, the colour well and picker, numeric and
 * shortcut inputs, a tree, animations and the splash form. Handlers are invoked by reflection
 * through Call with arguments built by Mouse. Pixel positions in the tests are worked out from
 * each control's layout, and drawing is checked through DrawToBitmap pixels. PopupManager.Shared
 * is one object for the whole process, so the popup test sets AppActive back after changing it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ZendeRel;
using ZendeRel.Controls;
using ZendeRel.DotNetBar;
using ZendeRel.Grid;
using ZendeRel.Tree;
using Xunit;
using TreeNode = ZendeRel.Tree.TreeNode;
using TreeNodeCollection = ZendeRel.Tree.TreeNodeCollection;
using TreeView = ZendeRel.Tree.TreeView;

namespace Tests.ZendeRel
{
    /// <summary>The controls, made under Xvfb; protected handlers are called as the window system would.</summary>
    [Collection("ZendeRel UI")]
    public class ControlsTests
    {
        static object Call(object target, string name, params object[] args)
        {
            // Same lookup as in the text tests, but the method's return value is passed back so
            // handlers such as ProcessDialogKey can be called.
            return target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(target, args);
        }

        static MouseEventArgs Mouse(int x, int y, int clicks = 1)
        {
            return new MouseEventArgs(MouseButtons.Left, clicks, x, y, 0);
        }

        static Form Shown(Point at)
        {
            // A manual start position makes the form appear exactly at the given point, which the
            // tests use when working out screen coordinates.
            var f = new Form { StartPosition = FormStartPosition.Manual, Location = at, Size = new Size(400, 300) };
            f.Show();
            Application.DoEvents();
            return f;
        }

        [Fact]
        public void PopupClosesOnEscPopdownAndDeactivation()
        {
            using (Form owner = Shown(new Point(50, 50)))
            {
                var inner = new Button();
                var panel = new Panel { Size = new Size(80, 60) };
                panel.Controls.Add(inner);
                var pop = new PopupControl(panel) { PopupSide = PopupSide.Right };
                pop.Popup(owner, new Rectangle(10, 10, 20, 20));
                Assert.True(pop.Visible);
                // With PopupSide.Right, the popup opens at the anchor's right edge and top, which
                // is owner point (10 + 20, 10) converted to screen coordinates.
                Assert.Equal(owner.PointToScreen(new Point(30, 10)), pop.Location);
                var sub = new PopupControl(new Panel { Size = new Size(30, 30) });
                // The second popup is anchored on a control inside the first, so the two form a
                // chain. Popping down from inner closes both, parent included.
                sub.Popup(inner, new Point(300, 300));
                Assert.True(pop.Visible && sub.Visible);
                PopupManager.Shared.Popdown(inner);
                Assert.False(pop.Visible || sub.Visible);

                pop.Popup(owner, Point.Empty);
                // 0x100 is the Windows key-down message. Escape passed through the control's
                // message preprocessing closes the popup it lives in.
                var m = Message.Create(inner.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero);
                inner.PreProcessMessage(ref m);
                Assert.False(pop.Visible);

                var other = new Button();
                owner.Controls.Add(other);
                pop.Popup(owner, Point.Empty);
                m = Message.Create(other.Handle, 0x201, IntPtr.Zero, IntPtr.Zero);   // a press beside the popup
                PopupManager.Shared.PreFilterMessage(ref m);
                Assert.False(pop.Visible);

                pop.Popup(owner, Point.Empty);
                int changed = 0;
                PopupManager.Shared.AppActiveChanged += (s, e) => changed++;
                // Deactivating the application closes open popups and raises AppActiveChanged
                // once. The next step reactivates it so later tests find the shared manager
                // active.
                PopupManager.Shared.AppActive = false;
                Assert.False(pop.Visible);
                Assert.Equal(1, changed);
                PopupManager.Shared.AppActive = true;

                Rectangle area = new Rectangle(0, 0, 800, 600);
                // Below the anchor, a 100-high popup would run from 590 to 690, past the 600
                // bottom, so it is placed above at 570 - 100 = 470, left-aligned at 100. In the
                // second case, Topleft gives the anchor corner minus the size: (790 - 40, 590 -
                // 90).
                Assert.Equal(new Point(100, 470), PopupControl.GetPopupLocation(new Rectangle(100, 570, 40, 20), PopupSide.BottomRight, new Size(50, 100), area));
                Assert.Equal(new Point(750, 500), PopupControl.GetPopupLocation(new Rectangle(790, 590, 0, 0), PopupSide.Topleft, new Size(40, 90), area));
            }
        }

        [Fact]
        public void PopupButtonLoadsAndUnloadsItsContainer()
        {
            var item = new NMPopupButtonItem { PopupType = DevComponents.DotNetBar.ePopupType.Container };
            var panel = new Panel { Size = new Size(90, 40) };
            int unloads = 0;
            item.NMPopupContainerLoad += (s, e) => item.PopupContainerControl.Controls.Add(panel);
            item.NMPopupContainerUnload += (s, e) => unloads++;
            // Expanding raises NMPopupContainerLoad, which puts the panel into the container, so
            // the panel now has a visible host form.
            item.Expanded = true;
            Form host = panel.FindForm();
            Assert.True(host != null && host.Visible);
            PopupManager.Shared.Popdown(panel);   // what a panel's Esc or WorkDone does
            // One popdown hides the host, collapses the item, raises the unload event once,
            // disposes the panel and empties the container.
            Assert.False(host.Visible);
            Assert.False(item.Expanded);
            Assert.Equal(1, unloads);
            Assert.True(panel.IsDisposed);
            Assert.Empty(item.PopupContainerControl.Controls.Cast<Control>());
        }

        [Fact]
        public void ToolTipsShareOneYellowSuperTooltip()
        {
            Assert.Same(ToolTipManager.Shared, ToolTipManager.Shared);
            Assert.Equal(DevComponents.DotNetBar.eTooltipColor.Yellow, ToolTipManager.Shared.ToolTip.DefaultTooltipSettings.Color);
            // Assigning a tooltip with a body and a heading through the shared manager must not
            // throw.
            ToolTipManager.Shared.SetDefaultToolTip(new Button(), "body", "head");
        }

        [Fact]
        public void SnappedToolWindowFollowsItsMaster()
        {
            using (Form master = Shown(new Point(100, 100)))
            using (var slave = new OrientableToolForm { Size = new Size(120, 90) })
            {
                slave.Show();
                var snapper = new FormSnapper(master, slave);
                // Each proposed position during a move goes through OnSlaveMoving, which may
                // change the point before the form moves there.
                slave.Moving += (s, e) => { Point p = e.Point; snapper.OnSlaveMoving(ref p); e.Point = p; };
                snapper.AutoSnapping = true;
                Rectangle outside = snapper.GetOutsideRect();
                slave.Location = new Point(outside.Right + 4, outside.Top + 20);
                Assert.Equal(SnapEdge.RightOutside, snapper.SnapEdge);
                // Placed 4 pixels right of the outside rectangle, the slave snaps to its right
                // edge. Its top stays 20 below the old outside top.
                Assert.Equal(outside.Right, slave.Left);
                master.Location = new Point(130, 90);
                Application.DoEvents();
                Assert.Equal(snapper.GetOutsideRect().Right, slave.Left);
                // The master moved by (+30, -10), and the snapped slave moves with it: its left
                // follows the new outside edge and its top drops from old top + 20 to old top +
                // 10.
                Assert.Equal(outside.Top + 10, slave.Top);
                slave.Location = new Point(600, 500);
                // A move far from the master releases the snap.
                Assert.Equal(SnapEdge.None, snapper.SnapEdge);
                snapper.Dispose();
            }
        }

        class TestGrid : OptionGrid { }

        [Fact]
        public void PreferenceGridSelectsTheClickedRow()
        {
            using (var grid = new TestGrid { Size = new Size(150, 300) })
            {
                var model = new OptionGridModel(3);
                model[0, 0].Text = "Colors";
                model[2, 0].Image = new Bitmap(48, 48);
                grid.GridModel = model;
                grid.ShowColumnHeader = grid.ShowRowHeader = false;
                grid.Selection.Mode = GridSelectionMode.Row;
                grid.ResizeColumnMode = ResizeMode.Both;
                int row = -1;
                grid.Selection.SelectionChanged += (s, e) => row = e.MinRow;
                grid.Selection.SelectTo(new CellLocation(0, 0));
                Assert.Equal(0, row);
                // The click lands in row 2 by the test's own arithmetic of 64-pixel rows: y = 64 *
                // 2 + 10.
                Call(grid, "OnMouseDown", Mouse(20, 64 * 2 + 10));
                Assert.Equal(2, row);
                Assert.True(grid.Selection.IsSelected(2, 0) && !grid.Selection.IsSelected(0, 0));
                // With resizing on both sides, the single column fills the whole 150-pixel width.
                Assert.Equal(150, (int)grid.ColumnWidth.Sizes[0]);
                Call(grid, "ProcessDialogKey", Keys.Up);
                Assert.Equal(1, row);
                using (var bmp = new Bitmap(150, 300))
                {
                    grid.DrawToBitmap(bmp, new Rectangle(0, 0, 150, 300));
                    // Row 1 is now selected, so its pixel at y 96 must differ from row 2's pixel
                    // at y 160.
                    Assert.NotEqual(bmp.GetPixel(75, 96).ToArgb(), bmp.GetPixel(75, 160).ToArgb());
                }
            }
        }

        class Provider : ICustomColorsProvider
        {
            public Color[] CustomColors { get; set; }
            /// <summary>
            /// The event is never raised; the picker only reads and writes CustomColors here.
            /// </summary>
            public event EventHandler<EventArgs> CustomColorsChanged;
        }

        [Fact]
        public void ColorWellTakesTheColorPickedInItsPopup()
        {
            using (Form owner = Shown(new Point(10, 10)))
            {
                var well = new ColorWell { Location = new Point(10, 10) };
                owner.Controls.Add(well);
                int changes = 0;
                well.WellColorChanged += (s, e) => changes++;
                well.ShowPicker();
                // The picker lives in its own popup form, so it is found among the open visible
                // PopupControl forms.
                ColorPicker picker = Application.OpenForms.OfType<PopupControl>().Where(f => f.Visible)
                    .SelectMany(f => f.Controls.OfType<ColorPicker>()).Single();
                picker.CustomColorsProvider = new Provider();
                // The swatches are read as 18 pixels apart after a 4-pixel margin, with 5 pixels
                // added to land inside a swatch. This click picks column 2 of row 0, and the well
                // takes that colour with one change event.
                Call(picker, "OnMouseClick", Mouse(4 + 18 * 2 + 5, 4 + 5));   // third swatch of the first row
                Assert.Equal(Color.FromArgb(0x33, 0x33, 0x00).ToArgb(), well.WellColor.ToArgb());
                Assert.Equal(1, changes);
                for (int i = 0; i < 10; i++)
                    picker.AddCustomColor(Color.FromArgb(i, i, i));
                picker.AddCustomColor(Color.FromArgb(5, 5, 5));
                // After ten new colours and a repeat, the list holds at most eight, and the
                // repeated colour moves to the front.
                Assert.Equal(8, picker.CustomColorsProvider.CustomColors.Length);
                Assert.Equal(Color.FromArgb(5, 5, 5).ToArgb(), picker.CustomColorsProvider.CustomColors[0].ToArgb());
                // Row 5 in the same grid arithmetic holds the custom colours.
                Call(picker, "OnMouseClick", Mouse(4 + 5, 4 + 18 * 5 + 5));   // first custom colour
                Assert.Equal(Color.FromArgb(5, 5, 5).ToArgb(), well.WellColor.ToArgb());
                PopupManager.Shared.Popdown(picker);
            }
        }

        [Fact]
        public void ThinTrackBarMapsDecimalsOntoItsSteps()
        {
            var t = new ThinTrackBar();
            // in the order the designer writes them
            t.DecimalMaximum = 1.00m; t.DecimalMinimum = 0.20m; t.DecimalPrecision = 2; t.DecimalValue = 0.50m;
            // These are set before the handler is attached, so setup changes are not counted.
            t.Maximum = 100; t.MaxMarkers = 9; t.Minimum = 20; t.Value = 50;
            int changes = 0;
            t.ValueChanged += (s, e) => changes++;
            Assert.Equal(0.50m, t.DecimalValue);
            t.DecimalValue = 0.75m;
            // With precision 2, decimals 0.20 to 1.00 map onto integer steps 20 to 100, so 0.75
            // becomes 75.
            Assert.Equal(75, t.Value);
            t.Value = 500;
            // 500 is clamped to the maximum of 100, which reads back as 1.00. Two changes are
            // counted: to 75 and to 100.
            Assert.Equal(1.00m, t.DecimalValue);
            Assert.Equal(2, changes);
            t.Size = new Size(112, 20);
            Call(t, "OnMouseDown", Mouse(6, 10));
            // A press 6 pixels from the left end of the 112-wide bar gives the minimum, 20.
            Assert.Equal(20, t.Value);
        }

        [Fact]
        public void NumTextBoxReadsClampsAndRounds()
        {
            var b = new NumTextBox { Minimum = 0, Maximum = 100, Precision = 1, AcceptNull = true };
            int changes = 0;
            b.ValueChanged += (s, e) => changes++;
            b.Text = "12.34"; b.Commit();
            // Precision 1 rounds 12.34 to 12.3.
            Assert.Equal(12.3m, b.Value);
            b.Text = "abc"; b.Commit();
            // Text that is not a number keeps the previous value and raises no change.
            Assert.Equal(12.3m, b.Value);
            b.Text = "250"; b.Commit();
            Assert.Equal(100m, b.Value);
            b.Text = ""; b.Commit();
            // Empty text gives null while AcceptNull is true.
            Assert.Null(b.Value);
            b.AcceptNull = false; b.DefaultValue = 4; b.Commit();
            Assert.Equal(4m, b.Value);
            // With null no longer allowed, committing falls back to DefaultValue 4. Changes were
            // counted for 12.3, 100, null and 4.
            Assert.Equal(4, changes);
        }

        [Fact]
        public void ShortcutTextTakesTheKeyPressed()
        {
            var st = new ShortcutText();
            int changes = 0;
            st.ShortcutChanged += (s, e) => changes++;
            Call(st, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.ControlKey));
            // A modifier pressed on its own is not taken as a shortcut.
            Assert.Equal(Keys.None, st.Shortcut);
            Call(st, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.N));
            Assert.Equal(Keys.Control | Keys.N, st.Shortcut);
            Assert.Contains("N", st.Text);
            // Only the completed Ctrl+N raised ShortcutChanged; the modifier alone did not.
            Assert.Equal(1, changes);
        }

        [Fact]
        public void GuiLineDrawsItsCaptionAndLine()
        {
            using (var line = new GuiLine { Text = "Title", Size = new Size(200, 16) })
            using (var bmp = new Bitmap(200, 16))
            {
                line.DrawToBitmap(bmp, new Rectangle(0, 0, 200, 16));
                Assert.Equal(SystemColors.ControlDark.ToArgb(), bmp.GetPixel(190, 8).ToArgb());
                // The caption occupies the left end, so the pixel at x 2 is not the line colour.
                // The line itself runs at mid-height to the right, in ControlDark.
                Assert.NotEqual(SystemColors.ControlDark.ToArgb(), bmp.GetPixel(2, 8).ToArgb());
            }
        }

        [Fact]
        public void NullableDateTimePickerAcceptsNull()
        {
            using (var p = new NullableDateTimePicker())
            {
                int changes = 0;
                p.ValueChanged += (s, e) => changes++;
                p.Value = new DateTime(2020, 5, 6);
                Call(p, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Assert.Null(p.Value);
                p.Value = new DateTime(2021, 1, 2);
                Assert.Equal(new DateTime(2021, 1, 2), p.Value);
                // Three changes: the first date, clearing with Delete, and the second date.
                Assert.Equal(3, changes);
            }
        }

        class TestTree : TreeView
        {
            public object Dragged;
            public override DragDropEffects StartDraging(DragDropEffects effect, object value)
            {
                // Records what would be dragged and returns None, so no drag-and-drop loop is
                // started.
                Dragged = value;
                return DragDropEffects.None;
            }
        }

        [Fact]
        public void TreeSelectsExpandsEditsAndDrags()
        {
            using (Form f = Shown(new Point(0, 0)))
            {
                var tree = new TestTree { Dock = DockStyle.Fill };
                f.Controls.Add(tree);
                var a = new TreeNode("a") { IsLeaf = false };
                var b = new TreeNode("b");
                var nodes = new TreeNodeCollection();
                nodes.Add(a);
                // Setting ParentCollection puts b into a's children ahead of c.
                b.ParentCollection = a.ChildNodes;
                a.ChildNodes.Add(new TreeNode("c"));
                tree.Nodes = nodes;
                Rectangle ra = tree.GetNodeBounds(a);
                // a is not a leaf, so it has an expand handle; the press at 8 pixels left of its
                // bounds opens it and shows b and c.
                Call(tree, "OnMouseDown", Mouse(ra.X - 8, ra.Y + 4));   // the expand handle
                Assert.True(a.Expanded);
                Rectangle rb = tree.GetNodeBounds(b);
                Call(tree, "OnMouseDown", Mouse(rb.X + 2, rb.Y + 2));
                Assert.Same(b, tree.Selection.SelectedNode);
                Call(tree, "ProcessDialogKey", Keys.Down);
                Assert.Equal("c", tree.Selection.SelectedNode.Value);
                // Return opens the editor on the selected node; StopEditing then writes the edited
                // text into the node's value.
                Call(tree, "ProcessDialogKey", Keys.Return);
                Assert.True(tree.IsEditing);
                tree.EditingCell.EditingControl.Text = "z";
                tree.EditorManager.StopEditing();
                Assert.Equal("z", tree.Selection.SelectedNode.Value);
                // The edited node c comes after b in tree order.
                Assert.True(tree.Selection.SelectedNode.TreePath > b.TreePath);

                tree.DragBehavior = DragBehavior.ForDrag;
                Call(tree, "OnMouseDown", Mouse(rb.X + 2, rb.Y + 2));
                // In drag mode, pressing on b and moving 30 by 20 pixels starts a drag carrying
                // the selected nodes as an array.
                Call(tree, "OnMouseMove", Mouse(rb.X + 30, rb.Y + 20));
                Assert.Equal(new[] { b }, (TreeNode[])tree.Dragged);
            }
        }

        class Blink : Animation
        {
            public bool Disposed;
            public override bool NeedRepaint { get { return true; } }
            public override Rectangle Bounds { get { return new Rectangle(5, 5, 10, 10); } }
            /// <summary>
            /// Fills 5 to 14 on both axes, so pixel (8, 8) falls inside.
            /// </summary>
            public override void Paint(Graphics g, Rectangle clip) { g.FillRectangle(Brushes.Red, Bounds); }
            public override void Dispose() { Disposed = true; }
        }

        [Fact]
        public void AnimationsArePaintedOverTheViewUntilRemoved()
        {
            using (var view = new ScrollView { Size = new Size(50, 50), BackColor = Color.White })
            using (var bmp = new Bitmap(50, 50))
            {
                var blink = new Blink();
                view.Animations.Add(blink);
                view.DrawToBitmap(bmp, new Rectangle(0, 0, 50, 50));
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(8, 8).ToArgb());
                // Removing the animation returns true and disposes it.
                Assert.True(view.Animations.Remove(blink));
                Assert.True(blink.Disposed);
            }
        }

        [Fact]
        public void SplashHiddenAtOnceDoesNotFail()
        {
            var splash = new SplashForm();
            splash.ShowSplash();
            splash.HideSplash();
            // ShowSplash runs the splash on its own thread, kept in a private field. Hiding at
            // once must still let that thread end within ten seconds.
            var t = (System.Threading.Thread)typeof(SplashForm).GetField("localUiThread", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(splash);
            Assert.True(t.Join(10000));
        }
    }
}
