using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ZendeRel.Utils;
using System.Drawing;
using ZendeRel;
using System.Runtime.CompilerServices;

namespace ZendeRel.Text
{
	/// <summary>
	/// A cursor-enabled, Unicode-supporting, undo-ing, color-aware, graphics-carrying and pretty text editor model. 
	/// </summary>
	/// <remarks>
	/// <para>
	/// The Document doesn't know about rendering. If you modify the document, 
	/// you are required to redraw.
	/// For read-only access, and read-only access <i>only</i>, the providing
	/// <see cref="ReadOnlyDocument"/> type is available.
	/// </para>
	/// <para>
	/// This document wraps a <see cref="TextBuffer"/>, text <see cref="AttributedRange">styles</see>,
	/// line <see cref="AttributedRange">styles</see>, <see cref="RangedObject">graphics</see> and 
	/// undo information. Offsets relate to the textbuffer.
	/// </para>
	/// </remarks>
	[Serializable]
	public class Document
	{
		/// <summary>
		/// Identifier for this document type in data transfer.
		/// </summary>
		public const string DataFormat = "ZendeRel.Text.Document";
		
		/// <summary>
		/// The character of U+FFFC. In practice, you'll insert one of these for every object in the scene.
		/// </summary>
		public const char OBJECT_REPLACEMENT_CHARACTER = (char)0xFFFC;
		public const char NOT_A_CHARACTER = (char)0xFFFF;
		
		#region constructors, skeleton
		
		/// <summary>
		/// Creates an empty document.
		/// </summary>
		public Document() : this("")
		{
		}

		/// <summary>
		/// Creates a Document which solely consists of an image.
		/// </summary>
		/// <param name="img">The <code>img</code> that this Document ought to contain.</param>
		public Document(Image img) : this(new ImageGraphic(img))
		{
		}

		/// <summary>
		/// Creates a Document which solely consists of a graphic object.
		/// </summary>
		/// <param name="obj">The <code>obj</code> that this Document ought to contain.</param>
		public Document(DocumentGraphic obj) : this(null, null, obj)
		{
			// The chained constructor already stores obj at 0; this repeats the same Set.
			this.graphs.Set(0, obj);
		}
		
		/// <summary>
		/// Creates a document which is a combination of existing styles and an image.
		/// </summary>
		/// <param name="textStyle">The default text styles. Can be null.</param>
		/// <param name="lineStyle">The default line styles. Can be null.</param>
		/// <param name="img">An image on which this document is based.</param>
		public Document(IDictionary textStyle, IDictionary lineStyle, Image img) : 
			this(textStyle, lineStyle, new ImageGraphic(img))
		{
		}

		/// <summary>
		/// Creates a document which is a combination of existing styles and a ducment graphic.
		/// </summary>
		/// <param name="textStyle">The default text styles. Can be null.</param>
		/// <param name="lineStyle">The default line styles. Can be null.</param>
		/// <param name="obj">A graphic on which this document is based.</param>
		public Document(IDictionary textStyle, IDictionary lineStyle, DocumentGraphic obj) :
			this(textStyle, lineStyle, OBJECT_REPLACEMENT_CHARACTER.ToString())
		{
			// The single replacement character at offset 0 holds the graphic.
			this.graphs.Set(0, obj);
		}
		
		/// <summary>
		/// Create a document which represents the specified string.
		/// </summary>
		/// <param name="text">The string the document should represent.</param>
		public Document(string text) : this(null, null, text)
		{
		}
		
		/// <summary>
		/// Creates a document which is a combination of existing styles and a string.
		/// </summary>
		/// <param name="textStyle">The default text styles. Can be null.</param>
		/// <param name="lineStyle">The default line styles. Can be null.</param>
		/// <param name="text">The string the document should represent.</param>
		public Document(IDictionary textStyle, IDictionary lineStyle, string text) : 
			this(textStyle, lineStyle, (text != null) ? new StringReader(text) : null)
		{
		}
		
		/// <summary>
		/// Create a document which represents the specified string.
		/// </summary>
		/// <param name="text">The string the document should represent.</param>
		public Document(TextReader text) : this(null, null, text)
		{
		}
		
		/// <summary>
		/// Create a document with the default line and text styles.
		/// </summary>
		/// <param name="textStyle">The default text styles. Can be null.</param>
		/// <param name="lineStyle">The default line styles. Can be null.</param>
		public Document(IDictionary textStyle, IDictionary lineStyle) : this(textStyle, lineStyle, (TextReader)null)
		{
		}
		
