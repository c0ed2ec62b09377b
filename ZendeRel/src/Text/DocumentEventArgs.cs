using System;

namespace ZendeRel.Text
{
	/// <summary>
	/// Describes some change you just did to a document.
	/// </summary>
	/// <seealso cref="Document.Append(string)"/>
	/// <seealso cref="Document.Insert(Int32,string)"/>
	/// <seealso cref="Document.Remove(Int32,Int32)"/>
	/// <seealso cref="Document.Replace(Int32,Int32,String)"/>
	/// <seealso cref="Document.SetGraphic(Int32,DocumentGraphic)"/>
	public class DocumentEventArgs : EventArgs
	{
		/// <summary>
		/// The document that has been changed.
		/// </summary>
		public readonly Document Document;
		
		/// <summary>
		/// What did you do?
		/// </summary>
		public readonly DocumentChangeType Change;
		
		/// <summary>
		/// A document offset at which your change applies. Apply it from there!
		/// </summary>
		public readonly int Offset;
		
		/// <summary>
		/// The length of text before the change.
		/// </summary>
		public readonly int LengthBefore;
		
		/// <summary>
		/// The length of text after the change.
		/// </summary>
		/// <remarks>Not available for certain Change types.</remarks>
		public readonly int LengthAfter;
		
		/// <summary>
		/// Before attributes. May be null.
		/// </summary>
		public readonly object Before;
		
		/// <summary>
		/// After attributes, etc.
		/// </summary>
		public readonly object After;
		
		public readonly int LineStart;
		public readonly int LineEndBefore;
		public readonly int LineEndAfter;
		
		public DocumentEventArgs(Document doc, DocumentChangeType dct, int offset, object before, object after)
		{
			this.Document = doc;
			this.Change = dct;
			this.Offset = offset;
			this.Before = before;
			this.After = after;
			
			// LineStart is the line holding the changed offset; for other change types the line
			// end and length fields stay 0.
			this.LineStart = doc.Text.GetLineIndex(offset);
			switch (dct)
			{
				default: return;
				
				case DocumentChangeType.TextChange:
					ReadOnlyDocument sourceDoc = (ReadOnlyDocument)before;
					ReadOnlyDocument textToInsert = (ReadOnlyDocument)after;
					// A null or zero-line side counts as one line, so a plain in-line edit gives
					// LineEndBefore == LineStart.
					int lineCountBefore = sourceDoc == null ? 1 : sourceDoc.LineCount;
					if (lineCountBefore == 0) lineCountBefore = 1;
					int lineCountAfter = textToInsert == null ? 1 : textToInsert.LineCount;
					if (lineCountAfter == 0) lineCountAfter = 1;
					this.LineEndBefore = this.LineStart + lineCountBefore - 1;
					this.LineEndAfter = this.LineStart + lineCountAfter - 1;
					this.LengthBefore = sourceDoc == null ? 0 : sourceDoc.Length;
					this.LengthAfter = textToInsert == null ? 0 : textToInsert.Length;
					break;
				
				case DocumentChangeType.StyleChange:
					ReadOnlyAttributedRange args = (ReadOnlyAttributedRange)before;
					// Line of the last styled character: e.g. offset 10, length 5 gives the line
					// of offset 14.
					this.LineEndAfter = this.LineEndBefore = doc.Text.GetLineIndex(offset + args.Length - 1);
					this.LengthBefore = this.LengthAfter = args.Length;
					break;
				
				case DocumentChangeType.LineStyleChange:
					ReadOnlyAttributedRange z = (ReadOnlyAttributedRange)before;
					int dummy;
					// For line styles Before covers whole lines, so z.Length counts lines, not
					// characters.
					doc.Text.GetPosition(Offset, out LineStart, out dummy);
					this.LineEndAfter = this.LineEndBefore = LineStart + z.Length - 1;
					// A line range of zero length would put the end before the start.
					if (LineEndAfter < this.LineStart) throw new ArgumentOutOfRangeException();
					this.LengthAfter = this.LengthBefore =
						doc.Text.GetLineOffset(LineEndAfter + 1) - Offset;
					break;
			}
		}
	}
}
