namespace NScribe
{
	/// <summary>
	/// The x and y offsets of a combining glyph.
	/// </summary>
	public partial struct GOffset
	{
		/// <summary>
		/// Offsets are kept as native integers. The setters round through iq, so a read may not
		/// give back the exact float that was written.
		/// </summary>
		private int _DU;
		private int _DV;

		/// <summary> Gets or sets the offset along the x-axis.</summary>
		public float DU
		{
			get { return ip(_DU); }
			set { _DU = iq(value); }
		}

		/// <summary> Gets or sets the offset along the y-axis.</summary>
		public float DV
		{
			get { return ip(_DV); }
			set { _DV = iq(value); }
		}

		/// <summary> Gets the offsets as a native GOFFSET structure.</summary>
		internal tagGOFFSET Value
		{
			get
			{
				tagGOFFSET offset = new tagGOFFSET();
				offset.du = _DU;
				offset.dv = _DV;
				return offset;
			}
		}
	}
}
