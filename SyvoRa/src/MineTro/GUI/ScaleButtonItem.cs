/*
 * A drop-down button whose sub-items are fixed percent scales, followed by a fit entry in its own
 * group. A scale item stores its percent in Tag and sets SelectedScale on click; the fit entry
 * only raises FitAction.
 */
using System;
using DevComponents.DotNetBar;

namespace MineTro.GUI
{
    /// <summary>
    /// A drop-down of scales in percent plus a fit entry (FitText). Picking a scale sets
    /// SelectedScale and raises SelectedScaleChanged; the fit entry raises FitAction.
    /// </summary>
    public class ScaleButtonItem : ButtonItem
    {
        static readonly int[] scales = { 10, 25, 50, 75, 100, 125, 150, 200, 300, 400, 500 };
        readonly ButtonItem fit = new ButtonItem();
        /// <summary>
        /// Starts at 100 percent.
        /// </summary>
        float selectedScale = 100;

        public event EventHandler FitAction;
        public event EventHandler SelectedScaleChanged;

        public ScaleButtonItem()
        {
            foreach (int scale in scales)
            {
                ButtonItem item = new ButtonItem();
                item.Text = scale + "%";
                item.Tag = scale;
                // The clicked item's Tag is unboxed back to its int percent.
                item.Click += delegate(object sender, EventArgs e) { SelectedScale = (int)((ButtonItem)sender).Tag; };
                SubItems.Add(item);
            }
            fit.BeginGroup = true;
            fit.Click += delegate { if (FitAction != null) FitAction(this, EventArgs.Empty); };
            SubItems.Add(fit);
        }

        public string FitText
        {
            get { return fit.Text; }
            set { fit.Text = value; }
        }

        public float SelectedScale
        {
            get { return selectedScale; }
            set
            {
                // Raises SelectedScaleChanged on every set, even when the value is unchanged.
                selectedScale = value;
                if (SelectedScaleChanged != null)
                    SelectedScaleChanged(this, EventArgs.Empty);
            }
        }
    }
}
