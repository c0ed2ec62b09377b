/*
 * Drives the ribbon tabs of a shown DocumentForm the way a user would, then checks the document
 * model behind it. F reads non-public fields by name up the type hierarchy, Call invokes event
 * handlers by name, and Open, Close and Use expand or collapse popup button items and pump the
 * message queue so each popup's panel exists before it is touched. Each test starts from a fresh
 * form and new document from NewForm and adds branches with AddChild, which goes through the Add
 * tab's own handler. Some tests save to a temporary file and load it back to check that settings
 * persist, deleting the file in a finally block. Static switches a test turns on are turned back
 * off in finally, or toggled back, so other tests see them unchanged.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using GNUstep.AppKit;
using GNUstep.Foundation;
using MineTro.Datas;
using MineTro.GUI;
using MineTro.GUI.Plugins;
using NRichEdit;
using SyvoRa;
using SyvoRa.Panels;
using Xunit;
using ZendeRel.Controls;
using ZendeRel.DotNetBar;

namespace Tests.App
{
    using NovaView = global::MineTro.GUI.NovaView;

    /// <summary>The ribbon tabs' jobs, run through the tabs of a shown window and the popups they open.</summary>
    public class RibbonJobsTests
    {
        /// <summary>
        /// Only instance members are matched, public or not; static fields and methods are not
        /// found through these flags, which is why the undo test builds its own flags for a static
        /// field.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// GetField on one type does not return private fields declared in its base classes, so
        /// each type from the runtime type upward is asked with DeclaredOnly. The most derived
        /// declaration wins if two types use the same name.
        /// </summary>
        static T F<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Any | BindingFlags.DeclaredOnly);
                if (f != null) return (T)f.GetValue(o);
            }
            // A renamed or removed field fails the test here with the field's name. A field of
            // another type fails at the cast above instead.
            throw new MissingFieldException(name);
        }

        static void Call(object o, string handler, object sender = null, EventArgs e = null)
        {
            // The method is found by name alone, so an overloaded handler throws
            // AmbiguousMatchException and a missing one throws NullReferenceException. The sender
            // defaults to the object itself and the arguments to EventArgs.Empty. Handlers whose
            // second parameter is a subclass need it passed, as the layout mode handler gets
            // LayoutModeChangedEventArgs. Exceptions thrown inside the handler arrive wrapped in
            // TargetInvocationException.
            o.GetType().GetMethod(handler, Any).Invoke(o, new object[] { sender ?? o, e ?? EventArgs.Empty });
        }

        /// <summary>
        /// Raising the click through the item's own non-public method runs every handler hooked to
        /// Click, as a real click would, without needing the bar to be visible.
        /// </summary>
        static void Click(BaseItem item) { typeof(BaseItem).GetMethod("RaiseClick", Any).Invoke(item, null); }

        /// <summary>
        /// Frame is not public, so it is read through reflection; the tests compare its edges to
        /// check layout.
        /// </summary>
        static RectangleF Frame(NMGraphic g) { return (RectangleF)typeof(NMGraphic).GetProperty("Frame", Any).GetValue(g, null); }

        static DocumentForm NewForm()
        {
            // A fresh form per test keeps documents, selections and undo stacks from leaking
            // between tests.
            DocumentForm form = new DocumentForm();
            form.NewDocument();
            form.Show();
            // Pending window messages from showing the form are handled before the test reads or
            // changes anything on it.
            Application.DoEvents();
            return form;
        }

        /// <summary>Opens a popup of a ribbon as a click on its button does and returns the panel in it.</summary>
        static T Open<T>(object ribbon, string button) where T : Control
        {
            NMPopupButtonItem item = F<NMPopupButtonItem>(ribbon, button);
            // Setting Expanded is what a click on the popup button does; the DoEvents that follows
            // lets the popup build and show its panel.
            item.Expanded = true;
            Application.DoEvents();
            // The panel is taken as the first control of the popup container. The cast throws if
            // that control is not of the type asked for.
            return (T)item.PopupContainerControl.Controls[0];
        }

        static void Close(object ribbon, string button)
        {
            // Collapsing lets the popup's close handling run before the next popup is opened.
            F<NMPopupButtonItem>(ribbon, button).Expanded = false;
            Application.DoEvents();
        }

        static void Use<T>(object ribbon, string button, Action<T> use) where T : Control
        {
            // If the action throws, Close is skipped, but the test fails then anyway.
            use(Open<T>(ribbon, button));
            Close(ribbon, button);
        }

        /// <summary>Selects the branch alone and adds a child of the document's default shape to it.</summary>
        static NMMapBranch AddChild(DocumentForm form, NMMapBranch to)
        {
            // Clearing the selection first makes the branch passed in the only one selected, so
            // the new branch goes under it alone.
            form.GetCurrentMap().RemoveAllSelectedGraphics();
            to.EnclosedTextArea().TryToSelect();
            Call(F<AddRibbon>(form, "addRibbon1"), "buttonAddBranch_Click");
            // The newest child is taken to be the last one, so this relies on the add handler
            // appending to the end of the children.
            return (NMMapBranch)to.Children().ObjectAtIndex(to.Children().Count() - 1);
        }

        [Fact]
        public void AddTabAddsMapsBranchesLinksAndAttachments()
        {
            using (DocumentForm form = NewForm())
            {
                AddRibbon add = F<AddRibbon>(form, "addRibbon1");
                NMMapsDoc doc = form.GetMapsDocument();
                // The map count is unsigned, so the expected value below is built from it rather
                // than written as a literal.
                uint maps = doc.Maps().Count();
                Call(add, "buttonAddMap_Click");
                Assert.Equal(maps + 1, doc.Maps().Count());

                NMMap map = form.GetCurrentMap();
                // Child stays enabled with nothing selected: it adds to the root.
                Call(add, "buttonAddBranch_Click");
                // The new root had no children, so one add gives a count of 1.
                Assert.Equal(1u, map.Root().Children().Count());
                map.RemoveAllSelectedGraphics();
                map.Root().EnclosedTextArea().TryToSelect();
                // With the root selected, choosing a shape in the add-branch popup adds a second
                // child of that shape.
                AddBranchPanel shapes = Open<AddBranchPanel>(add, "buttonAddBranch");
                BranchStyleControl style = F<BranchStyleControl>(shapes, "branchStyleControl");
                Call(style, "buttonXBase_Click", F<ButtonXBase>(style, "buttonXBaseRectangleStyle"));
                // Picking a shape closes its popup as well.
                Assert.False(F<NMPopupButtonItem>(add, "buttonAddBranch").Expanded);
                // Index 1, because the child added by the plain Child click is index 0.
                NMMapBranch child = (NMMapBranch)map.Root().Children().ObjectAtIndex(1);
                Assert.IsType<NMRectangle>(child.MainGraphic());
                // The shape picked becomes the document's default graphic class, which later
                // AddChild calls use.
                Assert.Equal((int)GRAPHIC_CLASS.GRAPHIC_RECTANGLE, doc.GraphicClassIdentifier());

                Call(add, "buttonAddSibling_Click");
                // One child from the plain click, one from the shape popup and one sibling make 3.
                Assert.Equal(3u, map.Root().Children().Count());
                // Suggest stays disabled while the word suggest plugin is off. The static switch
                // is turned on only for the next call and turned off in finally, so other tests
                // still see it off.
                Assert.False(F<ButtonItem>(add, "buttonSuggestChild").Enabled);
                PluginManager.IsWordSuggestPluginEnabled = true;
                try
                {
                    Call(add, "buttonSuggestChild_Click");
                    // Suggesting starts text editing in the view, which is stopped before the test
                    // goes on.
                    Assert.True(form.CurrentView.IsEditing);
                    form.CurrentView.StopEditing();
                }
                finally { PluginManager.IsWordSuggestPluginEnabled = false; }

                Call(add, "buttonLinkLineMode_Click");
                Assert.Equal(NovaView.ViewMode.LinkView, form.ViewMode);
                // The normal view is restored so the steps below run as they would outside link
                // mode.
                form.ViewMode = NovaView.ViewMode.NormalView;

                map.RemoveAllSelectedGraphics();
                child.EnclosedTextArea().TryToSelect();
                // The graphic attaches to the child selected just above.
                AddAttachedGraphicPanel attach = Open<AddAttachedGraphicPanel>(add, "buttonAttachGraphic");
                Call(attach, "buttonAttachOval_Click");
                Assert.Equal(1u, child.LinkedGraphics().Count());
                // The attached shape chosen is also kept as the document's attached graphic
                // default.
                Assert.Equal((int)GRAPHIC_CLASS.GRAPHIC_OVAL, doc.AttachedGraphicClassIdentifier());
            }
        }

        [Fact]
        public void DocumentTabPopupsChangeTheDocumentAndItsMapsAndAreSaved()
        {
            // The "N" format gives 32 hex digits without hyphens, so each run gets a file name of
            // its own in the shared temp folder.
            string file = Path.Combine(Path.GetTempPath(), "ribbon-" + Guid.NewGuid().ToString("N") + ".xml");
            using (DocumentForm form = NewForm())
            {
                DocumentRibbon ribbon = F<DocumentRibbon>(form, "documentRibbon1");
                NMMapsDoc doc = form.GetMapsDocument();
                NMMap map = form.GetCurrentMap();
                // The third goes to the root's left, so a and b stand on one side.
                NMMapBranch a = AddChild(form, map.Root()), b = AddChild(form, map.Root()), c = AddChild(form, map.Root());

                DocumentLayoutPanel layout = Open<DocumentLayoutPanel>(ribbon, "buttonItemLayoutSettings");
                // The spacing is set on the slider before the auto-arrange click that uses it.
                F<TrackText>(layout, "trackTextSpaceBetweenChildren").Value = 80;
                int redraws = 0;
                Action<NSNotification> redraw = n => redraws++;
                // Each redraw notification posted through the bridge adds one to the counter while
                // this observer is attached.
                ObjectiveCBridge.Observers["GraphicNeedsRedrawNotification"] += redraw;
                Call(layout, "buttonAutoArrangeDocument_Click");
                Assert.Equal(80, doc.InterChildSpacing());
                // The gap from a's bottom edge to b's top edge must equal the spacing, rounded to
                // one decimal place. For example 80.04 passes and 80.06 fails.
                Assert.Equal(80f, Frame(b.MainGraphic()).Top - Frame(a.MainGraphic()).Bottom, 1);
                // c's whole frame must lie left of the root's frame.
                Assert.True(Frame(c.MainGraphic()).Right < Frame(map.Root().MainGraphic()).Left);
                Assert.True(redraws > 0);
                // Its undo and redo are drawn too.
                redraws = 0;
                doc.UndoManager().Undo();
                doc.UndoManager().Redo();
                ObjectiveCBridge.Observers["GraphicNeedsRedrawNotification"] -= redraw;
                // Undo and redo each have to post a redraw, so more than one is counted.
                Assert.True(redraws > 1);
                Close(ribbon, "buttonItemLayoutSettings");

                DocumentColorSettingsPanel colours = Open<DocumentColorSettingsPanel>(ribbon, "buttonItemColorSettings");
                // The specified-colours mode has to be chosen before the fill well, so that the
                // well's colour reaches the branches.
                F<RadioButton>(colours, "radioButtonSpecifiedColors").Checked = true;
                F<ColorWell>(colours, "colorWellFillColor").WellColor = Color.Orange;
                // a has no fill of its own, so the colour it inherits shows the document's new
                // default.
                Assert.Equal(Color.Orange.ToArgb(), ((Color)a.MainGraphic().InheritedFillColor()).ToArgb());

                Close(ribbon, "buttonItemColorSettings");
                DocumentMetadataPanel meta = Open<DocumentMetadataPanel>(ribbon, "buttonItemDocumentMetadata");
                // The creator text is only checked after the file is loaded back.
                F<TextBox>(meta, "textBoxCreator").Text = "Ann";
                Close(ribbon, "buttonItemDocumentMetadata");
                // Each Use sets one value in its panel and closes the popup. The values are
                // checked only after the save and reload below, so they have to be kept in the
                // document and in the file.
                Use<DocumentOutlineNumberingPanel>(ribbon, "buttonItemOutlineNuberingSettings", p => F<NumericUpDown>(p, "numericUpDownOutlineNumbersToLevel").Value = 3);
                Use<DocumentBoundarySettingsPanel>(ribbon, "buttonItemBoundarySettings", p => F<TrackText>(F<BoundarySettingsControl>(p, "boundarySettingsControl"), "trackTextBoundaryMargin").Value = 12);
                Use<DocumentScreenwriterSettingsPanel>(ribbon, "buttonItemScreenwriterSettings", p => F<TextBox>(p, "textboxDialogBreaksBottomPage").Text = "(MORE...)");
                Use<DocumentTextSettingsPanel>(ribbon, "buttonItemTextSettings", p => F<CheckBox>(p, "checkBoxConstrainTextMaximumWidth").Checked = true);
                Use<DocumentCanvasSettingsPanel>(ribbon, "buttonItemBackgroundSettings", p => F<ColorWell>(F<CanvasSettingsControl>(p, "canvasSettingsControl"), "colorWellCanvasColor").WellColor = Color.Yellow);
                // The map has no canvas colour of its own, so its derived colour follows the
                // document's.
                Assert.Equal(Color.Yellow.ToArgb(), ((Color)map.DerivedBackgroundColor()).ToArgb());

                // The task popup docks its parts; it still opens as large as they are.
                DocumentTaskSettingsPanel tasks = Open<DocumentTaskSettingsPanel>(ribbon, "buttonItemTaskSettings");
                Assert.True(F<NMPopupButtonItem>(ribbon, "buttonItemTaskSettings").PopupContainerControl.Height > 300);
                // Adds one resource; the reloaded file is expected to hold exactly one.
                Call(tasks, "buttonAdd_Click");
                Close(ribbon, "buttonItemTaskSettings");

                // The save runs inside the using block, while the form still exists. The load
                // below runs after the form is disposed, so the values checked can only have come
                // from the file.
                Assert.Equal(NMFileIOSaveCode.SAVE_SUCCESSFUL, doc.SaveToFile(file));
            }
            try
            {
                NMFileIOLoadCode code;
                // The load code is not checked; the asserts below stand on the loaded values
                // alone.
                NMMapsDoc back = NMMapsDoc.LoadFromFile(file, out code);
                Assert.Equal(80, back.InterChildSpacing());
                Assert.Equal((int)DGCM.dgGCMUsingSpecifiedColors, back.GraphicColoringMode());
                Assert.Equal(Color.Orange.ToArgb(), ((Color)back.DefaultGraphicColor()).ToArgb());
                Assert.Equal("Ann", (string)back.Creator());
                Assert.Equal(3, back.OutlineNumbersToLevel());
                Assert.Equal(12f, back.BoundaryDefaultMargin());
                Assert.Equal("(MORE...)", (string)back.SwDialogueBOPageText());
                Assert.True(back.TextMaxWidthSet());
                Assert.Equal(Color.Yellow.ToArgb(), ((Color)back.BackgroundColor()).ToArgb());
                // The resource added in the task popup is the only one in the file.
                Assert.Equal(1u, back.Resources().Count());
            }
            finally { File.Delete(file); }
        }

        /// <summary>The map popups show what the map inherits, a change makes it the map's own (ForceLocal 1), and
        /// "use the document setting" hands it back (ForceLocal -1).</summary>
        [Fact]
        public void MapTabSettingsInheritOverrideAndInheritAgain()
        {
            using (DocumentForm form = NewForm())
            {
                MapRibbon ribbon = F<MapRibbon>(form, "mapRibbon1");
                NMMapsDoc doc = form.GetMapsDocument();
                NMMap map = form.GetCurrentMap();

                MapLayoutPanel layout = Open<MapLayoutPanel>(ribbon, "buttonItemLayout");
                CheckBox useDocMode = F<CheckBox>(layout, "checkBoxUseDocumentSetting4LayoutMode");
                // A new map starts out following the document's layout mode, and the layout
                // control shows that inherited mode.
                Assert.True(useDocMode.Checked);
                Assert.Equal((LAYOUT)doc.LayoutAssistanceMode(), F<LayoutModeControl>(layout, "layoutControl").LayoutMode);
                useDocMode.Checked = false;
                // Unticking copies the document's mode into the map, so nothing changes yet.
                Assert.Equal(doc.LayoutAssistanceMode(), map.LayoutAssistanceMode());
                Call(layout, "layoutModeControl_LayoutModeChanged", null, new LayoutModeChangedEventArgs(LAYOUT.LAYOUT_FREE));
                // A mode chosen while unticked becomes the map's own mode and its derived mode.
                Assert.Equal((int)LAYOUT.LAYOUT_FREE, map.DerivedLayoutAssistanceMode());
                useDocMode.Checked = true;
                // Ticking again clears the map's own mode back to 0, and the derived value falls
                // back to the document's.
                Assert.Equal(0, map.LayoutAssistanceMode());
                Assert.Equal(doc.LayoutAssistanceMode(), map.DerivedLayoutAssistanceMode());
                Close(ribbon, "buttonItemLayout");

                // The map is given its own spell check setting of false, with ForceLocal 1 as the
                // summary gives it.
                map.PublicSetContinuousSpellCheckForceLocal(false, 1);
                MapTextSettingsPanel text = Open<MapTextSettingsPanel>(ribbon, "buttonItemTextSettings");
                // The popup shows the map's own setting, so use-document starts unticked.
                Assert.False(F<CheckBox>(text, "checkBoxUseDocumentSettingSpellCheck").Checked);
                Assert.False(F<CheckBox>(text, "checkBoxSpellCheckAsYouType").Checked);
                F<CheckBox>(text, "checkBoxUseDocumentSettingSpellCheck").Checked = true;
                // Ticking use-document changes the map's stored value to 2; unticking changes it
                // again.
                Assert.Equal(2, map.ContinuousSpellCheck());
                F<CheckBox>(text, "checkBoxUseDocumentSettingSpellCheck").Checked = false;
                Assert.NotEqual(2, map.ContinuousSpellCheck());
                Close(ribbon, "buttonItemTextSettings");

                // Opening the canvas popup of an inheriting map gives it no colour of its own.
                doc.PublicSetBackgroundColor(Color.Yellow);
                MapCanvasSettingsPanel canvas = Open<MapCanvasSettingsPanel>(ribbon, "buttonItemCanvas");
                // The document colour is changed after the popup opened, so a colour copied at
                // opening time would show yellow below.
                doc.PublicSetBackgroundColor(Color.Blue);
                F<CheckBox>(canvas, "checkBoxUseDocumentSetting").Checked = false;
                // Unticking right after opening must still give blue, the document's current
                // colour.
                Assert.Equal(Color.Blue.ToArgb(), ((Color)map.DerivedBackgroundColor()).ToArgb());
                F<ColorWell>(F<CanvasSettingsControl>(canvas, "canvasSettingsControl1"), "colorWellCanvasColor").WellColor = Color.Green;
                Assert.Equal(Color.Green.ToArgb(), ((Color)map.DerivedBackgroundColor()).ToArgb());
                F<CheckBox>(canvas, "checkBoxUseDocumentSetting").Checked = true;
                // Ticking again drops the green and falls back to the document's blue.
                Assert.Equal(Color.Blue.ToArgb(), ((Color)map.DerivedBackgroundColor()).ToArgb());
                Close(ribbon, "buttonItemCanvas");

                MapViewSettingsPanel view = Open<MapViewSettingsPanel>(ribbon, "buttonItemViewOptions");
                CheckBox shadows = F<CheckBox>(view, "checkBoxShadow");
                // Shadows start on, taken from the document.
                Assert.True(shadows.Checked);
                // Use-document is unticked first so the shadow box below changes the map's own
                // value.
                F<CheckBox>(view, "checkBoxUseDocumentSettingShadows").Checked = false;
                shadows.Checked = false;
                Assert.False(map.ShowingShadows());
                // The map's shadow value, cast to DisplayOptions, is False.
                Assert.Equal(DisplayOptions.False, (DisplayOptions)map.ShowingShadows());
            }
        }

        /// <summary>The map popups keep "use the document setting" once ticked, show what the map has (formats
        /// read back from a file, the picture it draws, the order as the document popup shows it) and lock
        /// what the document decides.</summary>
        [Fact]
        public void MapPopupsShowTheMapsValuesAndKeepTheDocumentSetting()
        {
            using (DocumentForm form = NewForm())
            {
                MapRibbon ribbon = F<MapRibbon>(form, "mapRibbon1");
                NMMapsDoc doc = form.GetMapsDocument();
                NMMap map = form.GetCurrentMap();
                // The document spacing is set before the popup opens, so the popup starts from
                // 150.
                doc.PublicSetFirstLevelSpacing(150);
                Use<MapLayoutPanel>(ribbon, "buttonItemLayout", p =>
                {
                    CheckBox useDoc = F<CheckBox>(p, "checkBoxUseDocumentSetting4Spacing");
                    useDoc.Checked = false;
                    // Writing 170 while unticked makes a spacing of the map's own, which the
                    // retick below must drop.
                    F<TrackText>(p, "trackTextFirstLevelSpacing").Value = doc.FirstLevelSpacing() + 20;
                    useDoc.Checked = true;
                    // After the retick the map has no spacing of its own, which reads as zero or
                    // less.
                    Assert.True(map.FirstLevelSpacing() <= 0);
                });

                doc.PublicSetTextMaxWidthTurnedOn(150, true);
                // While the document has a maximum text width turned on, the map popup's width
                // slider is disabled.
                Use<MapTextSettingsPanel>(ribbon, "buttonItemTextSettings", p => Assert.False(F<TrackText>(p, "trackTextMaximumTextWidth").Enabled));

                doc.PublicSetOrderingMode((int)ORDER_GRAPHICS.ORDER_DOWNBOTHSIDES_LEFTFIRST);
                // With the document set to ORDER_DOWNBOTHSIDES_LEFTFIRST, the document popup
                // checks the button named RightFirst. The map popup below must check the same
                // button.
                Assert.True(F<ButtonXBase>(F<OutlineNumberingModeControl>(Open<DocumentOutlineNumberingPanel>(F<DocumentRibbon>(form, "documentRibbon1"), "buttonItemOutlineNuberingSettings"), "outlineNumberingModeControl"), "buttonXBaseDownBothSidesRightFirst").Checked);
                // With ForceLocal 1 the map gets one outline format of its own.
                map.PublicSetOutlineFormatSettingsForceLocal((NSArray)NSArray.cls_ArrayWithObject(new NSString("Lower case roman")), 1);
                MapOutlineNumberingSetting numbering = Open<MapOutlineNumberingSetting>(ribbon, "buttonItemOutlineNumbering");
                Assert.True(F<ButtonXBase>(numbering, "buttonXBaseDownBothSidesRightFirst").Checked);
                // The popup shows that single format and no other.
                Assert.Equal(OutlineFormat.FormatLowerCaseRoman, F<OutlineFormatPanel>(numbering, "outlineFormatPanel1").OutlineFormat.Single());
                // Ticked, the map drops its formats; unticked while the document has none, it still follows it.
                CheckBox useDocFormat = F<CheckBox>(numbering, "checkBoxUseDocumentSettingOutlineFormat");
                useDocFormat.Checked = true;
                Assert.Equal(0, map.CountOfOutlineFormatSettings());
                useDocFormat.Checked = false;
                // The box stays ticked, because the document has no formats for the map to copy.
                Assert.True(useDocFormat.Checked);
                doc.PublicSetOutlineFormatSettings((NSArray)NSArray.cls_ArrayWithObject(new NSString("Upper case alpha")));
                // Once the document gets one format, the map follows it through its derived
                // formats.
                Assert.Equal(1, (int)map.DerivedOutlineFormatSettings().Count());
                Close(ribbon, "buttonItemOutlineNumbering");

                Use<MapViewSettingsPanel>(ribbon, "buttonItemViewOptions", p =>
                {
                    F<CheckBox>(p, "checkBoxOutlineNumber").Checked = !F<CheckBox>(p, "checkBoxOutlineNumber").Checked;
                    // Changing the outline number box makes the setting the map's own, so
                    // use-document unticks.
                    Assert.False(F<CheckBox>(p, "checkBoxUseDocumentSettingOutlineNumbers").Checked);
                });

                string png = Path.Combine(Path.GetTempPath(), "ribbon-" + Guid.NewGuid().ToString("N") + ".png");
                // A 200 by 120 image is written so the canvas has a picture with a known aspect
                // ratio.
                using (Bitmap bmp = new Bitmap(200, 120)) bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                try
                {
                    CanvasSettingsControl canvas = F<CanvasSettingsControl>(Open<DocumentCanvasSettingsPanel>(F<DocumentRibbon>(form, "documentRibbon1"), "buttonItemBackgroundSettings"), "canvasSettingsControl");
                    canvas.CanvasBackgroundImage = ImageUtil.GetImage(png);
                    F<TrackText>(canvas, "trackTextImageWidth").Value = 300;
                    // The width set to 300 scales the height by the same factor: 120 × 300 / 200 =
                    // 180.
                    Assert.Equal(new SizeF(300, 180), new SizeF(doc.BackgroundImageSize().width, doc.BackgroundImageSize().height));
                    // The map canvas popup opened afterwards shows the document's picture.
                    Assert.NotNull(F<PictureBox>(F<CanvasSettingsControl>(Open<MapCanvasSettingsPanel>(ribbon, "buttonItemCanvas"), "canvasSettingsControl1"), "pictureBoxCanvasImage").Image);
                }
                finally { File.Delete(png); }
            }
        }

        /// <summary>The colour popup shows a branch's shadow fuzziness and offset, the Y offset counted downwards.</summary>
        [Fact]
        public void BranchShadowIsShownBackWithItsOffsetDownwards()
        {
            using (DocumentForm form = NewForm())
            {
                NMMapBranch b = AddChild(form, form.GetCurrentMap().Root());
                // Shadow inheritance is turned off so the blur and offset set next belong to this
                // branch.
                b.MainGraphic().SetInheritsShadow(false);
                b.MainGraphic().PublicSetShadowBlurRadius(4);
                b.MainGraphic().PublicSetShadowOffset(new NSSize(5, -6));
                // BarItems also loads the hosted controls; the picture panel it returns is not
                // needed here.
                BarItems(F<BranchRibbon>(form, "branchRibbon1"), out NMPopupButtonItem[] items, out BranchImageRibbonPanel picture);
                NMPopupButtonItem colours = items.Single(i => i.Text == "Colours");
                colours.Expanded = true;
                Application.DoEvents();
                Control panel = colours.PopupContainerControl.Controls[0];
                Assert.Equal(4m, F<TrackText>(panel, "trackTextFuzziness").Value);
                // The stored Y offset of -6 is shown as 6, because the popup counts downwards.
                Assert.Equal(6m, F<NumTextBox>(panel, "numTextBoxShadowOffsetY").Value);
                F<NumTextBox>(panel, "numTextBoxShadowOffsetY").Value = 2;
                // Entering 2 stores -2, the same sign flip the other way.
                Assert.Equal(-2f, b.MainGraphic().InheritedShadow().ShadowOffset().height);
            }
        }

        /// <summary>A press in a window that is no form (the list of a combo box in a popup) leaves the popup
        /// open; a press on the main window closes it.</summary>
        [Fact]
        public void PopupStaysOpenForItsComboBoxList()
        {
            using (DocumentForm form = NewForm())
            using (Control list = new Control())
            {
                NMPopupButtonItem layout = F<NMPopupButtonItem>(F<DocumentRibbon>(form, "documentRibbon1"), "buttonItemLayoutSettings");
                layout.Expanded = true;
                Application.DoEvents();
                // The message is handed straight to the shared popup manager's filter, so no real
                // mouse is needed.
                Message press = Message.Create(list.Handle, 0x201, IntPtr.Zero, IntPtr.Zero);
                PopupManager.Shared.PreFilterMessage(ref press);
                // A press in a window that is no form leaves the popup open.
                Assert.True(layout.Expanded);
                press = Message.Create(form.Handle, 0x201, IntPtr.Zero, IntPtr.Zero);
                PopupManager.Shared.PreFilterMessage(ref press);
                // A press on the main form's handle closes it.
                Assert.False(layout.Expanded);
            }
        }

        /// <summary>While the program runs, what one event changes is undone in one step.</summary>
        [Fact]
        public void ClearedBackgroundComesBackWithOneUndo()
        {
            // The field is static and non-public, so it needs its own flags; Any would not find
            // it.
            FieldInfo byEvent = typeof(NMObject).GetField("GroupsByEvent", BindingFlags.Static | BindingFlags.NonPublic);
            using (DocumentForm form = NewForm())
            {
                NMMapsDoc doc = form.GetMapsDocument();
                // Turned on only for this test and turned off again in finally.
                byEvent.SetValue(null, true);
                try
                {
                    doc.PublicSetBackgroundImageOpacity(0.5f);
                    doc.PublicSetBackgroundImageOffset(new NSPoint(10, 10));
                    // Pumping messages here ends the event in which the two settings were made, so
                    // they do not fall into the same undo step as the clear.
                    Application.DoEvents();
                    CanvasSettingsControl canvas = F<CanvasSettingsControl>(Open<DocumentCanvasSettingsPanel>(F<DocumentRibbon>(form, "documentRibbon1"), "buttonItemBackgroundSettings"), "canvasSettingsControl");
                    // Clearing resets the background image settings in one event, so a single undo
                    // has to bring all of them back.
                    Call(canvas, "buttonClear_Click");
                    Application.DoEvents();
                    doc.UndoManager().Undo();
                    // One undo brings back the opacity set before the clear.
                    Assert.Equal(0.5f, doc.BackgroundImageOpacity());
                }
                finally { byEvent.SetValue(null, false); }
            }
        }

        [Fact]
        public void BranchTabChangesTheSelectedBranches()
        {
            using (DocumentForm form = NewForm())
            {
                BranchRibbon ribbon = F<BranchRibbon>(form, "branchRibbon1");
                NMMap map = form.GetCurrentMap();
                NMMapBranch b = AddChild(form, map.Root());
                // The branch popups are found by their text. Only items directly on the ribbon
                // bars are searched, not their sub items.
                BarItems(ribbon, out NMPopupButtonItem[] items, out BranchImageRibbonPanel picture);
                // Single throws if no popup or more than one has that text.
                Func<string, NMPopupButtonItem> item = text => items.Single(i => i.Text == text);
                // Opening does not close the previous popup, so the steps below collapse each one
                // by setting Expanded to false.
                Func<string, Control> open = text => { item(text).Expanded = true; Application.DoEvents(); return item(text).PopupContainerControl.Controls[0]; };

                BranchChangeBranchTypePanel type = (BranchChangeBranchTypePanel)open("Shape");
                BranchStyleControl style = F<BranchStyleControl>(type, "branchStyleControl");
                Call(style, "buttonXBase_Click", F<ButtonXBase>(style, "buttonXBaseRectangleStyle"));
                // The shape click on the selected branch replaces its main graphic with a
                // rectangle.
                Assert.IsType<NMRectangle>(b.MainGraphic());

                BranchColorPanel colours = (BranchColorPanel)open("Colours");
                // Fill inheritance is turned off so the well's colour becomes the branch's own.
                F<CheckBox>(colours, "checkBoxInheritFillColor").Checked = false;
                F<ColorWell>(colours, "colorWellFillColor").WellColor = Color.Lime;
                Assert.Equal(Color.Lime.ToArgb(), ((Color)b.MainGraphic().InheritedFillColor()).ToArgb());
                item("Colours").Expanded = false;
                // Fills, lines and shadows of three selected branches, the first and last alike, show as mixed.
                NMMapBranch[] three = { b, AddChild(form, map.Root()), AddChild(form, map.Root()) };
                // Lime, red and lime: the first and last branches agree, but the three do not, so
                // no single colour stands for all of them.
                Color[] tints = { Color.Lime, Color.Red, Color.Lime };
                // The selection is cleared once before the loop, so after it the three branches
                // are the ones selected.
                map.RemoveAllSelectedGraphics();
                for (int i = 0; i < 3; i++)
                {
                    NMGraphic g = three[i].MainGraphic();
                    g.PublicSetInheritsFill(false); g.PublicSetFillColor((NSColor)tints[i]); g.PublicSetDrawsFill(true);
                    g.PublicSetInheritsStroke(false); g.PublicSetStrokeColor((NSColor)tints[i]); g.PublicSetDrawsStroke(true);
                    g.SetInheritsShadow(false); g.PublicSetShadowColor((NSColor)tints[i]); g.PublicSetDrawsShadow(true);
                    three[i].EnclosedTextArea().TryToSelect();
                }
                colours = (BranchColorPanel)open("Colours");
                foreach (string well in new[] { "colorWellFillColor", "colorWellLineColor", "colorWellShadowColor" })
                    Assert.NotEqual(Color.Lime.ToArgb(), F<ColorWell>(colours, well).WellColor.ToArgb());
                item("Colours").Expanded = false;
                map.RemoveAllSelectedGraphics();
                b.EnclosedTextArea().TryToSelect();

                BranchBoundaryPanel boundary = (BranchBoundaryPanel)open("Boundary");
                F<CheckBox>(boundary, "checkHasBoundary").Checked = true;
                Assert.True(b.HasBoundary());
                // Turning a boundary on also fills the line style box.
                Assert.NotNull(F<LineStyleCombo>(F<BoundarySettingsControl>(boundary, "boundarySettingsControl"), "lineStyleCombo").SelectedItem);
                item("Boundary").Expanded = false;
                // A setting changed on two boundaries leaves each one's other settings as they were.
                b.PublicSetBoundaryMarginIsCommitting(20, true);
                NMMapBranch c = AddChild(form, map.Root());
                c.PublicSetHasBoundary(true);
                // c was selected by AddChild; selecting b as well puts both boundaries in the
                // selection.
                b.EnclosedTextArea().TryToSelect();
                F<TrackText>(F<BoundarySettingsControl>(open("Boundary"), "boundarySettingsControl"), "trackTextLineWidth").Value = 3;
                Assert.Equal(3f, b.BoundaryLineWidth());
                Assert.Equal(3f, c.BoundaryLineWidth());
                Assert.Equal(20f, b.BoundaryMargin());
                // c never had a margin of 20, and the line width change must not copy b's margin
                // to it.
                Assert.NotEqual(20f, c.BoundaryMargin());
                item("Boundary").Expanded = false;
                // b alone is selected again for the popups below.
                map.RemoveAllSelectedGraphics();
                b.EnclosedTextArea().TryToSelect();

                F<TrackText>(open("Layout"), "trackTextLineWidth").Value = 4;
                Assert.Equal(4f, b.MainGraphic().StrokeWidth());
                // Font... starts from the font the text shows in, so OK leaves its size.
                b.EnclosedTextArea().SetText(new NSAttributedString().InitWithString("b"));
                // The font button shows a modal dialog, and the call below blocks until it closes.
                // The timer's ticks still run in the dialog's message loop, so every 100 ms it
                // looks for a visible modal form and clicks its accept button.
                Timer ok = new Timer { Interval = 100 };
                ok.Tick += delegate { Form d = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible); if (d != null) { ok.Stop(); ((Button)d.AcceptButton).PerformClick(); } };
                ok.Start();
                Call(open("Text"), "buttonSetFont_Click");
                ok.Dispose();
                // OK without changes leaves the text at the default size, compared to one decimal
                // place.
                Assert.Equal(global::ZendeRel.Text.TextStyle.DefaultEmSize, ((global::GNUstep.AppKit.NSFont)b.EnclosedTextArea().Text().FontAttributesInRange(new NSRange()).ObjectForKey(new NSString("NSFont"))).PointSize(), 1);
                F<CheckBox>(open("Numbering"), "checkBoxHideChildrenOutlineNumbers").Checked = true;
                Assert.True(b.HideChildrenOutlineNumbers());
                F<CheckBox>(open("Task"), "checkBranchCheckbox").Checked = true;
                Assert.True(b.ShowCheckBox());

                string png = Path.Combine(Path.GetTempPath(), "ribbon-" + Guid.NewGuid().ToString("N") + ".png");
                using (Bitmap bmp = new Bitmap(30, 20)) bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                try
                {
                    // Reading Handle creates the panel's window handle if it has none yet; the
                    // value itself is not used.
                    IntPtr h = picture.Handle;
                    b.PublicSetEnclosedImageFromFilename(png);
                    Assert.NotNull(b.EnclosedImage());
                    // Setting the image on the branch shows it in the panel's picture box.
                    Assert.NotNull(F<PictureBox>(picture, "pictureBoxImage").Image);
                    F<RadioButton>(picture, "radioButtonBelow").Checked = true;
                    // The Below radio button stores the text position below the image.
                    Assert.Equal((int)TEXT_REL_POS.TEXT_REL_POS_BELOW, b.TextRelativePosition());
                    b.PublicSetEnclosedImageFromFilename(null);
                    // Clearing the image on the branch clears the picture box too.
                    Assert.Null(F<PictureBox>(picture, "pictureBoxImage").Image);
                }
                finally { File.Delete(png); }
            }
        }

        /// <summary>A swatch picked in a colour well's popup sets the colour and closes that popup; the panel holding the well stays open.</summary>
        [Fact]
        public void PickedColourClosesThePickerPopup()
        {
            using (DocumentForm form = NewForm())
            {
                NMMapBranch b = AddChild(form, form.GetCurrentMap().Root());
                BarItems(F<BranchRibbon>(form, "branchRibbon1"), out NMPopupButtonItem[] items, out BranchImageRibbonPanel picture);
                NMPopupButtonItem colours = items.Single(i => i.Text == "Colours");
                colours.Expanded = true;
                Application.DoEvents();
                Control panel = colours.PopupContainerControl.Controls[0];
                F<CheckBox>(panel, "checkBoxInheritFillColor").Checked = false;
                ColorWell well = F<ColorWell>(panel, "colorWellFillColor");
                well.ShowPicker();
                ColorPicker picker = F<ColorPicker>(well, "picker");
                Assert.True(picker.Visible);
                // The first swatch of the third row is red.
                typeof(Control).GetMethod("OnMouseClick", Any).Invoke(picker, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 45, 0) });
                Assert.Equal(Color.Red.ToArgb(), ((Color)b.MainGraphic().InheritedFillColor()).ToArgb());
                // Picking a swatch hides the picker but leaves the colours popup open.
                Assert.False(picker.Visible);
                Assert.True(colours.Expanded);
            }
        }

        /// <summary>The branch add popup hides its at-cursor button and shifts the others into its slot, none on another.</summary>
        [Fact]
        public void BranchAddPopupButtonsDoNotOverlap()
        {
            using (DocumentForm form = NewForm())
            using (Control p = (Control)Activator.CreateInstance(typeof(BasePanel).Assembly.GetType("SyvoRa.Panels.BranchAddBranchPanel"), form))
            {
                var shown = p.Controls.Cast<Control>().Where(c => c.Visible).ToList();
                // Six buttons stay visible once the at-cursor button is hidden.
                Assert.Equal(6, shown.Count);
                // Every visible control is checked against every other one, so any pair of
                // overlapping bounds fails the test.
                Assert.DoesNotContain(shown, a => shown.Any(c => c != a && c.Bounds.IntersectsWith(a.Bounds)));
            }
        }

        /// <summary>A resource renamed in the document's task popup is shown under its new name in the list beside it.</summary>
        [Fact]
        public void RenamedResourceIsRedrawnAndKeepsItsAssignments()
        {
            using (DocumentForm form = NewForm())
            {
                DocumentTaskSettingsPanel tasks = Open<DocumentTaskSettingsPanel>(F<DocumentRibbon>(form, "documentRibbon1"), "buttonItemTaskSettings");
                Call(tasks, "buttonAdd_Click");
                ListBox list = F<ListBox>(F<ResourcesListControl>(tasks, "listControl"), "list");
                // The added resource is the first in the list, and it is selected so the edit
                // control shows it.
                list.SelectedIndex = 0;
                // The resource is assigned to the root, as the branch task panel's list does it.
                form.GetCurrentMap().Root().EnclosedTextArea().TryToSelect();
                var assign = new ResourceAssignListControl();
                // A list of its own, not shown in any popup, stands in for the branch task panel's
                // list and reads the map's selected branch.
                assign.SetMap(form.GetCurrentMap());
                // Ticking the first entry assigns the resource to the selected root.
                F<CheckedListBox>(assign, "list").SetItemChecked(0, true);
                bool redrawn = false;
                // Any invalidation of the list counts as a redraw.
                list.Invalidated += delegate { redrawn = true; };
                Application.DoEvents();
                // Typing the new name into the edit control renames the resource in the document
                // straight away.
                F<TextBox>(F<ResourceEditControl>(tasks, "resourceEditControl1"), "name").Text = "Ann";
                Assert.Equal("Ann", (string)((NMResource)form.GetMapsDocument().Resources().ObjectAtIndex(0)).Name());
                Assert.True(redrawn);
                // Loading the map again shows the assignment survived the rename.
                assign.SetMap(form.GetCurrentMap());
                Assert.True(F<CheckedListBox>(assign, "list").GetItemChecked(0));
                // Undoing the rename gives the old name back with its assignment.
                Application.DoEvents();
                form.GetMapsDocument().UndoManager().Undo();
                // The undo gives back the old name, and the check below shows the assignment is
                // still there.
                Assert.Equal("Resource 1", (string)((NMResource)form.GetMapsDocument().Resources().ObjectAtIndex(0)).Name());
                assign.SetMap(form.GetCurrentMap());
                Assert.True(F<CheckedListBox>(assign, "list").GetItemChecked(0));
            }
        }

        static void BarItems(BranchRibbon ribbon, out NMPopupButtonItem[] popups, out BranchImageRibbonPanel picture)
        {
            // Only items directly on the ribbon's RibbonBar controls are gathered; their sub items
            // are left out.
            var items = ribbon.Controls.OfType<RibbonBar>().SelectMany(bar => bar.Items.Cast<BaseItem>()).ToList();
            popups = items.OfType<NMPopupButtonItem>().ToArray();
            foreach (ControlContainerItem c in items.OfType<ControlContainerItem>())
                typeof(ControlContainerItem).GetMethod("LoadHosted", Any).Invoke(c, null);
            // Exactly one hosted control must be the branch picture panel, or Single throws.
            picture = items.OfType<ControlContainerItem>().Select(c => c.Control).OfType<BranchImageRibbonPanel>().Single();
        }

        [Fact]
        public void GraphicTabShapesFillsStrokesAndOrdersAttachments()
        {
            using (DocumentForm form = NewForm())
            {
                GraphicRibbon ribbon = F<GraphicRibbon>(form, "graphicRibbon1");
                NMMap map = form.GetCurrentMap();
                NMMapBranch b = AddChild(form, map.Root());
                NMHelper.AddAttachedGraphic(map, GRAPHIC_CLASS.GRAPHIC_RECTANGLE, new SizeF());
                b.EnclosedTextArea().TryToSelect();
                NMHelper.AddAttachedGraphic(map, GRAPHIC_CLASS.GRAPHIC_OVAL, new SizeF());
                // Both attached graphics hang on b, the rectangle first.
                Assert.Equal(2u, b.LinkedGraphics().Count());
                NMGraphic rect = (NMGraphic)b.LinkedGraphics().ObjectAtIndex(0);
                map.RemoveAllSelectedGraphics();
                // The rectangle alone is selected, so every graphic tab change below goes to it.
                rect.TryToSelect();

                F<CheckBox>(Open<GraphicShapePanel>(ribbon, "buttonShape"), "checkRoundedRectCorner").Checked = true;
                // The rounded corner box sets corner mode 1 on the rectangle.
                Assert.Equal(1, rect.CornerMode());
                GraphicFillPanel fill = Open<GraphicFillPanel>(ribbon, "buttonFill");
                F<CheckBox>(fill, "checkDrawFill").Checked = false;
                Assert.False(rect.DrawsFill());
                // A solid line is a style too: the style box is there to change it.
                GraphicLinePanel line = Open<GraphicLinePanel>(ribbon, "buttonStroke");
                LineDropBox lineStyle = F<LineDropBox>(line, "lineStyleBox");
                // The style box stays enabled even while the line is solid, so a solid line can
                // still be changed.
                Assert.True(lineStyle.Enabled);
                lineStyle.SelectedLine = NM_LINE.STRAIGHT;
                Assert.Equal((int)NM_LINE.STRAIGHT, rect.StrokeStyle());

                Click(F<ButtonItem>(ribbon, "buttonBringFront"));
                // Bringing the rectangle to the front moves it to the last of the two places in
                // the attached list.
                Assert.Same(rect, b.LinkedGraphics().ObjectAtIndex(1));
                Click(F<ButtonItem>(ribbon, "buttonSendToBack"));
                // Sending it to the back returns it to index 0.
                Assert.Same(rect, b.LinkedGraphics().ObjectAtIndex(0));
            }
        }

        [Fact]
        public void AppearanceTabFollowsTheSelectionAndStylesLinkLines()
        {
            using (DocumentForm form = NewForm())
            {
                AppearanceRibbon ribbon = F<AppearanceRibbon>(form, "appearanceRibbon1");
                NMMap map = form.GetCurrentMap();
                NMMapBranch a = AddChild(form, map.Root()), b = AddChild(form, map.Root());
                // The tab comes up after the branch was selected, and shows it.
                Assert.False(ribbon.IsHandleCreated);
                IntPtr h = ribbon.Handle;
                // The inherit-fill box is enabled, because a branch was selected before the tab's
                // handle was made.
                Assert.True(F<CheckBoxItem>(ribbon, "checkInheritFill").Enabled);
                Assert.True(F<LineDropBox>(ribbon, "lineStyle").Enabled);
                F<LineDropBox>(ribbon, "lineStyle").SelectedLine = NM_LINE.LineSegmented_Uniform;
                // The style picked on the tab goes to b, the last branch added and so the one
                // selected.
                Assert.Equal((int)NM_LINE.LineSegmented_Uniform, b.MainGraphic().StrokeStyle());

                NMLinkLine link = map.PublicCreateLinkLineFromBranchToBranch(a, b);
                map.RemoveAllSelectedGraphics();
                link.TryToSelect();
                LinkLineAppearancePanel panel = Open<LinkLineAppearancePanel>(ribbon, "buttonLinkLine");
                SelectedLinkLineColorControl colour = panel.Controls.OfType<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>())).OfType<SelectedLinkLineColorControl>().Single();
                // The link's colour popup shows the link's own colour mode.
                Assert.Equal(link.ColorMode(), (int)colour.ColorSetting);
                Assert.True(F<RadioButton>(colour, "radioLinkStartColor").Checked);
                F<RadioButton>(colour, "radioLinkEndColor").Checked = true;
                // Choosing the end colour stores the end branch mode on the link.
                Assert.Equal((int)NMLinkLine.NM_COLOR_MODE.END_BRANCH, link.ColorMode());
                LinkLineArrows arrows = panel.Controls.OfType<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>())).OfType<LinkLineArrows>().Single();
                F<CheckBox>(arrows, "checkArrowAtStart").Checked = !F<CheckBox>(arrows, "checkArrowAtStart").Checked;
                // The start arrow box follows the link: ticked exactly when the link has a start
                // arrow style other than 0.
                Assert.Equal(F<CheckBox>(arrows, "checkArrowAtStart").Checked, link.StartArrowStyle() != 0);
            }
        }

        [Fact]
        public void ToolsTabTogglesHelperWindowsAndSnapLines()
        {
            using (DocumentForm form = NewForm())
            {
                ToolsRibbon ribbon = F<ToolsRibbon>(form, "toolsRibbon1");
                ButtonItem navigator = F<ButtonItem>(ribbon, "buttonNavigator"), snap = F<ButtonItem>(ribbon, "buttonSnapLines");
                Click(navigator);
                Assert.True(form.NavigatorWindow.Visible);
                // The button's checked state follows the navigator window.
                Assert.True(navigator.Checked);
                Click(navigator);
                Assert.False(form.NavigatorWindow.Visible);
                Assert.False(navigator.Checked);
                // Snap lines are a static setting; the second click returns it to its starting
                // value so other tests see it unchanged.
                bool was = NMRuntime.SnapLines;
                Click(snap);
                Assert.Equal(!was, NMRuntime.SnapLines);
                Assert.Equal(!was, snap.Checked);
                Click(snap);
            }
        }

        /// <summary>Underline and strike-through set on the text being edited stay with the branch and its file.</summary>
        [Fact]
        public void TextTabStylesTheEditedBranchText()
        {
            using (DocumentForm form = NewForm())
            {
                NMMapBranch b = AddChild(form, form.GetCurrentMap().Root());
                form.CurrentView.StartEditing();
                TextRibbonPanel text = F<TextRibbonPanel>(form, "textRibbonPanel1");
                Assert.NotNull(text.TextView);
                text.TextView.ReplaceSelection("Hello");
                // The five characters typed are selected, so the bold, underline and strike-out
                // below apply to all of them.
                text.TextView.Select(0, 5);
                text.Bold = true;
                text.CurrentUnderline = 1;
                text.CurrentStrikeout = 1;
                // Editing stops before the save, so the styled text is kept on the branch.
                form.CurrentView.StopEditing();

                NMMapsDoc back = SaveAndLoad(form.GetMapsDocument());
                // The reloaded branch is the root's first child of the first map, where AddChild
                // put it.
                NMMapBranch again = (NMMapBranch)((NMMap)back.Maps().ObjectAtIndex(0)).Root().Children().ObjectAtIndex(0);
                // FontOf is a non-public static method of MapLayout, found by name in the assembly
                // that holds NovaView. The font it gives back is disposed after the check.
                using (Font f = (Font)typeof(NovaView).Assembly.GetType("MineTro.GUI.MapLayout").GetMethod("FontOf", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { again.EnclosedTextArea() }))
                    Assert.Equal(FontStyle.Bold | FontStyle.Underline | FontStyle.Strikeout, f.Style);
            }
        }

        static NMMapsDoc SaveAndLoad(NMMapsDoc doc)
        {
            // A unique temp file per call; it is deleted in finally even when the save or load
            // fails.
            string file = Path.Combine(Path.GetTempPath(), "ribbon-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                Assert.Equal(NMFileIOSaveCode.SAVE_SUCCESSFUL, doc.SaveToFile(file));
                NMFileIOLoadCode code;
                // The load code is not checked; the callers check the document they get back.
                return NMMapsDoc.LoadFromFile(file, out code);
            }
            finally { File.Delete(file); }
        }

        /// <summary>The connection style chosen on the Appearance tab is the one the map draws.</summary>
        [Fact]
        public void AppearanceTabConnectionStyleIsDrawn()
        {
            using (DocumentForm form = NewForm())
            {
                NMMap map = form.GetCurrentMap();
                NMMapBranch b = AddChild(form, map.Root());
                // The branch becomes a rectangle so its connection is drawn to a shape.
                b.PublicChangeToBranchType((int)GRAPHIC_CLASS.GRAPHIC_RECTANGLE);
                // The ink of the drawn map: a dotted connection leaves less than a solid one.
                Func<int> inked = () => { using (Bitmap bmp = Map2Image.ToBitmap(map)) return Enumerable.Range(0, bmp.Width * bmp.Height).Sum(i => { Color c = bmp.GetPixel(i % bmp.Width, i / bmp.Width); return 765 - c.R - c.G - c.B; }); };
                int solid = inked();
                F<LineDropBox>(F<AppearanceRibbon>(form, "appearanceRibbon1"), "connectionLineStyle").SelectedLine = NM_LINE.LineSegmented_Uniform;
                // The style chosen on the tab is stored on b's connection graphic.
                Assert.Equal((int)NM_LINE.LineSegmented_Uniform, b.ConnectionGraphic().StrokeStyle());
                // A dotted connection leaves less ink on the drawn map than the solid one measured
                // before.
                Assert.True(inked() < solid);
            }
        }
    }
}
