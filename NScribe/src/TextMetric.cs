using System;

namespace NScribe
{
	/// <summary>
	/// Holds the metrics of a font selected into a device context.
	/// </summary>
	public partial class TextMetric : IDisposable
	{
		internal TextMetricArray metric;

		/// <summary>
		/// Takes over the given array, and Dispose will release it.
		/// </summary>
		internal TextMetric(TextMetricArray metric)
		{
			this.metric = metric;
		}

		internal unsafe TextMetric(HDC__* hdc)
		{
			Init(hdc);
		}

		/// <summary>
		/// Retrieves the metrics of a font as selected into a device context.
		/// </summary>
		/// <param name="font">The font to measure.</param>
		/// <param name="g">The device context to measure the font in.</param>
		public unsafe TextMetric(GdiFont font, GdiGraphics g)
		{
			if(font == null) throw new ArgumentNullException("font");
			if(g == null) throw new ArgumentNullException("g");

			// The caller's font is selected only for the measurement. The finally block always
			// reselects the previous font, even when Init throws.
			HFONT__* oldFont = (HFONT__*) SelectObject(g.HDC, (void*) font.HFont);
			try
			{
				Init(g.HDC);
			}
			finally
			{
				SelectObject(g.HDC, (void*) oldFont);
			}
		}

		///<summary> Gets the height of characters.</summary>
		public unsafe float Height
		{
			// Every getter dereferences native memory, so it must not be called after Dispose,
			// when metric is null.
			get { return ip(metric.Ptr->tmHeight); }
		}

		///<summary> Gets the ascent of characters.</summary>
		public unsafe float Ascent
		{
			get { return ip(metric.Ptr->tmAscent); }
		}

		///<summary> Gets the descent of characters.</summary>
		public unsafe float Descent
		{
			get { return ip(metric.Ptr->tmDescent); }
		}

		///<summary> Gets the internal leading.</summary>
		public unsafe float InternalLeading
		{
			get { return ip(metric.Ptr->tmInternalLeading); }
		}

		///<summary> Gets the external leading.</summary>
		public unsafe float ExternalLeading
		{
			get { return ip(metric.Ptr->tmExternalLeading); }
		}

		///<summary> Gets the average character width.</summary>
		public unsafe float AveCharWidth
		{
			get { return ip(metric.Ptr->tmAveCharWidth); }
		}

		///<summary> Gets the width of the widest character.</summary>
		public unsafe float MaxCharWidth
		{
			get { return ip(metric.Ptr->tmMaxCharWidth); }
		}

		///<summary> Gets the weight of the font.</summary>
		public unsafe int Weight
		{
			// Weight and aspect are returned unscaled because they are not lengths.
			get { return metric.Ptr->tmWeight; }
		}

		///<summary> Gets the extra width added to some synthesized fonts.</summary>
		public unsafe float Overhang
		{
			get { return ip(metric.Ptr->tmOverhang); }
		}

		///<summary> Gets the vertical aspect of the device for which the font was designed.</summary>
		public unsafe int DigitizedAspectY
		{
			get { return metric.Ptr->tmDigitizedAspectY; }
		}

		///<summary> Gets the first character defined in the font.</summary>
		public unsafe char FirstChar
		{
			get { return (char) metric.Ptr->tmFirstChar; }
		}

		///<summary> Gets the last character defined in the font.</summary>
		public unsafe char LastChar
		{
			get { return (char) metric.Ptr->tmLastChar; }
		}

		///<summary> Gets the character substituted for characters not in the font.</summary>
		public unsafe char DefaultChar
		{
			get { return (char) metric.Ptr->tmDefaultChar; }
		}

		///<summary> Gets the character used for word breaks.</summary>
		public unsafe char BreakChar
		{
			get { return (char) metric.Ptr->tmBreakChar; }
		}

		///<summary> Gets a nonzero value for an italic font.</summary>
		public unsafe byte Italic
		{
			get { return metric.Ptr->tmItalic; }
		}

		///<summary> Gets a nonzero value for an underlined font.</summary>
		public unsafe byte Underlined
		{
			get { return metric.Ptr->tmUnderlined; }
		}

		///<summary> Gets a nonzero value for a strikeout font.</summary>
		public unsafe byte StruckOut
		{
			get { return metric.Ptr->tmStruckOut; }
		}

		///<summary> Gets the character set of the font.</summary>
		public unsafe CharSet CharSet
		{
			get { return (CharSet) metric.Ptr->tmCharSet; }
		}

		internal unsafe tagTEXTMETRICW* GetMetric()
		{
			return metric.Ptr;
		}

		private void ReleaseMetric()
		{
			TextMetricArray tm = metric;
			// Disposing twice is harmless, since metric is cleared afterwards.
			if(tm != null)
			{
				((IDisposable) tm).Dispose();
			}
			metric = null;
		}

		internal unsafe void Init(HDC__* hdc)
		{
			// A one-element native buffer. It is assigned to metric before the call so that it is
			// still released through Dispose if the call fails.
			TextMetricArray tm = new TextMetricArray(1);
			metric = tm;
			tagTEXTMETRICW* ptm = tm.Ptr;
			// GetTextMetricsW returns 0 on failure, and the Win32 last error becomes the exception
			// code.
			if(GetTextMetricsW(hdc, ptm) == 0)
			{
				uint err = GetLastError();
				throw new UniscribeException((ErrorCode) (int) err, Script.ErrorString((int) err));
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing) ReleaseMetric();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
