/*
 * Carries the drawing and analysis context for laying out one line of text: a MultiGraphics
 * wrapper, the script settings, the font cache and the DocumentUI, plus a lazily built text brush
 * and lazily analyzed runs for the current line. The three constructors differ in where the
 * Graphics comes from. It is either supplied by the caller and not owned, created from a control
 * and owned (taking a ScrollView's page unit), or created over an image and owned (ClearType
 * quality). Dispose releases the wrapper, the underlying Graphics only when owned, and the cached
 * brush. Setting Line or TextColor drops the caches built from it, so the next read of Runs or
 * TextBrush rebuilds them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using NScribe;
using ZendeRel.Controls;

namespace ZendeRel.Text
{
    public class ScriptAnalysisEventArgs: EventArgs, IDisposable
    {
        /// <summary>Graphics object on which we're rendering.</summary>
        private bool graphicsOwner;
        public readonly MultiGraphics Graphics;

        /// <summary>Settings for the script analyzer.</summary>
        public readonly ScriptSettings Settings;

        public readonly FontCache FontCache;

        public readonly DocumentUI DocumentUI;

        public bool ApplyLogicalWidth;

        public ScriptAnalysisEventArgs(System.Drawing.Graphics gr, DocumentUI docUI)
        {
            // The caller keeps ownership of gr, so Dispose will leave it open.
            this.graphicsOwner = false;
            Graphics = new MultiGraphics(gr);
            Graphics.Printing = docUI.Printing;
            Settings = docUI.Settings;
            this.FontCache = docUI.FontCache;
            this.DocumentUI = docUI;
        }

        public ScriptAnalysisEventArgs(Control ctrl, DocumentUI docUI)
        {
            this.graphicsOwner = true;
            Graphics gr = ctrl.CreateGraphics();
            // Taking the view's page unit keeps measurements on this Graphics in the same units
            // the view paints in.
            if (ctrl is ScrollView)
                gr.PageUnit = ((ScrollView) ctrl).PageUnit;

            Graphics = new MultiGraphics(gr);
            Graphics.Printing = docUI.Printing;
            Settings = docUI.Settings;
            this.FontCache = docUI.FontCache;
            this.DocumentUI = docUI;
        }

        public ScriptAnalysisEventArgs(System.Drawing.Image img, DocumentUI docUI)
        {
            this.graphicsOwner = true;
            // The Graphics is created here over the image, so this object owns it.
            Graphics = new MultiGraphics(System.Drawing.Graphics.FromImage(img));
            Graphics.Printing = docUI.Printing;
            Graphics.FontQuality = NScribe.FontQuality.ClearType;
            Settings = docUI.Settings;
            this.FontCache = docUI.FontCache;
            this.DocumentUI = docUI;
        }

        #region IDisposable Members

        public void Dispose()
        {
            // The wrapper is disposed first, then the underlying Graphics, and only if this object
            // created it.
            this.Graphics.Dispose();
            if (this.graphicsOwner)
                this.Graphics.Graphics.Dispose();
            if (textBrush != null)
                textBrush.Dispose();
            textBrush = null;
        }

        #endregion

        /// <summary>Color of the rendered text.</summary>
        Color textColor;
        public Color TextColor 
        {
            get
            {
                return textColor;
            }
            set
            {
                // Setting the same color keeps the cached brush.
                if (textColor.Equals(value))
                    return;

                textColor = value;

                // Dropping the brush makes the next TextBrush read build one in the new color.
                if (textBrush != null)
                    textBrush.Dispose();
                textBrush = null;
            }
        }

        /// <summary>Brush cache.</summary>
        SolidBrush textBrush = null;
        public Brush TextBrush
        {
            get
            {
                if (textBrush == null)
                {
                    Color c = this.TextColor;
                    // An unset color (Color.Empty) falls back to black.
                    if (c == Color.Empty)
                        c = Color.Black;
                    textBrush = new SolidBrush(c);
                }
                return textBrush;
            }
        }

        public float Tail;

        /// <summary>Current line.</summary>
        LineRun line;
        public LineRun Line
        {
            get
            {
                return line;
            }
            set
            {
                // The comparison is by reference, so assigning the same line again keeps the
                // analyzed runs.
                if (line == value)
                    return;
                line = value;
                // Both run caches belong to the previous line and are rebuilt or reassigned for
                // the new one.
                runs = null;
                visiRuns = null;
            }
        }

        /// <summary>Runs obtained by analyzing the line.</summary>
        ScriptRun[] runs;
        public ScriptRun[] Runs
        {
            get
            {
                if (runs == null)
                {
                    // One ScriptRun is built per LogicalSummary entry, each converted with this
                    // object as its context.
                    runs = new ScriptRun[line.LogicalSummary.Length];
                    for (int i = 0 ; i < runs.Length ; i++)
                    {
                        ScriptRun run = line.LogicalSummary[i].ToRun(this);
                        runs[i] = run;
                        if (run.ControlRun)
                        {
                            // A control run's width is the sum of its advances, so advances 3, 4
                            // and 5 give 12.
                            run.Width = 0;
                            for (int j = 0 ; j < run.Advances.Length ; j++)
                                run.Width += run.Advances[j];
                        }
                        // This check comes after the control-run sum, so an embedded object's
                        // graphic width wins.
                        if (run.DocObject != null)
                            run.Width = run.DocObject.Graphic.Size.Width;
                    }
                }
                return runs;
            }
            set
            {
                // An assigned array replaces the lazily built one until Line changes.
                runs = value;
            }
        }

        /// <summary>Runs obtained by analyzing the line and coalescing in visual
        /// order.</summary>
        ScriptRun[] visiRuns;
        /// <summary>
        /// Write-only here. The stored array is cleared whenever Line changes.
        /// </summary>
        public ScriptRun[] VisiRuns
        {
            set
            {
                visiRuns = value;
            }
        }

        public SizedArray<ScriptItem> sItems = new SizedArray<ScriptItem>();
    }
}
