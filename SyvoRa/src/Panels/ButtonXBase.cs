/*
 * Extends the DotNetBar button with small overlays painted after the base rendering. One overlay
 * is a popup triangle in the bottom-right corner; another is one of a delete cross, a green plus
 * or a rendering of a cursor. The Show* properties and DrawnCursorStyle store what to draw and
 * repaint on change, and OnPaint reads them to choose the overlays. The button reports no text,
 * and raises FilteredMouseUp only for releases inside its display rectangle.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using DevComponents.DotNetBar;

using MineTro.Utils.Drawing;

using Image = System.Drawing.Image;

namespace SyvoRa.Panels {
  public class ButtonXBase : ButtonX {
    #region Variable

    private bool _showPopupIndicator = false;
    private bool _showDeleteCross = false;
    private bool _showAddImage = false;
    private bool _showCursorIndicator = false;
    private bool _showCursorFullSize = false;

    private Cursor _cursorStyle = Cursors.Default;

    #endregion

    public ButtonXBase() {
      this.ColorTable = eButtonColor.OrangeWithBackground;
      this.Style = eDotNetBarStyle.Office2007;
    }

    /// <summary>
    /// Reads always yield an empty string, while writes still reach the base Text.
    /// </summary>
    public override string Text {
      get { return ""; }
      set { base.Text = value; }
    }

    protected override Size DefaultSize {
      get {
        return new Size(41, 40);
      }
    }

    public event EventHandler FilteredMouseUp;
    protected override void OnMouseUp(MouseEventArgs e) {
      base.OnMouseUp(e);

      // A release outside DisplayRectangle, such as after dragging off the button, raises no
      // FilteredMouseUp.
      if (DisplayRectangle.Contains(e.Location)) {
        if (FilteredMouseUp != null) {
          FilteredMouseUp(this, EventArgs.Empty);
        }
      }
    }

    protected override void OnPaint(PaintEventArgs e) {
      base.OnPaint(e);

      e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
      e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
      // The area shrinks by 2 in each direction; on the 41x40 default size this gives 39x38.
      Rectangle r = new Rectangle(0, 0, Width - 2, Height - 2);

      // The 6-pixel triangle sits in the bottom-right corner of r; for a 39x38 area its box runs
      // from (33,32) to (39,38).
      if (_showPopupIndicator) {
        int size = 6;
        Rectangle popupRectangle =
          new Rectangle(r.Right - size, r.Bottom - size, size, size);

        DrawPopupIndicator(e.Graphics, popupRectangle);
      }

      // Only one of these three overlays is drawn, with the cross before the plus and the plus
      // before the cursor; the popup indicator can appear alongside any of them.
      if (_showDeleteCross) {
        DrawDeleteCrossImage(e.Graphics, r);
      } else if (_showAddImage) {
        DrawAddImage(e.Graphics, r);
      } else if (_showCursorIndicator || _showCursorFullSize) {
        DrawCursorImage(e.Graphics, r);
      }
    }

    /// <summary>
    /// Draws a downward triangle from the two top corners to the bottom centre. A second, darker
    /// triangle is then drawn inset by one pixel, which leaves a lighter outline.
    /// </summary>
    private void DrawPopupIndicator(Graphics g, Rectangle triangleBounds) {
      // background - light color
      using (Brush b =
        new SolidBrush(Enabled ? Color.Gray : Color.LightGray)) {
        g.FillPolygon(b, new PointF[] {
          new PointF(triangleBounds.X, triangleBounds.Y),
          new PointF(triangleBounds.Right, triangleBounds.Top),
          new PointF(
            triangleBounds.Right - (float)triangleBounds.Width / 2, 
            triangleBounds.Bottom )} );

        // foreground - black color
        triangleBounds.Inflate(-1, -1);
        using (Brush b2 =
          new SolidBrush(Enabled ? Color.Black : Color.Gray)) {
          g.FillPolygon(b2, new PointF[] {
          new PointF(triangleBounds.X, triangleBounds.Y),
          new PointF(triangleBounds.Right, triangleBounds.Top),
          new PointF(
            triangleBounds.Right - (float)triangleBounds.Width / 2,
            triangleBounds.Bottom ) } );
        }
      }
    }

    /// <summary>
    /// Anchors the 18x18 cross to the bottom-right corner, one pixel in from the right edge;
    /// disabled buttons get a grayscale copy.
    /// </summary>
    private void DrawDeleteCrossImage(Graphics g, Rectangle bounds) {
      Image img = UIImages.RemoveCross;
      Size imageSize = new Size(18, 18);

      if ( !this.Enabled ) {
        img = GetGrayScaleImage( img );
      }

      g.DrawImage(
        img,
        bounds.Right - imageSize.Width - 1, bounds.Bottom - imageSize.Height,
        imageSize.Width, imageSize.Height );
    }

    /// <summary>
    /// Places the 18x18 plus 3 pixels in from the bottom-left corner, grayed the same way when
    /// disabled.
    /// </summary>
    private void DrawAddImage( Graphics g, Rectangle bounds ) {
      Image img = UIImages.GreenPlus;
      Size imageSize = new Size(18, 18);

      if ( !this.Enabled ) {
        img = GetGrayScaleImage( img );
      }

      g.DrawImage(
        img,
        bounds.Left + 3, bounds.Bottom - imageSize.Height - 3,
        imageSize.Width, imageSize.Height );
    }

    /// <summary>
    /// Full size takes the whole bounds; otherwise the cursor is an 18x18 badge.
    /// </summary>
    private void DrawCursorImage(Graphics g, Rectangle bounds) {
      Size imageSize = 
        ( ShowCursorFullSize ) ? bounds.Size : new Size(18, 18);

      // The cursor is first rendered at its native size and then cropped, so any empty margin does
      // not shrink the scaled image.
      // A cursor that does not know its size (Mono's stock cursors) is drawn at the system's.
      Size cursorSize = DrawnCursorStyle.Size.IsEmpty ? SystemInformation.CursorSize : DrawnCursorStyle.Size;
      using ( Bitmap w = 
        new Bitmap( cursorSize.Width, cursorSize.Height ) ) {
        using ( Graphics wg = Graphics.FromImage( w ) ) {
          wg.SmoothingMode = SmoothingMode.AntiAlias;
          wg.CompositingQuality = CompositingQuality.HighQuality;
          DrawnCursorStyle.Draw(
            wg, 
            new Rectangle(
              0, 0, 
              cursorSize.Width, cursorSize.Height ) );
        }

        using ( Bitmap i = MineTro.Utils.Drawing.Image.AutoCropBitmap( w ) ) {
          Rectangle r;
          // Indicator mode puts the badge bottom-right, like the delete cross. Otherwise the size
          // shrinks by 5 and is centred: a full-size 39x38 area gives 34x33 at (19-17, 19-16) =
          // (2,3).
          if ( ShowCursorIndicator ) {
            r = new Rectangle(
                bounds.Right - imageSize.Width - 1, 
                bounds.Bottom - imageSize.Height, 
                imageSize.Width, imageSize.Height );
          } else {
            imageSize.Width -= 5;
            imageSize.Height -= 5;
            r = new Rectangle(
              bounds.Width / 2 - imageSize.Width / 2, bounds.Height / 2 - imageSize.Height / 2 ,
              imageSize.Width, imageSize.Height );
          }
          MineTro.Utils.Drawing.Image.DrawSizedImage( g, i, r, PictureBoxSizeMode.Zoom );
        }
      }
    }

    private Image GetGrayScaleImage(Image img) {
      return MineTro.Utils.Drawing.Image.GetGrayScaleImage( img );
    }

    /// <summary>
    /// Each setter below returns early on an unchanged value, so reassigning the same value causes
    /// no repaint.
    /// </summary>
    public bool ShowPopupIndicator {
      get {
        return _showPopupIndicator;
      }

      set {
        if (_showPopupIndicator == value) {
          return;
        }

        _showPopupIndicator = value;
        Invalidate();
      }
    }

    public bool ShowDeleteCross {
      get {
        return _showDeleteCross;
      }

      set {
        if ( _showDeleteCross == value) {
          return;
        }

        _showDeleteCross = value;
        Invalidate();
      }
    }

    public bool ShowAddImage {
      get {
        return _showAddImage;
      }

      set {
        if (_showAddImage == value) {
          return;
        }

        _showAddImage = value;
        Invalidate();
      }
    }


    public bool ShowCursorIndicator {
      get {
        return _showCursorIndicator;
      }

      set {
        if (_showCursorIndicator == value) {
          return;
        }

        _showCursorIndicator = value;
        Invalidate();
      }
    }

    public bool ShowCursorFullSize {
      get {
        return _showCursorFullSize;
      }

      set {
        if (_showCursorFullSize == value) {
          return;
        }

        _showCursorFullSize = value;
        Invalidate();
      }
    }

    public Cursor DrawnCursorStyle {
      get { return _cursorStyle; }

      set {
        if (_cursorStyle == value) {
          return;
        }

        _cursorStyle = value;
        Invalidate();
      }
    }
  }
}