		/// <summary>
		/// Initialised here rather than in the constructor; deserialisation keeps the serialised
		/// value since it is not marked NonSerialized.
		/// </summary>
		private int maxUndo = 200;
		
		/// <summary>
		/// Create a document which is a combination of existing styles and a string.
		/// </summary>
		/// <param name="textStyle">The default text styles. Can be null.</param>
		/// <param name="lineStyle">The default line styles. Can be null.</param>
		/// <param name="text">The string the document should represent. Can be null.</param>
		public Document(IDictionary textStyle, IDictionary lineStyle, TextReader text)
		{
			this.buffer = new TextBuffer(text);
			this.styles = new AttributedRange(this.buffer.Length, textStyle);
			// Line styles are indexed by line, text styles by character, so the two ranges have
			// different lengths.
			this.lineStyles = new AttributedRange(this.buffer.LineCount, lineStyle);
			this.graphs = new RangedObject(this.buffer.Length);
            this.marks = new List<ZendeRel.Utils.WeakReference<Position>>();
            this.lastPosition = new LastPos(this);
			this.undoStack = new List<DocumentEventArgs>();
			this.undoIndex = 0;
			InitReadonly();
		}
		
		private void InitReadonly()
		{
			this.readLineStyle = new ReadOnlyAttributedRange(this.lineStyles);
			this.readTextStyle = new ReadOnlyAttributedRange(this.styles);
			this.readText = new ReadOnlyBuffer(this.buffer);
			this.readObjects = new ReadOnlyRangedObject(this.graphs);
		}
		
		[System.Runtime.Serialization.OnDeserialized]
		private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
		{
            // Marks, undo history and read-only views are NonSerialized, so they must be rebuilt;
            // a deserialised document starts with no undo history.
            this.marks = new List<ZendeRel.Utils.WeakReference<Position>>();
            this.lastPosition = new LastPos(this);
			this.undoStack = new List<DocumentEventArgs>();
			this.undoIndex = 0;
			InitReadonly();
		}
		
		#endregion
		
		/// <summary>
		/// Just redirect to this.Text.ToString().
		/// </summary>
		public override string ToString()
		{
			return this.buffer.ToString();
		}
		
		#region change logs
		
		/// <summary>
		/// Informed when this document has already bean changed.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<DocumentEventArgs> DocumentChanged;
		
		/// <summary>
		/// Informed when this document is about to be changed.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<CancelDocumentEventArgs> DocumentWillChange;
		
		/// <summary>
		/// Determines if this change will by cancelled by subscribers. Change type is included in the 
		/// data of the event.
		/// </summary>
		/// <param name="dea">Event data which will be passed along to subscribers of the DocumentWillChange
		/// event and to observers on the cancelling.</param>
		protected bool CancelDocumentChange(DocumentEventArgs dea)
		{
			CancelDocumentEventArgs args = new CancelDocumentEventArgs(dea);
			OnDocumentWillChange(args);
			// True if any DocumentWillChange subscriber set Cancel; the change must then not be
			// applied or recorded.
			return args.Cancel;
		}
		
		/// <summary>
		/// Sends a "cancellable change" event to subscribers.
		/// </summary>
		/// <param name="dea">The event to send to subscribers. You'll need to construct
		/// a <see cref="DocumentEventArgs"/> first.</param>
		protected void OnDocumentWillChange(CancelDocumentEventArgs dea)
		{
			if (this.DocumentWillChange != null) this.DocumentWillChange(this, dea);
		}
		
		/// <summary>
		/// Sends a change to subscribers.
		/// </summary>
		/// <param name="dea">The change that has been applied.</param>
		protected virtual void OnDocumentChanged(DocumentEventArgs dea)
		{
			if (this.DocumentChanged != null) this.DocumentChanged(this, dea);
		}
		
		#endregion
		
		#region undo stuff
		
		/// <summary>
		/// The maximum number of undos we can actually take.
		/// </summary>
		public int MaxUndo
		{
			get { return this.maxUndo; }
			set
			{
				// Zero is allowed and discards all history; shrinking trims the oldest entries at
				// once.
				if (value < 0) throw new ArgumentOutOfRangeException();
				this.maxUndo = value;
				BoundStack();
			}
		}
		
