/*
 * Edits the corner shape of selected map graphics and hosts a LinkLineArrows control. OnSet reads
 * the current map selection and sets the rounded-corner checkbox (checked, unchecked or
 * indeterminate) and the radius track. It sets ignoreChange meanwhile so those assignments do not
 * trigger edits. The checkbox and track handlers apply their value to each selected graphic
 * contained in its own branch's LinkedGraphics. The radius is also stored as the preference value
 * that OnSet falls back to.
 */
namespace SyvoRa.Panels
{
    using GNUstep.Foundation;
    using MineTro.Datas;
    using MineTro.GUI;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class GraphicShapePanel : BasePanel
    {
        private IContainer components;
        private CheckBox checkRoundedRectCorner;
        /// <summary>
        /// True while OnSet fills the controls; both change handlers return early while it is set.
        /// </summary>
        private bool ignoreChange;
        private Label label1;
        private Panel panelRectangle;
        private TrackText trackRoundRectRadius;
        private LinkLineArrows linkLineArrows1;

        public GraphicShapePanel(IUIContext context) : base(context)
        {
            this.InitializeComponent();
            // Loads the initial control state from whatever is selected when the panel is built.
            this.OnSet();
            this.linkLineArrows1.Context = context;
        }

        private void checkRoundedRectCorner_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.ignoreChange)
            {
                NMMap map = base.GetMap();
                if (map != null)
                {
                    foreach (NMGraphic graphic in map.SelectedGraphics())
                    {
                        // Only graphics held in their branch's LinkedGraphics list are changed;
                        // the rest of the selection is skipped.
                        if (graphic.Branch().LinkedGraphics().ContainsObject(graphic))
                        {
                            // Corner mode 1 is the value OnSet treats as rounded.
                            graphic.PublicSetCornerMode(this.checkRoundedRectCorner.Checked ? 1 : 0);
                        }
                    }
                    // Rereads the selection so the checkbox and track reflect the stored modes;
                    // for example, unchecking leaves the radius track disabled.
                    this.OnSet();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GraphicShapePanel));
            this.panelRectangle = new Panel();
            this.label1 = new Label();
            this.checkRoundedRectCorner = new CheckBox();
            this.trackRoundRectRadius = new TrackText();
            this.linkLineArrows1 = new LinkLineArrows();

            this.panelRectangle.SuspendLayout();
            base.SuspendLayout();

            // panelRectangle
            this.panelRectangle.Controls.Add(this.trackRoundRectRadius);
            this.panelRectangle.Controls.Add(this.label1);
            this.panelRectangle.Controls.Add(this.checkRoundedRectCorner);
            resources.ApplyResources(this.panelRectangle, "panelRectangle");
            this.panelRectangle.Name = "panelRectangle";

            // label1
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";

            // checkRoundedRectCorner
            resources.ApplyResources(this.checkRoundedRectCorner, "checkRoundedRectCorner");
            this.checkRoundedRectCorner.Name = "checkRoundedRectCorner";
            this.checkRoundedRectCorner.UseVisualStyleBackColor = true;
            this.checkRoundedRectCorner.CheckedChanged += new System.EventHandler(this.checkRoundedRectCorner_CheckedChanged);
            
            // trackRoundRectRadius
            resources.ApplyResources(this.trackRoundRectRadius, "trackRoundRectRadius");
            this.trackRoundRectRadius.Maximum = new decimal(new int[]{50, 0, 0, 0});
            this.trackRoundRectRadius.MaxMarkers = 11;
            this.trackRoundRectRadius.Minimum = new decimal(new int[]{1, 0, 0, 0});
            this.trackRoundRectRadius.Name = "trackRoundRectRadius";
            this.trackRoundRectRadius.Precision = 0;
            this.trackRoundRectRadius.Value = new decimal(new int[]{10, 0, 0, 0});
            this.trackRoundRectRadius.ValueChanged += new System.EventHandler(this.trackRoundRectRadius_ValueChanged);

