namespace ZendeRel.Text
{
	/// <summary>
	/// A reference to a document position. (Unlike a naked index or offset.)
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class allows arbitrary classes to refer to points in a document in a way that responds to those changes.
	/// Note that this architecture is separate from that of <see cref="Document"/>, and typically not accessed
	/// directly, rather it is usually wrapped in behaviours such as <see cref="Cursor"/>.
	/// </para><para>
	/// All position offsets lie in range [0,Document.Length].
	/// </para>
	/// </remarks>
	/// <seealso cref="Document.CreatePosition"/><seealso cref="Cursor"/>
	public class Position
	{
		/// <summary>
		/// New positions are not usually constructed from user code, except in deserialization.
		/// </summary>
		/// <param name="offset">The initial offset of this position.</param>
		internal Position(int offset)
		{
			this.offset = offset;
		}

		/// <summary>
		/// Gets the offset of this <see cref="Position"/> as a value in (document) space.
		/// </summary>
		public virtual int Offset
		{
            get { return offset; }
            // Only Document moves positions; it writes here when text is inserted or removed
            // before or over this offset.
            internal set { offset = value; }
        }
        
        /// <summary>
        /// Is there actually a position here? May be false e.g if caret is disabled or hidden.
        /// </summary>
        public bool IsValid
        {
            // An offset of -1 marks "no position"; LastPos is built with -1 but overrides Offset,
            // so IsValid reads the stored field and is false for it.
            get { return offset > -1; }
        }
        
        /// <summary>
        /// Two positions are equal iff they refer to the same offset.
        /// </summary>
        public override bool Equals(object obj)
        {
            Position pos = obj as Position;
            if (pos == null) { return false; }
            return Offset == pos.Offset;
        }
        
        /// <summary>
        /// Matches Equals, which compares offsets only, so two distinct positions at the same
        /// offset collide on purpose.
        /// </summary>
        public override int GetHashCode()
        {
            return offset;
        }
		
		#region fields
			/// <summary>
			/// Read directly by IsValid and GetHashCode, bypassing the virtual Offset.
			/// </summary>
			private int offset;
		#endregion
	}
}
