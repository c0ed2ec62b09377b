/*
 * Edits the canvas settings: background colour, background image, and the image's size, opacity,
 * offsets and tiling mode. Each public property mirrors one child control. A setter stores the
 * value, pushes it to the control only if the two differ, and then raises its change event.
 * Control events write back through the same setters, and the equality checks stop the round trip
 * from looping. Width and height can be locked to a ratio that is captured whenever
 * KeepAspectRatio changes, and EnsureAspectRatio keeps the other dimension in step.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SyvoRa.Panels
{
	public partial class CanvasSettingsControl : UserControl
	{
		public CanvasSettingsControl()
		{
			InitializeComponent();
			// The tiling control's mode changes are re-raised from this control, so outside
			// listeners subscribe here.
			this.imageTilingControl.TileModeChanged += new EventHandler<TileModeChangedEventArgs>(imageTilingControl_TileModeChanged);
		}

		void imageTilingControl_TileModeChanged(object sender, TileModeChangedEventArgs e)
		{
			if (TileModeChanged != null) TileModeChanged(this, e);
		}

		private void buttonSet_Click(object sender, EventArgs e)
		{
			this.openFileDialog.CheckPathExists = true;
			this.openFileDialog.CheckFileExists = true;
			this.openFileDialog.Filter = MineTro.GUI.ImageUtil.AllImageFileFilter;
			if (this.openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				string path = this.openFileDialog.FileName;
				this.CanvasBackgroundImage = MineTro.GUI.ImageUtil.GetImage(path);
			}
		}

		public event EventHandler CanvasBackgroundImageChanged;
		public Image CanvasBackgroundImage
		{
			get { return this._backgroundImage; }
			// After the image is stored and shown, the size fields are reset to the image's point
			// size. The aspect lock is switched off first so width and height can be set
			// separately. Turning it back on captures new ratios from the updated track values.
			set
			{
				if (_backgroundImage != value)
				{
					_backgroundImage = value;
					if (pictureBoxCanvasImage.Image != value) pictureBoxCanvasImage.Image = value;
					if (CanvasBackgroundImageChanged != null) CanvasBackgroundImageChanged(this, EventArgs.Empty);
					bool tmpKeepAspectRatio = this.KeepAspectRatio;
					if (tmpKeepAspectRatio) this.KeepAspectRatio = false;
					Size s = Size.Round(MineTro.GUI.ImageUtil.GetPointSize(value));
					this.ImageWidth = s.Width;
					this.ImageHeight = s.Height;
					this.KeepAspectRatio = tmpKeepAspectRatio;
				}
			}
		}
		private Image _backgroundImage;

		public event EventHandler CanvasColorChanged;
		public Color CanvasColor
		{
			get { return this._canvasColor; }
			set
			{
				if (_canvasColor != value)
				{
					_canvasColor = value;
					if (this.colorWellCanvasColor.WellColor != value) colorWellCanvasColor.WellColor = value;
					if (CanvasColorChanged != null) CanvasColorChanged(this, EventArgs.Empty);
				}
			}
		}
		private Color _canvasColor;

		public event EventHandler ImageSizeChanged;
		public float ImageWidth
		{
			get { return this._imageWidth; }
			set
			{
				if (_imageWidth != value)
				{
					_imageWidth = value;
					// The track's ValueChanged handler calls this setter again. The second call
					// finds an equal value and stops there.
					if ((decimal)value != this.trackTextImageWidth.Value) this.trackTextImageWidth.Value = (decimal)value;
					if (ImageSizeChanged != null) ImageSizeChanged(this, EventArgs.Empty);
				}
			}
		}
		private float _imageWidth;

		public float ImageHeight
		{
			get { return this._imageHeight; }
			set
			{
				if (_imageHeight != value)
				{
					_imageHeight = value;
					if ((decimal)value != this.trackTextImageHeight.Value) this.trackTextImageHeight.Value = (decimal)value;
					if (ImageSizeChanged != null) ImageSizeChanged(this, EventArgs.Empty);
				}
			}
		}
		private float _imageHeight;

		public event EventHandler ImageOpacityChanged;
		public float ImageOpacity
		{
			// The value is stored on a 0–100 scale to match the opacity track and exposed as a
			// fraction. For example, setting 0.5 stores 50, puts 50 on the track, and reads back
			// as 0.5.
			get { return this._imageOpacity / 100f; }
			set
			{
				value *= 100f;
				if (_imageOpacity != value)
				{
					_imageOpacity = value;
					if ((decimal)value != this.trackTextImageOpacity.Value) this.trackTextImageOpacity.Value = (decimal)value;
					if (ImageOpacityChanged != null) ImageOpacityChanged(this, EventArgs.Empty);
				}
			}
		}
		private float _imageOpacity;

		/// <summary>
		/// The X and Y offset setters both raise this single event.
		/// </summary>
		public event EventHandler ImageOffsetChanged;
		public float ImageXOffset
		{
			get { return this._imageXOffset; }
			set
			{
				if (_imageXOffset != value)
				{
					_imageXOffset = value;
					if ((decimal)value != this.trackTextImageXOffset.Value) this.trackTextImageXOffset.Value = (decimal)value;
					if (ImageOffsetChanged != null) ImageOffsetChanged(this, EventArgs.Empty);
				}
			}
		}
		public float ImageYOffset
		{
			get { return this._imageYOffset; }
			set
			{
				if (_imageYOffset != value)
				{
					_imageYOffset = value;
					if ((decimal)value != this.trackTextImageYOffset.Value) this.trackTextImageYOffset.Value = (decimal)value;
					if (ImageOffsetChanged != null) ImageOffsetChanged(this, EventArgs.Empty);
				}
			}
		}
		private float _imageXOffset;
		private float _imageYOffset;

		public event EventHandler<TileModeChangedEventArgs> TileModeChanged;
		public TileModes TileMode
		{
			get { return this.imageTilingControl.TileMode; }
			set { this.imageTilingControl.TileMode = value; }
		}

		public bool KeepAspectRatio
		{
			get { return this._keepAspectRatio; }
			set
			{
				if (_keepAspectRatio != value)
				{
					_keepAspectRatio = value;
					// The ratios come from the track values at the moment the lock is toggled. For
					// example, width 200 and height 100 give widthRatio 0.5 and heightRatio 2.
					widthRatio = this.trackTextImageHeight.Value / this.trackTextImageWidth.Value;
					heightRatio = this.trackTextImageWidth.Value / this.trackTextImageHeight.Value;
				}
			}
		}
		private bool _keepAspectRatio = true;
		private decimal widthRatio = 1, heightRatio = 1;

		/// <summary>
		/// With widthChanged, height becomes width / heightRatio, so with heightRatio 2 a width of
		/// 300 gives a height of 150. If the height lands on its Maximum, the width is worked out
		/// again from that height. The other branch does the same with the roles swapped.
		/// </summary>
		private void EnsureAspectRatio(bool widthChanged)
		{
			if (this.KeepAspectRatio)
			{
				// The track updates below fire ValueChanged. This flag keeps those handlers from
				// calling EnsureAspectRatio again, and the finally block always resets it.
				this.ignoreChanges = true;
				try
				{
					if (widthChanged)
					{
						this.trackTextImageHeight.Value = this.trackTextImageWidth.Value / heightRatio;
						if (this.trackTextImageHeight.Value == this.trackTextImageHeight.Maximum)
							this.trackTextImageWidth.Value = this.trackTextImageHeight.Value / widthRatio;
					}
					else
					{
						this.trackTextImageWidth.Value = this.trackTextImageHeight.Value / widthRatio;
						if (this.trackTextImageWidth.Value == this.trackTextImageWidth.Maximum)
							this.trackTextImageHeight.Value = this.trackTextImageWidth.Value / heightRatio;
					}
				}
				finally
				{
					this.ignoreChanges = false;
				}
			}
		}
		private bool ignoreChanges = false;

		private void colorWellCanvasColor_WellColorChanged(object sender, EventArgs e)
		{
			this.CanvasColor = this.colorWellCanvasColor.WellColor;
		}

		private void trackTextImageWidth_ValueChanged(object sender, EventArgs e)
		{
			// The edited dimension is stored first, and then the other one is adjusted.
			this.ImageWidth = (float)this.trackTextImageWidth.Value;
			if (!ignoreChanges) EnsureAspectRatio(true);
		}

		private void trackTextImageHeight_ValueChanged(object sender, EventArgs e)
		{
			this.ImageHeight = (float)this.trackTextImageHeight.Value;
			if (!ignoreChanges) EnsureAspectRatio(false);
		}

		private void trackTextImageOpacity_ValueChanged(object sender, EventArgs e)
		{
			// The value is divided by 100 here because the ImageOpacity setter multiplies it back
			// to the track's scale.
			this.ImageOpacity = (float)this.trackTextImageOpacity.Value / 100f;
		}

		private void trackTextImageXOffset_ValueChanged(object sender, EventArgs e)
		{
			this.ImageXOffset = (float)this.trackTextImageXOffset.Value;
		}

		private void trackTextImageYOffset_ValueChanged(object sender, EventArgs e)
		{
			this.ImageYOffset = (float)this.trackTextImageYOffset.Value;
		}

		private void buttonClear_Click(object sender, EventArgs e)
		{
			this.CanvasBackgroundImage = null;
			// An opacity of 1 puts the opacity track at 100.
			this.ImageOpacity = 1;
			this.ImageXOffset = 0;
			this.ImageYOffset = 0;
		}

		private void buttonOriginalSize_Click(object sender, EventArgs e)
		{
			if (this.CanvasBackgroundImage != null)
			{
				// The aspect lock is lifted while both dimensions are restored, as in the
				// CanvasBackgroundImage setter.
				bool tmpKeepAspectRatio = this.KeepAspectRatio;
				if (tmpKeepAspectRatio) this.KeepAspectRatio = false;
				Size s = Size.Round(MineTro.GUI.ImageUtil.GetPointSize(this.CanvasBackgroundImage));
				this.ImageWidth = s.Width;
				this.ImageHeight = s.Height;
				this.KeepAspectRatio = tmpKeepAspectRatio;
			}
		}

		private void pictureBoxChain_Click(object sender, EventArgs e)
		{
			// The icon is chosen for the state after the toggle: it shows unlinked when the lock
			// is about to be turned off.
			if (KeepAspectRatio) this.pictureBoxChain.Image = UIImages.ChainUnlinked;
			else this.pictureBoxChain.Image = UIImages.ChainLinked;
			KeepAspectRatio = !KeepAspectRatio;
		}
	}
}