		/// <summary>
		/// Redo what you just undone.
		/// </summary>
		public virtual void Redo()
		{
			// Clamp the index into [0, Count]; nothing to redo when it is at the end.
			if (this.undoIndex < 1) this.undoIndex = 0;
			if (this.undoIndex >= this.undoStack.Count)
			{
				this.undoIndex = this.undoStack.Count;
				return;
			}
			
			DocumentEventArgs args = this.undoStack[this.undoIndex];
			// Advanced before the replay so the index already counts this step when change
			// handlers run; replay bypasses Done and never cuts the redo tail.
			++this.undoIndex; // So others won't go trashing it
			
			switch (args.Change)
			{
				case DocumentChangeType.TextChange:
					ReadOnlyDocument before = (ReadOnlyDocument)args.Before;
					ReadOnlyDocument inserting = (ReadOnlyDocument)args.After;
					int len = before == null ? 0 : before.Length;
					// Redo removes the length of the old text and reinserts the new; Undo below
					// does the opposite with the new length.
					ReplaceImpl(args.Offset, len, inserting != null ? inserting.document : null);
					break;
				
				case DocumentChangeType.StyleChange:
					ReadOnlyAttributedRange z = (ReadOnlyAttributedRange)args.After;
					this.styles.Replace(args.Offset, z.Length, z);
					break;
				
				case DocumentChangeType.LineStyleChange:
					ReadOnlyAttributedRange q = (ReadOnlyAttributedRange)args.After;
					// Line style changes are replayed by line index, not by character offset.
					this.lineStyles.Replace(args.LineStart, q.Length, q);
					break;
			}
			
			// Built after the replay so line numbers are computed against the changed text. Redo
			// and Undo are not offered for veto.
			DocumentEventArgs args2 = new DocumentEventArgs(this, 
				args.Change, args.Offset, args.Before, args.After);
			OnDocumentChanged(args2);
		}
		
		/// <summary>
		/// Undo the last thing done to this document.
		/// </summary>
		public virtual void Undo()
		{
			// Clamp first so an index left past the end still undoes the newest step.
			if (this.undoIndex > this.undoStack.Count) this.undoIndex = this.undoStack.Count;
			if (this.undoIndex < 1)
			{
				this.undoIndex = 0;
				return;
			}
			--this.undoIndex;
			DocumentEventArgs args = this.undoStack[this.undoIndex];
			
			// do the undone-stuff
			switch (args.Change)
			{
				case DocumentChangeType.TextChange:
					ReadOnlyDocument before = (ReadOnlyDocument)args.Before;
					ReadOnlyDocument inserting = (ReadOnlyDocument)args.After;
					Document beforeDoc = (before != null) ? before.document : null;
					int afterLen = inserting == null ? 0 : inserting.Length;
					ReplaceImpl(args.Offset, afterLen, beforeDoc);
					break;
				
				case DocumentChangeType.StyleChange:
				    ReadOnlyAttributedRange oldStyle = (ReadOnlyAttributedRange)args.Before;
					int oldLen = oldStyle == null ? 0 : oldStyle.Length;
					this.styles.Replace(args.Offset, oldLen, oldStyle);
					break;
				
				case DocumentChangeType.LineStyleChange:
					ReadOnlyAttributedRange oldLine = (ReadOnlyAttributedRange)args.Before;
					int oldLLen = oldLine == null ? 0 : oldLine.Length;
					this.lineStyles.Replace(args.LineStart, oldLLen, oldLine);
					break;
			}
			
			DocumentEventArgs args2 = new DocumentEventArgs(this, args.Change, 
				args.Offset, args.After, args.Before);
			OnDocumentChanged(args2);
		}
		
		/// <summary>
		/// Do some action -- e.g. recolor, remove some character, etc.
		/// </summary>
		/// <param name="dea">Some special event data that can be undone. Needs to be created yourself.</param>
		protected virtual void Done(DocumentEventArgs dea)
		{
			// Some undone paths may lie before us. We'll make them disappear.
			this.undoStack.RemoveRange(this.undoIndex, this.undoStack.Count - this.undoIndex);
			
			this.undoStack.Add(dea);
			++this.undoIndex;
			
			BoundStack();
			
			OnDocumentChanged(dea);
		}
		
		private void BoundStack()
		{
			// Unreachable while the MaxUndo setter rejects negatives.
			if (MaxUndo < 0) return; // Ignore all the fuss and effort
			if (undoStack.Count > MaxUndo)
			{
				int kill = undoStack.Count - MaxUndo;
				int front = Math.Min(kill, undoIndex);
				undoStack.RemoveRange(0, front);
				// The index shifts down with the dropped entries, e.g. 205 entries with index 205
				// and max 200 drop 5 and leave index 200.
				undoIndex -= front;
				if (undoIndex < 0) undoIndex = 0;
				// Any remaining excess is taken from the newest redo entries.
				undoStack.RemoveRange(undoStack.Count - (kill - front), kill - front);
			}
		}
		
