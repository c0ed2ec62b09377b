/*
 * Builds a table listing each distinct appearance style found in the current map, and lets the
 * user select every shape that has the chosen styles. The constructor walks the map tree once with
 * Collect, which turns each main graphic into a style text and groups graphics by that text. Table
 * rows and the styles list grow together, so a table row index is also an index into styles. The
 * button handler reads the selected rows, gathers their graphics and hands them to the current
 * view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MineTro.Datas;
using MineTro.GUI;
using MineTro.Resources;
using XPTable.Editors;

namespace SyvoRa.Panels
{
    /// <summary>
    /// Panel holding a table of styles and a "Select All" button. Its layout is built entirely in
    /// InitializeComponent.
    /// </summary>
    public class AppearanceStylePanel : BasePanel
    {
        XPTable.Models.Table tableStyles;
        private Button buttonSelectAll;
        private IContainer components;

        public AppearanceStylePanel(IUIContext context) : base(context)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            tableStyles.ColumnModel = new XPTable.Models.ColumnModel();
            tableStyles.ColumnModel.Columns.Add(new XPTable.Models.TextColumn() { Width = 230 });
            // The table model must exist before Collect runs, because Collect appends rows to it.
            tableStyles.TableModel = new XPTable.Models.TableModel();
            NMMap map = GetMap();
            // Without a map the table stays empty, and the button then selects nothing.
            if (map != null)
                Collect(map.Root());
        }

        /// <summary>
        /// The branches of each style: fill and line colours and line style of their shapes.
        /// </summary>
        readonly List<List<NMGraphic>> styles = new List<List<NMGraphic>>();
        /// <summary>
        /// Maps a style text to its index in styles and in the table rows.
        /// </summary>
        readonly Dictionary<string, int> rows = new Dictionary<string, int>();

        void Collect(NMMapBranch branch)
        {
            NMGraphic g = branch.MainGraphic();
            if (g != null)
            {
                // Stroke style 1 gives "dashed", 2 gives "dotted", and any other value gives
                // "solid". The line style is included even when no stroke is drawn.
                string style = string.Format("Fill {0}, line {1} {2}",
                    g.DrawsFill() ? ColorTranslator.ToHtml(g.InheritedFillColor()) : "none",
                    g.DrawsStroke() ? ColorTranslator.ToHtml(g.InheritedStrokeColor()) : "none",
                    g.StrokeStyle() == 1 ? "dashed" : g.StrokeStyle() == 2 ? "dotted" : "solid");
                int row;
                if (!rows.TryGetValue(style, out row))
                {
                    // A new style takes the next index, so it is added to styles and to the table
                    // in the same step.
                    rows[style] = row = styles.Count;
                    styles.Add(new List<NMGraphic>());
                    tableStyles.TableModel.Rows.Add(new XPTable.Models.Row(new string[] { style }));
                }
                styles[row].Add(g);
            }
            // Children are visited even when this branch has no main graphic. The walk is
            // depth-first, with parents before children.
            foreach (NMMapBranch child in branch.Children())
                Collect(child);
        }

        /// <summary>
        /// Selects the branches of the chosen styles.
        /// </summary>
        private void buttonSelectAll_Click(object sender, System.EventArgs e)
        {
            if (Context == null || Context.CurrentView == null)
                return;
            List<NMGraphic> selection = new List<NMGraphic>();
            // When no rows are selected, Select receives an empty array.
            foreach (int row in tableStyles.SelectedIndicies)
                selection.AddRange(styles[row]);
            Context.CurrentView.Select(selection.ToArray());
            OnWorkDone();
        }

        /// <summary>
        /// The designer container is disposed only on an explicit Dispose, not from the finalizer.
        /// The base then releases the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableStyles = new XPTable.Models.Table();
            this.buttonSelectAll = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.tableStyles)).BeginInit();
            this.SuspendLayout();
            // 
            // tableStyles
            // 
            this.tableStyles.AlternatingRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tableStyles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tableStyles.ColumnResizing = false;
            this.tableStyles.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.tableStyles.Location = new System.Drawing.Point(3, 3);
            this.tableStyles.Name = "tableStyles";
            this.tableStyles.Size = new System.Drawing.Size(254, 163);
            this.tableStyles.TabIndex = 0;
            this.tableStyles.TabStop = false;
            // 
            // buttonSelectAll
            // 
            this.buttonSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelectAll.AutoSize = true;
            this.buttonSelectAll.Location = new System.Drawing.Point(182, 172);
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.Size = new System.Drawing.Size(75, 23);
            this.buttonSelectAll.TabIndex = 1;
            this.buttonSelectAll.Text = "Select All";
            this.buttonSelectAll.UseVisualStyleBackColor = true;
            this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
            // 
            // AppearanceStylePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoSize = true;
            this.Controls.Add(this.buttonSelectAll);
            this.Controls.Add(this.tableStyles);
            this.Name = "AppearanceStylePanel";
            this.Size = new System.Drawing.Size(262, 200);
            ((System.ComponentModel.ISupportInitialize)(this.tableStyles)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
