/*
 * Implements a vertical opacity slider where the top of the inner area is 100 percent opacity and
 * the bottom is 0. Painting copies a cached bitmap, a checkerboard under a gradient of the
 * selected color, then draws two triangle markers. Color or size changes drop the cache. Mouse
 * presses and drags turn the pointer's Y into the color's alpha and raise SelectedOpacityChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using MineTro.Utils.Drawing;

namespace ZendeRel.Controls
{
    public partial class ColorOpacitySlider : UserControl
    {
        /// <summary>
        /// Background and gradient rendered at the control's size on first paint; null means
        /// OnPaint must rebuild it.
        /// </summary>
        private Bitmap _backgroundRenderBitmap;

        private HsvaColor _color;
        /// <summary>
        /// Marker position as a percentage, 0 to 100, kept unrounded while the alpha receives a
        /// truncated value.
        /// </summary>
        private float _selectedOpacity = 0f;

        private bool _isTracking = false;
        private int _borderSize = 8;

        public ColorOpacitySlider()
        {
            this.InitializeComponent();
            // Puts the marker at the top, full opacity, until SelectedColor is assigned.
            _selectedOpacity = 100;
        }

        private Rectangle GetInnerRectangle()
        {
            return new Rectangle(_borderSize, _borderSize, Width - _borderSize * 2, Height - _borderSize * 2);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_backgroundRenderBitmap == null)
            {
                _backgroundRenderBitmap = new Bitmap(Size.Width, Size.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                using (Graphics g2 = Graphics.FromImage(_backgroundRenderBitmap))
                {
                    g2.CompositingQuality = CompositingQuality.HighQuality;
                    DrawBackground(g2);
                    DrawGradient(g2);
                }
            }
            e.Graphics.DrawImageUnscaled(_backgroundRenderBitmap, 0, 0);
            DrawSelectionMarker(e.Graphics);

            base.OnPaint(e);
        }

        private void DrawSelectionMarker(Graphics g)
        {
            GraphicsContainer cont = g.BeginContainer();
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.CompositingQuality = CompositingQuality.HighQuality;
            // Inverts so 100 lands at the top; with Height 190 the inner height is 174, and 75
            // percent gives 0.25 * 174 = 43.5, clamped to 1 through 174.
            float opacity = 100 - _selectedOpacity;
            float opacityT = opacity / 100;
            float pixel = opacityT * GetInnerRectangle().Height;
            pixel = Math.Max(1, pixel);
            pixel = Math.Min(GetInnerRectangle().Height, pixel);

            int size = _borderSize + 2;

            // Each triangle has its base on the control's edge and its tip pointing inward; at
            // pixel 43 with size 10 the left one spans y 46 to 56, tip at x 10, y 51.
            Point p1 = new Point(0, (int)pixel - size / 2 + _borderSize);
            Point p2 = new Point(size, (int)pixel + _borderSize);
            Point p3 = new Point(0, (int)pixel + size / 2 + _borderSize);

            g.FillPolygon(Brushes.Black, new Point[] { p1, p2, p3 });

            p1 = new Point(Width, (int)pixel - size / 2 + _borderSize);
            p2 = new Point(Width - size, (int)pixel + _borderSize);
            p3 = new Point(Width, (int)pixel + size / 2 + _borderSize);

            g.FillPolygon(Brushes.Black, new Point[] { p1, p2, p3 });
            g.EndContainer(cont);
        }

        private void DrawBackground(Graphics g)
        {
            using (Brush b = new HatchBrush(HatchStyle.LargeCheckerBoard, Color.White, Color.Black))
            {
                g.FillRectangle(b, GetInnerRectangle());
            }
        }

        private void DrawGradient(Graphics g)
        {
            Rectangle fillRect = GetInnerRectangle();
            // The gradient fades from the color at full alpha to transparent, so the checkerboard
            // shows more towards the bottom.
            Color topColor = Color.FromArgb(255, SelectedColor);
            fillRect = new Rectangle(fillRect.Location.X, fillRect.Location.Y - 1, fillRect.Width, fillRect.Height);
            Point topP = new Point(0, fillRect.Width / 2);
            Point bottomP = new Point(fillRect.Height, fillRect.Width / 2);
            using (LinearGradientBrush lb = new LinearGradientBrush(fillRect, topColor, Color.Transparent, LinearGradientMode.Vertical))
            {
                g.FillRectangle(lb, fillRect);
            }
        }

        /// <summary>
        /// Selects a new color outside the control
        /// </summary>
        public HsvaColor SelectedColor
        {
            get { return _color; }
            set
            {
                _color = value;
                // Alpha 128 gives about 50.2 percent; the cache is dropped because the gradient
                // depends on the color.
                _selectedOpacity = ((float)((float)value.Alpha / (float)255)) * 100;
                SetDirtyAndInvalidate();
            }
        }

        /// <summary>
        /// Gets or sets the opacity of the current color
        /// </summary>
        public float Opacity
        {
            get { return _color.Alpha / (float)255 * 100.0f; }
            private set
            {
                // Replaces only the alpha, for example 75 becomes (int)191.25 = 191.
                _color = Color.FromArgb((int)(value / 100 * 255), _color);
                this.FireSelectedOpacityChangedEvent();
                this.Invalidate();
            }
        }

        void GrabOpacity(Point mouseLocation)
        {
            // With inner height 174, Y 51 gives 43 / 174 * 100 ≈ 24.7, so the marker gets 75.3 and
            // the alpha uses 75; positions outside the inner area clamp to the ends.
            float op = mouseLocation.Y - _borderSize;
            op = (op / (float)this.GetInnerRectangle().Height) * 100f;
            op = Math.Max(op, 0);
            op = Math.Min(op, 100);
            op = 100 - op;

            _selectedOpacity = op;
            Opacity = (int)op;
        }

        private void ColorOpacityPicker_MouseDown(object sender, MouseEventArgs e)
        {
            _isTracking = true;
            GrabOpacity(e.Location);

        }

        private void ColorOpacityPicker_MouseUp(object sender, MouseEventArgs e)
        {
            _isTracking = false;
            // Applies the release position before tracking ends.
            GrabOpacity(e.Location);
        }

        private void ColorOpacityPicker_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isTracking)
            {
                GrabOpacity(e.Location);
            }
        }

        public void Dispose()
        {
            if (_backgroundRenderBitmap != null)
            {
                _backgroundRenderBitmap.Dispose();
            }
            base.Dispose();
        }

        private void SetDirtyAndInvalidate()
        {
            if (_backgroundRenderBitmap != null)
            {
                // Nulling makes the next OnPaint rebuild the bitmap at the current size and color.
                _backgroundRenderBitmap.Dispose();
                _backgroundRenderBitmap = null;
            }
            this.Invalidate();
        }

        private void ColorOpacityPicker_SizeChanged(object sender, EventArgs e)
        {
            SetDirtyAndInvalidate();
        }

        public event EventHandler<SelectedOpacityChangedEventArgs> SelectedOpacityChanged;

        private void FireSelectedOpacityChangedEvent()
        {
            if (SelectedOpacityChanged != null)
            {
                SelectedOpacityChanged(this, new SelectedOpacityChangedEventArgs(_color.Alpha));
            }
        }
    }

    public class SelectedOpacityChangedEventArgs : EventArgs
    {

        private float _alpha;
        public SelectedOpacityChangedEventArgs(float alpha)
        {
            _alpha = alpha;
        }

        public int Opacity
        {
            // Truncates, so alpha 191 reports 74.
            get { return (int)(_alpha / (float)255 * 100); }
        }

        public int Alpha
        {
            get { return (int)_alpha; }
        }
    }
}