		/// <summary>
		/// Identifies how many undoable and redoable actions have been done to this document.
		/// </summary>
		/// <param name="nRedo">How many Redos you can do.</param>
		/// <param name="nUndo">How many Undos you can do.</param>
		public virtual void UndoInfo(out int nRedo, out int nUndo)
		{
			nUndo = this.undoIndex;
			// Entries before the index can be undone; entries from it onward can be redone.
			nRedo = this.undoStack.Count - this.undoIndex;
		}
		
		/// <summary>
		/// Clears all undo paths available.
		/// </summary>
		public virtual void ClearUndos()
		{
			// A new list instead of Clear, so lists already handed out are left untouched.
			this.undoStack = new List<DocumentEventArgs>();
			this.undoIndex = 0;
		}
		
		#endregion
		
		/// <summary>
		/// Create a marker / caret / etc position in this document. Positions move around when 
		/// the document is modified, which makes them useful for markers, cursors, anchors etc.
		/// </summary>
		/// <param name="offset">An offset. This offset is clipped to 0 or this.Length.</param>
		public virtual Position CreatePosition(int offset)
		{
			// Clipped into [0, Length]; the position is held weakly, so callers must keep a
			// reference or it is dropped on the next edit.
			if (offset > this.Length) offset = this.Length;
			if (offset < 0) offset = 0;
			Position result = new Position(offset);
            this.marks.Add(new ZendeRel.Utils.WeakReference<Position>(result));
			return result;
		}
		
		/// <summary>
		/// Append text to the end of this document.
		/// </summary>
		public void Append(string text)
		{
			Replace(Length, 0, text);
		}
		
		/// <summary>
		/// Append the text of another document.
		/// </summary>
		public void Append(Document doc)
		{
			this.Replace(Length, 0, doc);
		}
		
		/// <summary>
		/// Insert text into this document.
		/// </summary>
		/// <param name="offset">An offset where in this document this text should be inserted.</param>
		/// <param name="text">Some text which will be inserted at that location.</param>
		public void Insert(int offset, string text)
		{
			Replace(offset, 0, text);
		}
		
		/// <summary>
		/// Insert the text of another document.
		/// </summary>
		/// <param name="offset">An offset where in this document this text should be inserted.</param>
		/// <param name="text">The special document whose text should be inserted at that location.</param>
		public void Insert(int offset, Document text)
		{
			Replace(offset, 0, text);
		}
		
		/// <summary>
		/// Remove text from the document.
		/// </summary>
		/// <param name="offset">An offset at which we are supposed to begin removing text.</param>
		/// <param name="len">Amount of text we are supposed to remove.</param>
		public virtual void Remove(int offset, int len)
		{
			Replace(offset, len, (Document)null);
		}
	
		/// <summary>
		/// Remove and insert text at the same time.
		/// </summary>
		/// <param name="offset">An offset at which we are supposed to begin removing text.</param>
		/// <param name="len">Amount of text we are supposed to remove.</param>
		/// <param name="text">The text we are supposed to replace it with.</param>
		public void Replace(int offset, int len, string text)
		{
			// Use the styles of the target document
			IDictionary textStyles = this.TextStyle.GetAttributes(offset).Attributes;
			// New text takes the text style at offset and the line style of the line holding
			// offset.
			IDictionary lineStyles = this.LineStyle.GetAttributes(Text.GetLineIndex(offset)).Attributes;
			Replace(offset, len, new Document(textStyles, lineStyles, text));
		}
		
		/// <summary>
		/// Remove and insert text at the same time.
		/// </summary>
		/// <param name="offset">An offset at which we are supposed to begin removing text.</param>
		/// <param name="len">Amount of text we are supposed to remove.</param>
		/// <param name="doc">Some special document whose text is supposed to replace the removed text.</param>
		public void Replace(int offset, int len, ReadOnlyDocument doc)
		{
			Replace(offset, len, doc.document);
		}
		
		/// <summary>
		/// Remove and insert text at the same time.
		/// </summary>
		/// <param name="offset">An offset at which we are supposed to begin removing text.</param>
		/// <param name="len">Amount of text we are supposed to remove.</param>
		/// <param name="doc">Some special document whose text is supposed to replace the removed text.</param>
		public virtual void Replace(int offset, int len, Document doc)
		{
			// Nothing to remove and nothing to insert is a no-op with no event.
			if (len == 0) {
				if (doc == null || doc.Length == 0) return;
			}
			Document before = null;
			// The removed text is copied before the veto so undo can put it back.
			if (len > 0) before = Subdocument(offset, len);
			DocumentEventArgs args = new DocumentEventArgs(this, DocumentChangeType.TextChange,
				offset, (ReadOnlyDocument)before, (ReadOnlyDocument)doc);
			
			if (CancelDocumentChange(args)) return;
			// Only an edit that actually changed something is recorded and reported.
			if (ReplaceImpl(offset, len, doc)) { // Tiny detail: ReplaceImpl(0,0,null) -> false
				Done(args);
			}
		}
			
