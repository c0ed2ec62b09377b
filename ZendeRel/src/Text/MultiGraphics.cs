/*
 * Pairs a System.Drawing Graphics with a lazily created NScribe GdiGraphics over it, so drawing
 * can mix both APIs. The font, brush and text color passed to Select are remembered and pushed
 * into each newly built GdiGraphics, so the cached one can be thrown away at any time. Changing
 * Printing or FontQuality, reading Graphics, or calling Dispose releases it, and the next
 * GdiGraphics read rebuilds it. Callers should therefore not hold a GdiGraphics across a Graphics
 * read.
 */
using System;
using System.Drawing;
using NScribe;

namespace ZendeRel.Text
{
	/// <summary>
	/// A helper class that allows us to use both System.Drawing and NScribe.GdiPlus at the same time.
	/// </summary>
	/// <remarks>Free-up the GdiGraphics after using it.</remarks>
	public class MultiGraphics : IDisposable
	{
		private Graphics graphics;
		private GdiGraphics gdigraphics;
		private bool printing;
		private GdiFont selectedFont;
		private FontQuality fQuality = FontQuality.Antialiased;
		private Color textColor;
		private GdiBrush brush;
		
		public MultiGraphics(Graphics g)
		{
			if (g == null) throw new ArgumentNullException();
			this.graphics = g;
		}
		
		/// <summary>
		/// Releases only the GdiGraphics; the Graphics passed to the constructor is not disposed
		/// here.
		/// </summary>
		public void Dispose()
		{
			if (this.gdigraphics != null)
			{
				this.gdigraphics.Dispose();
				this.gdigraphics = null;
			}
		}
		
		public bool Printing
		{
			get { return this.printing; }
			set
			{
				if (this.printing != value)
				{
					this.printing = value;
					if (this.gdigraphics != null)
					{
						this.gdigraphics.Dispose();
						this.gdigraphics = null;
					}
				}
			}
		}
		
		public FontQuality FontQuality
		{
			get { return this.fQuality; }
			set
			{
				if (this.fQuality != value)
				{
					this.fQuality = value;
					if (this.gdigraphics != null)
					{
						this.gdigraphics.Dispose();
						this.gdigraphics = null;
					}
				}
			}
		}
		
		public Graphics Graphics
		{
			get
			{
				// Drops the GdiGraphics before handing out the plain Graphics, so work through the
				// plain Graphics starts with no live GdiGraphics over it.
				if (this.gdigraphics != null)
				{
					this.gdigraphics.Dispose();
					this.gdigraphics = null;
				}
				return this.graphics;
			}
		}
		
		public GdiGraphics GdiGraphics
		{
			get
			{
				if (this.gdigraphics == null)
				{
					GdiUnit unit;
					// The GdiGraphics unit follows the Graphics PageUnit. World, Millimeter, Inch
					// and any other unlisted unit throw InvalidOperationException.
					switch (this.graphics.PageUnit)
					{
						case GraphicsUnit.Display: unit = GdiUnit.Dip; break;
						case GraphicsUnit.Document: unit = GdiUnit.Document; break;
						case GraphicsUnit.Pixel: unit = GdiUnit.Pixel; break;
						case GraphicsUnit.Point: unit = GdiUnit.Point; break;
						
						case GraphicsUnit.World:
						case GraphicsUnit.Millimeter:
						default: throw new InvalidOperationException("Unit not supported");
					}
					
					this.gdigraphics = new GdiGraphics(unit, this.FontQuality, this.graphics);
					// A disposed font or brush is skipped rather than selected again. The text
					// color is selected every time, even if Select was never called.
					if (this.selectedFont != null && !this.selectedFont.Disposed) this.gdigraphics.Select(this.selectedFont);
					if (this.brush != null && !this.brush.Disposed) this.gdigraphics.Select(this.brush);
					this.gdigraphics.Select(this.textColor);
				}
				return this.gdigraphics;
			}
		}
		
		public void Select(GdiFont font)
		{
			this.selectedFont = font;
			if (this.gdigraphics != null) this.gdigraphics.Select(font);
		}
		
		public void Select(Color textColor)
		{
			this.textColor = textColor;
			if (this.gdigraphics != null) this.gdigraphics.Select(textColor);
		}
		
		public void Select(GdiBrush brush)
		{
			this.brush = brush;
			if (this.gdigraphics != null) this.gdigraphics.Select(brush);
		}
	}
}
