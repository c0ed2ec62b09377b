using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZendeRel.Controls
{
    /// <summary>
    /// A tool window that reports each move through Moving, where a handler may change the
    /// location (to snap it), and that can be turned on its side: a change of Orientation swaps
    /// its client width and height, so docked or flowing content lays out the other way.
    /// </summary>
    public class OrientableToolForm : ToolWindow
    {
        bool enableOrientation = true;
        Orientation orientation = Orientation.Horizontal;
        bool moving;

        public OrientableToolForm()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
        }

        public event EventHandler<MovingEventArgs> Moving;

        public bool EnableOrientation
        {
            get { return enableOrientation; }
            set { enableOrientation = value; }
        }

        public Orientation Orientation
        {
            get { return orientation; }
            set
            {
                if (!enableOrientation || orientation == value)
                    return;
                orientation = value;
                ClientSize = new Size(ClientSize.Height, ClientSize.Width);
            }
        }

        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
            if (moving || Moving == null)
                return;
            MovingEventArgs m = new MovingEventArgs(Location);
            Moving(this, m);
            if (m.Point != Location)
            {
                moving = true;
                try
                {
                    Location = m.Point;
                }
                finally
                {
                    moving = false;
                }
            }
        }
    }
}