		/// <summary>
		/// Replaces a document character with a special 'document graphic', such as an image.
		/// </summary>
		/// <param name="offset">Some offset in this document with contains exactly one character, OBJECT_REPLACEMENT_CHARACTER.</param>
		/// <param name="gr">A 'document graphic', i.e. an image.</param>
		public virtual void SetGraphic(int offset, DocumentGraphic gr)
		{
			// Offset must index an existing character, which is replaced together with its
			// graphic.
			if (offset < 0 || offset >= this.Length) throw new ArgumentOutOfRangeException();
			Document doc = Subdocument(offset, 1);
			doc.graphs.Set(0, gr);
			Replace(offset, 1, doc);
		}
		
		private bool ReplaceImpl(int offset, int len, Document doc)
		{
			// Remove first so the insert lands at the same offset in the shortened text.
			bool del = RemoveImpl(offset, len);
			bool ins = InsertImpl(offset, doc);
			if (del) return true;
			return ins;
		}
		
		private bool InsertImpl(int offset, Document text)
		{
			if (text == null) return false;
			// Keep the line styles consistent
			int line, nl;
			buffer.GetPosition(offset, out line, out nl);
			// Save the host line's style before the inserted text's line styles replace it.
			Hashtable preStyles = this.lineStyles.GetAttributes(line).ToHashtable();
			lineStyles.Replace(line, 1, text.lineStyles);
			// When the offset is mid-line (nl nonzero) the host line keeps its original style.
			if (nl != 0) lineStyles.SetAttributes(line, 1, preStyles);
			
			// No actual text changed.
			if (text.Length == 0) return true;
			
			buffer.Replace(offset, 0, text.buffer);
			styles.Replace(offset, 0, text.styles);
			graphs.Replace(offset, 0, text.graphs);
			
			int i = marks.Count;
			while (i-- > 0)
			{
				Position pair = marks[i].TypedTarget;
                if (pair == null) {
                    marks.RemoveAt(i);
                } else
				if (pair.Offset >= offset) {
					pair.Offset += text.Length;
				}
			}
			return true;
		}
		
		private bool RemoveImpl(int offset, int len)
		{
			if (len == 0) return false;
			// The range must lie inside the text; a zero length returned above without checking.
			if (offset < 0 || len < 0 || offset + len > buffer.Length) throw new ArgumentOutOfRangeException();
			int line, nl;
			buffer.GetPosition(offset, out line, out nl);
			// Line holding the end of the range; lines between are merged away.
			int endline = buffer.GetLineIndex(offset + len);
			// This is the next line not affected directly, 
			// even if it may be indirectly affected through text, (partial) deletion
			int nextline = nl == 0 ? line : (line + 1);
			
			buffer.Replace(offset, len, (string)null);
			styles.Remove(offset, len);
			// One line style is dropped for each line break removed, starting after the first line
			// touched.
			if (endline > line) lineStyles.Remove(nextline, endline - line);
			graphs.Remove(offset, len);
			
			// Just shift marks without further ado
			int i = marks.Count;
			while (i-- > 0)
			{
				Position pair = marks[i].TypedTarget;
                if (pair == null) {
                    marks.RemoveAt(i);
                } else
				if (pair.Offset >= offset && pair.Offset < offset + len) {
					pair.Offset = offset;
				} else
				if (pair.Offset >= offset) {
					pair.Offset -= len;
				}
			}
			return true;
		}

		/// <summary>
		/// Sets line styles for a range of lines.
		/// </summary>
		/// <param name="offset">As offset to the first line of a range of lines.</param>
		/// <param name="len">The amount of character which are on those lines.</param>
		/// <param name="styles">What line styles to override the already-given styles with.</param>
		public void SetLineStyles(int offset, int len, IDictionary styles)
		{
			if (len < 0)
			{
				return;
			}
			int begin;
			int end;
			int dummy;
			this.buffer.GetPosition(offset, out begin, out dummy);
			this.buffer.GetPosition(offset + len, out end, out dummy);
			// Count of lines touched inclusive, e.g. offsets on lines 2 and 4 give 3 lines.
			int lines = end - begin + 1;
			AttributedRange oldLines = lineStyles.Subrange(begin, lines);
            DocumentEventArgs dea = new DocumentEventArgs(this,
                DocumentChangeType.LineStyleChange, offset,
                (ReadOnlyAttributedRange)oldLines, (ReadOnlyAttributedRange)new AttributedRange(lines, styles));
        	if (CancelDocumentChange(dea)) return;
        	this.lineStyles.SetAttributes(begin, lines, styles);
        	Done(dea);
		}
		