            // linkLineArrows1
            resources.ApplyResources(this.linkLineArrows1, "linkLineArrows1");
            this.linkLineArrows1.BackColor = System.Drawing.Color.Transparent;
            this.linkLineArrows1.Name = "linkLineArrows1";

            // GraphicShapePanel
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.linkLineArrows1);
            this.Controls.Add(this.panelRectangle);
            this.Name = "GraphicShapePanel";
            this.panelRectangle.ResumeLayout(false);
            this.panelRectangle.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public override void OnSet()
        {
            this.linkLineArrows1.OnSet();
            this.ignoreChange = true;
            try
            {
                // flag stays true while every considered graphic has corner mode 1, and flag2
                // while none has it; flag3 stays true while all considered corner amounts match,
                // with num holding the first amount and -1 meaning none read yet.
                bool flag = true;
                bool flag2 = true;
                float num = -1f;
                bool flag3 = true;
                bool flag4 = false;
                NMMap map = base.GetMap();
                NSArray array = (map != null) ? map.SelectedGraphics() : null;
                if (array == null)
                {
                    // An empty array lets the loop below run zero times when there is no map or
                    // selection, leaving both flag and flag2 true.
                    array = new NSArray();
                    array.Init();
                }
                foreach (NMGraphic graphic in array)
                {
                    if (!flag4 && graphic.Branch().LinkedGraphics().ContainsObject(graphic))
                    {
                        flag4 = true;
                    }
                    // Since flag4 becomes true for any linked graphic, this test reduces to:
                    // linked in its branch and an NMRectangle.
                    if (flag4 && (graphic.Branch().LinkedGraphics().ContainsObject(graphic) && (graphic is NMRectangle)))
                    {
                        if (graphic.CornerMode() == 1)
                        {
                            flag2 = false;
                        }
                        else
                        {
                            flag = false;
                        }
                        if (num == -1f)
                        {
                            num = graphic.CornerAmount();
                        }
                        else if (num != graphic.CornerAmount())
                        {
                            flag3 = false;
                        }
                    }
                }
                // Both flags true means no linked rectangle was seen, so the whole rectangle
                // section is disabled. Example: one rounded and one square rectangle clear both
                // flags and produce the indeterminate state.
                if (flag2 && (flag == true))
                {
                    this.panelRectangle.Enabled = false;
                }
                else
                {
                    this.panelRectangle.Enabled = true;
                    if (flag)
                    {
                        this.checkRoundedRectCorner.Checked = true;
                        this.trackRoundRectRadius.Enabled = true;
                    }
                    else if (flag2)
                    {
                        this.checkRoundedRectCorner.Checked = false;
                        this.trackRoundRectRadius.Enabled = false;
                    }
                    else
                    {
                        this.checkRoundedRectCorner.CheckState = CheckState.Indeterminate;
                        this.trackRoundRectRadius.Enabled = true;
                    }
                }
                // A shared radius is shown only when at least one rounded rectangle exists; for
                // example, amounts 8 and 12 clear flag3, so the stored preference is shown
                // instead.
                if (flag3 && !flag2)
                {
                    this.trackRoundRectRadius.Value = (decimal) num;
                }
                else
                {
                    this.trackRoundRectRadius.Value = (decimal) NMPreferences.cls_RectCornerAmount();
                }
            }
            finally
            {
                this.ignoreChange = false;
            }
            
        }

        private void trackRoundRectRadius_ValueChanged(object sender, EventArgs e)
        {
            if (!this.ignoreChange)
            {
               NMMap map = base.GetMap();
                if (map != null)
                {
                    foreach (NMGraphic graphic in map.SelectedGraphics())
                    {
                        if (graphic.Branch().LinkedGraphics().ContainsObject(graphic))
                        {
                            graphic.PublicSetCornerAmount((float) this.trackRoundRectRadius.Value);
                        }
                    }
                    // Stores the radius as the preference that OnSet shows when the selection has
                    // no single shared value.
                    NMPreferences.cls_SetRectCornerAmount((float) this.trackRoundRectRadius.Value);
                }
            }
        }
    }
}
