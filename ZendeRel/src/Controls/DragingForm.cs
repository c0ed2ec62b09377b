/*
 * Shows a borderless, semi-transparent, topmost image of a control region that follows the mouse
 * cursor without taking focus or input. Track takes the picture through Snapshot.GetSnapshot and
 * stores the offset from the cursor to the region's screen origin. MoveToMouse reapplies that
 * offset, so the caller calls it again on each mouse move. StartTracking does Track and then shows
 * the window unactivated.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ZendeRel.Controls
{
	public class DragingForm : Form
	{

		public DragingForm()
		{
			// Opaque, AllPaintingInWmPaint and UserPaint together skip background erasing, because
			// OnPaint fills every pixel itself.
			SetStyle(ControlStyles.Opaque, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
  
			SetStyle(ControlStyles.ContainerControl, false);
			SetStyle(ControlStyles.Selectable, false);
			SetStyle(ControlStyles.StandardClick, false);
			SetStyle(ControlStyles.StandardDoubleClick, false);
			SetStyle(ControlStyles.UserMouse, false);
			SetStyle(ControlStyles.SupportsTransparentBackColor, false);
			SetStyle(ControlStyles.CacheText, false);
			// A disabled form takes no keyboard or mouse input, so the cursor's drag stays with
			// the source control.
			Enabled = false;

			this.StartPosition = FormStartPosition.Manual;
			this.TopMost = true;
			this.ShowInTaskbar = false;
			this.FormBorderStyle = FormBorderStyle.None;
			this.Opacity = 0.6;
		}

		protected override System.Windows.Forms.CreateParams CreateParams {
			get {
				// WS_EX_TRANSPARENT lets mouse messages fall through to the windows beneath, so
				// the image never sits on the cursor's target.
				System.Windows.Forms.CreateParams createParams = base.CreateParams;
				// WS_EX_LAYERED | WS_EX_TRANSPARENT
				createParams.ExStyle |= 0x00080000 | 0x00000020;
				return createParams;
			}
		}

		protected override bool ShowWithoutActivation {
			get { return true; }
		}


		private Size mouseOffset;
		public Size MouseOffset
		{
			get { return mouseOffset; }
			set { mouseOffset = value; }
		}

		private Image image;
		public Image Image
		{
			get { return image; }
			set
			{
				// Assigning the same image again skips the resize, repaint and move.
				if( image == value ) return;
				image = value;
				if( image != null ) this.Size = image.Size;
				this.Invalidate();
				this.MoveToMouse();
			}
		}


		public void StartTracking(Control c)
		{
			StartTracking(c, c.ClientRectangle);
		}
		public virtual void StartTracking(Control c, Rectangle rect)
		{
			this.Track(c, rect);
			this.MoveToMouse();
			this.ShowNoActivate();
		}
		public void Track(Control c)
		{
			this.Track(c, c.ClientRectangle);
		}
		public virtual void Track(Control c, Rectangle rect)
		{
			this.Image = Snapshot.GetSnapshot(c, rect);
			Point p = c.PointToScreen(rect.Location);
			Point mouse = Control.MousePosition;
			// Example: region origin at (100,50) and cursor at (130,70) give offset (-30,-20), so
			// the grabbed spot stays under the cursor.
			this.MouseOffset = new Size(p.X - mouse.X, p.Y - mouse.Y);
			this.MoveToMouse();
		}

		public void MoveToMouse()
		{
			this.Location = Control.MousePosition + this.MouseOffset;
			if( this.Image != null ) this.Size = this.Image.Size;
		}


		public void ShowNoActivate()
		{
			Win32.ShowWindow(this, Win32.ShowWindowCmd.SW_SHOWNOACTIVATE);
		}



		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.FillRectangle(
				Brushes.White, 
				e.Graphics.ClipBounds);
			
			if( this.image != null )
			{
				e.Graphics.DrawImage(
					this.image, 
					0,0, 
					this.Width, this.Height);
			}
			else
			{
				// Without an image, a red cross in a black box inset 2 pixels marks the empty
				// form.
				Rectangle r = new Rectangle(2, 2, this.Width-4, this.Height-4);
				e.Graphics.DrawLine( Pens.Red, r.Location, new PointF(r.Right, r.Bottom)); 
				e.Graphics.DrawLine( Pens.Red, new PointF(r.X, r.Bottom), new PointF(r.Right, r.Top)); 
				e.Graphics.DrawRectangle( Pens.Black, r); 
			}

			base.OnPaint (e);
		}

	}
}