		/// <summary>
		/// Set a single line style on a range of lines.
		/// </summary>
		/// <param name="offset">An offset to the first character of the first affected line,
		/// or anywhere on that line. </param>
		/// <param name="len">The length of the text which resides on those lines.</param>
		/// <param name="key">The line style attribute to be changed.</param>
		/// <param name="value">The value to change it to.</param>
		public void SetLineStyle(int offset, int len, object key, object value)
		{
			if (len < 0)
			{
				return;
			}
			int begin;
			int end;
			int dummy;
			this.buffer.GetPosition(offset, out begin, out dummy);
			this.buffer.GetPosition(offset + len, out end, out dummy);
			int lines = end - begin + 1;
			AttributedRange oldLines = lineStyles.Subrange(begin, lines);
			AttributedRange newLines = (AttributedRange)oldLines.Clone();
            newLines.SetAttribute(0, lines, key, value);
			DocumentEventArgs dea = new DocumentEventArgs(this,
				DocumentChangeType.LineStyleChange, offset,
				(ReadOnlyAttributedRange)oldLines, (ReadOnlyAttributedRange)newLines);
			if (CancelDocumentChange(dea)) return;
			lineStyles.Replace(begin, lines, newLines);
			Done(dea);
		}
		
		/// <summary>
		/// Apply some line style attributes over a range of lines.
		/// </summary>
		/// <param name="offset">An offset to the first character of the first affected line,
		/// or anywhere on that line. </param>
		/// <param name="len">The length of the text which resides on those lines.</param>
		/// <param name="styles">What line style attributes to override the already-given styles with.</param>
		public void ApplyLineStyles(int offset, int len, IDictionary styles)
		{
			if (len < 0)
			{
				return;
			}
			int begin;
			int end;
			int dummy;
			this.buffer.GetPosition(offset, out begin, out dummy);
			this.buffer.GetPosition(offset + len, out end, out dummy);
			int lines = end - begin + 1;
			AttributedRange oldLines = lineStyles.Subrange(begin, lines);
			AttributedRange newLines = (AttributedRange)oldLines.Clone();
            newLines.AddAttributes(0, lines, styles);
			DocumentEventArgs dea = new DocumentEventArgs(this,
				DocumentChangeType.LineStyleChange, offset,
				(ReadOnlyAttributedRange)oldLines, (ReadOnlyAttributedRange)newLines);
			if (CancelDocumentChange(dea)) return;
			lineStyles.Replace(begin, lines, newLines);
			Done(dea);
		}
		
		/// <summary>
		/// Sets text styles for a range of text.
		/// </summary>
		/// <param name="offset">An offset to the first character of a range of characters.</param>
		/// <param name="len">how much characters starting from offset is affected.</param>
		/// <param name="styles">What text styles to override the already-given styles with.</param>
		public void SetTextStyles(int offset, int len, IDictionary styles)
		{
			// An empty or negative range is a no-op with no event.
			if (len <= 0) return;
			AttributedRange oldStyle = this.styles.Subrange(offset, len);
			DocumentEventArgs dea = new DocumentEventArgs(this,
				DocumentChangeType.StyleChange, offset,
				(ReadOnlyAttributedRange)oldStyle, (ReadOnlyAttributedRange)new AttributedRange(len, styles));
			if (CancelDocumentChange(dea)) return;
			this.styles.SetAttributes(offset, len, styles);
			Done(dea);
		}
		
		/// <summary>
		/// Set a single text style on a range of text.
		/// </summary>
		/// <param name="offset">An offset to the first character of the range of characters.</param>
		/// <param name="len">The length of this range of characters.</param>
		/// <param name="key">The text style attribute to be changed.</param>
		/// <param name="value">The value to change it to.</param>
		public void SetTextStyle(int offset, int len, object key, object value)
		{
			if (len <= 0) return;
			AttributedRange oldStyle = styles.Subrange(offset, len);
			AttributedRange newStyle = (AttributedRange)oldStyle.Clone();
            newStyle.SetAttribute(0, len, key, value);
			DocumentEventArgs dea = new DocumentEventArgs(this,
				DocumentChangeType.StyleChange, offset,
				(ReadOnlyAttributedRange)oldStyle, (ReadOnlyAttributedRange)newStyle);
			if (CancelDocumentChange(dea)) return;
			styles.Replace(offset, len, newStyle);
			Done(dea);
		}
		
