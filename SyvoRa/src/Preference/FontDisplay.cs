/*
 * A control that draws the chosen font's name and point size in a bordered box to the left of a
 * button. The button opens a FontDialog. Any new font goes through DisplayFont, which repaints,
 * sets the height and raises DisplayFontChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace SyvoRa.Preference
{
	/// <summary>
	/// Shows the name and size of a font, with a button to pick another one.
	/// </summary>
	public class FontDisplay : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Button button1;
		private Font drawFont;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FontDisplay()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Starts from the control's own inherited font.
			DisplayFont = this.Font;

			// Repaints on resize so the box width tracks the control; double buffering avoids
			// flicker.
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FontDisplay));
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.AccessibleDescription = null;
			this.button1.AccessibleName = null;
			resources.ApplyResources(this.button1, "button1");
			this.button1.BackgroundImage = null;
			this.button1.Font = null;
			this.button1.Name = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// FontDisplay
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.button1);
			this.Font = null;
			this.Name = "FontDisplay";
			this.ResumeLayout(false);

		}
		#endregion

		public Font DisplayFont
		{
			get { return drawFont; }
			set
			{
				// Compares references, so assigning the same Font object causes no repaint or
				// event.
				if ( drawFont == value )
					return;
				drawFont = value;
				Invalidate();
				// A null font is stored as is, but the height is measured with the default font.
				if ( value == null )
					value = SystemFonts.DefaultFont;
				int height = TextRenderer.MeasureText( "abc", value ).Height;
				// Sets a minimum of 22 pixels; a measured height of 15 becomes 22.
				if ( height < 22 )
					height = 22;
				Height = height;
				OnDisplayFontChanged( EventArgs.Empty );
			}
		}
		

		public event EventHandler DisplayFontChanged;
		protected virtual void OnDisplayFontChanged( EventArgs e )
		{
			if ( DisplayFontChanged != null )
				DisplayFontChanged( this, e );
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			using ( FontDialog fontDialog = new FontDialog() )
			{
				fontDialog.Font = DisplayFont;
				// On cancel the current font is kept.
				if ( fontDialog.ShowDialog() == DialogResult.OK )
					DisplayFont = fontDialog.Font;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			Font font = DisplayFont ?? SystemFonts.DefaultFont;
			// The box ends 2 pixels left of the button.
			int boxWidth = button1.Location.X - 2;
			e.Graphics.DrawRectangle( Pens.DarkGray, new Rectangle( 0, 0, boxWidth, Height - 1 ) );
			string s = font.Name + ", " + font.SizeInPoints;
			e.Graphics.DrawString( s, font, Brushes.Black, 
				new RectangleF( 1, 1, boxWidth - 2, Height - 2 ) );
		}
	}
}