		/// <summary>
		/// Apply some text style attributes over a range of text.
		/// </summary>
		/// <param name="offset">An offset to the first character of the range of characters.</param>
		/// <param name="len">The length of this range of characters.</param>
		/// <param name="styles">What text style attributes to override the already-given styles with.</param>
		public void ApplyTextStyles(int offset, int len, IDictionary styles)
		{
			if (len <= 0) return;
			AttributedRange oldStyle = this.styles.Subrange(offset, len);
			AttributedRange newStyle = (AttributedRange)oldStyle.Clone();
            newStyle.AddAttributes(0, len, styles);
			DocumentEventArgs dea = new DocumentEventArgs(this,
				DocumentChangeType.StyleChange, offset,
				(ReadOnlyAttributedRange)oldStyle, (ReadOnlyAttributedRange)newStyle);
			if (CancelDocumentChange(dea)) return;
			this.styles.Replace(offset, len, newStyle);
			Done(dea);
		}
		
		/// <summary>
		/// Update all attributes of a text range at once, instead of setting them to constants.
		/// </summary>
		/// <param name="offset">An offset to the first character of the range of characters.</param>
		/// <param name="len">The length of this range of characters.</param>
		/// <param name="change">A function that converts current text attributes to new text attributes.</param>
		public void ChangeTextStyle(int offset, int len, Converter<ReadonlyHashtable, ReadonlyHashtable> change)
		{
			if (len <= 0) return;
			AttributedRange oldStyle = styles.Subrange(offset, len);
			AttributedRange newStyle = (AttributedRange)oldStyle.Clone();
            // The converter maps each current attribute set to a replacement set, applied to a
            // clone so the old range stays intact for undo.
            newStyle.ChangeAttributes(0, len, change);
			DocumentEventArgs dea = new DocumentEventArgs(this,
				DocumentChangeType.StyleChange, offset,
				(ReadOnlyAttributedRange)oldStyle, (ReadOnlyAttributedRange)newStyle);
			if (CancelDocumentChange(dea)) return;
			styles.Replace(offset, len, newStyle);
			Done(dea);
		}
		
		[NonSerialized]
		private Position lastPosition;

		/// <summary>
		/// Gets a special position which is always at the very end of the document.
		/// This special position is not stored anywhere. You can only ever have one.
		/// </summary>
		public Position LastPosition
		{
			// Same object for the document's whole life; it is not in marks and edits never shift
			// it.
			get { return lastPosition; }
		}
		
		/// <summary>
		/// The length of this document, in characters.
		/// </summary>
		public int Length
		{
			get { return this.buffer.Length; }
		}
		
		/// <summary>
		/// The number of lines the document consists of.
		/// </summary>
		public int LineCount
		{
			get { return this.buffer.LineCount; }
		}
		
		/// <summary>
		/// Access to the attributed ranges of lines.
		/// </summary>
		public ReadOnlyAttributedRange LineStyle
		{
			get { return this.readLineStyle; }
		}
		
		[NonSerialized]
		private ReadOnlyAttributedRange readLineStyle;
		
		/// <summary>
		/// Access to the attributed ranges of text.
		/// </summary>
		public ReadOnlyAttributedRange TextStyle
		{
			get { return this.readTextStyle; }
		}
		
		[NonSerialized]
		private ReadOnlyAttributedRange readTextStyle;

		/// <summary>
		/// Access to the buffer.
		/// </summary>
		public ReadOnlyBuffer Text
		{
			get { return readText; }
		}
		
		[NonSerialized]
		private ReadOnlyBuffer readText;
		
		/// <summary>
		/// Access to the embedded objects inside text.
		/// </summary>
		public ReadOnlyRangedObject Graphics
		{
			get { return this.readObjects; }
		}
		
		[NonSerialized]
		private ReadOnlyRangedObject readObjects;
		
		/// <summary>
		/// Extracts a sub-part of this document as a new document. Line breaks and
		/// styles are preserved.
		/// </summary>
		public Document Subdocument(int offset)
		{
			return Subdocument(offset, this.Length - offset);
		}
		
		/// <summary>
		/// Extracts a sub-part of this document as a new document. Line breaks and
		/// styles are preserved.
		/// </summary>
		public Document Subdocument(int offset, int len)
		{
			int line1, nl1, line2, nl2;
			buffer.GetPosition(offset, out line1, out nl1);
			buffer.GetPosition(offset + len, out line2, out nl2);
			
			Document subdoc = new Document();
			// Replace the empty parts of a fresh document, then rebuild the read-only views over
			// them.
			subdoc.buffer = this.buffer.SubBuffer(offset, len);
			subdoc.styles = this.styles.Subrange(offset, len);
			// Line styles cover every line touched, inclusive of both ends.
			subdoc.lineStyles = this.lineStyles.Subrange(line1, line2 - line1 + 1);
			subdoc.graphs = graphs.Subrange(offset, len);
			subdoc.InitReadonly();
			
			return subdoc;
		}
		
		#region marks
		// Positions handed out by CreatePosition are tracked weakly. The Replace() method shifts
		// all positions which are behind the change appropriately, and drops those that were collected.
		
		[NonSerialized]
		private List<ZendeRel.Utils.WeakReference<Position>> marks;
		[NonSerialized]
		private int undoIndex;
		[NonSerialized]
		private List<DocumentEventArgs> undoStack;
		private TextBuffer buffer;
		private AttributedRange styles;
		private AttributedRange lineStyles;
		private RangedObject graphs;
		
		#endregion
		
		/// <summary>
		/// A special implementation of Position which always refers to the last document.
		/// </summary>
		private class LastPos : Position
		{
			private Document document;
			
			/// <summary>
			/// Stored offset -1 makes IsValid false even though Offset reports the document length.
			/// </summary>
			public LastPos(Document doc) : base(-1)
			{
				this.document = doc;
			}
			
			/// <summary>
			/// Always refers to the last position of the document. 
			/// This position does not move around insertions or move away from being last. 
			/// Does not set the new position otherwise.
			/// </summary>
			public override int Offset
			{
                // Read live each time, so it always equals the current length.
                get { return document.Length; }
            }
			
			/// <summary>
			/// That one works as it always does.
			/// </summary>
			public override bool Equals(object obj)
			{
				if (obj is Position) {
					Position pos = (Position)obj;
					return Offset == pos.Offset;
				}
				return false;
			}
			
			/// <summary>
			/// The stored offset is always -1, so the hashcode is as well.
			/// </summary>
			public override int GetHashCode()
			{
				// Constant because Offset changes with every edit while the object stays the same.
				return -1;
			}
		}
	}
	
	/// <summary>
	/// Corresponds to a <see cref="Document"/>, except it is read-only.
	/// </summary>
	public class ReadOnlyDocument
	{
		#pragma warning disable 169, 414
		internal Document document;
		#pragma warning restore 169, 414
	
		/// <summary>
		/// Constructs a read-only wrapper around a document.
		/// </summary>
		/// <param name="doc">A document instance which is wrapped.</param>
		public ReadOnlyDocument(Document doc)
		{
			document = doc;
			// The field is assigned before the null check; the constructor still throws on null.
			if (doc == null) throw new ArgumentNullException();
		}
		
		/// <summary>
		/// Access to the attributed ranges of lines.
		/// </summary>
		public ReadOnlyAttributedRange LineStyle
		{
            get { return document.LineStyle; }
        }
		
		/// <summary>
		/// Access to the attributed ranges of text.
		/// </summary>
		public ReadOnlyAttributedRange TextStyle
		{
            get { return document.TextStyle; }
        }
		
		/// <summary>
		/// Access to the buffer.
		/// </summary>
		public ReadOnlyBuffer Text
		{
            get { return document.Text; }
        }
		
		/// <summary>
		/// Access to the embedded objects inside text.
		/// </summary>
		public ReadOnlyRangedObject Objects
		{
            get { return document.Graphics; }
        }
		
		/// <summary>
		/// Gets a special position which is always at the very end of the document. This 
		/// special position is not stored anywhere; you can only ever have one.
		/// </summary>
		public Position LastPosition
		{
			get { return document.LastPosition; }
		}
		
		/// <summary>
		/// The length of this document, in characters.
		/// </summary>
		public int Length
		{
			get { return document.Length; }
		}
		
		/// <summary>
		/// The number of lines the document consists of.
		/// </summary>
		public int LineCount
		{
			get { return document.LineCount; }
		}
		
		/// <summary>
		/// Wraps a Document instance in its read-only interface.
		/// </summary>
		/// <param name="doc">Some document, or null.</param>
		/// <returns>A read-only view of the same document, or null.</returns>
		public static explicit operator ReadOnlyDocument(Document doc)
		{
			// The cast maps null to null, so event data can carry a missing side.
			if (doc == null) return null;
			return new ReadOnlyDocument(doc);
		}
	}
}
