/*
 * Lays out a Document as a list of LineRun objects, one per document line, and answers layout
 * queries over it: sizes, line lookup by text offset or y position, hit testing, caret and
 * selection geometry, and painting. Each layout pass gets a disposable ScriptAnalysisEventArgs
 * from the GraphicSource delegate. It builds runs through GetLineRuns, wraps them with LineWrap,
 * and then restamps YOffset and TextOffset with UpdateLineYOffsets; the lookups binary-search
 * those stamps, so they hold only after that last step. Document edits arrive through
 * HDocumentChanged, which rebuilds just the changed lines. Curve mode lays wrapped lines along a
 * GraphicsPath, and an instance can copy another's layout through WysiwygUI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Runtime.CompilerServices;

using System.Drawing.Drawing2D;
using System.Windows.Forms;

using NScribe;
using ZendeRel.Controls;

namespace ZendeRel.Text
{
	/// <summary>
	/// Represents the graphical UI information for a Document.
	/// </summary>
    public class DocumentUI : IDocumentUI, IDisposable
    {
        /// <summary>
        /// Not null after construction, since a default ScriptSettings is used when none is given.
        /// WysiwygUI replaces it with the model's instance, so the two then share one object.
        /// </summary>
        private ScriptSettings settings;
        /// <summary>
        /// May stay null until the FontCache property creates one. Dispose disposes it even when
        /// the caller passed the cache in.
        /// </summary>
        private FontCache fontCache;
        private Document document;
        /// <summary>
        /// Factory delegate invoked for each layout, hit-test or offset pass. Callers dispose each
        /// returned ScriptAnalysisEventArgs with using, so every pass gets a fresh one.
        /// </summary>
        private GraphicSource gSource;
        /// <summary>
        /// One LineRun per document line, in document order, with wrapped lines hanging off each
        /// entry as SubLines. Null while no document is set, and the queries check for that before
        /// use.
        /// </summary>
        private List<LineRun> bufferedLines;

        #region Curve Mode

        /// <summary>
        /// When non-null, curve mode is on: WordWrap reports true and the wrap width comes from the
        /// path's width.
        /// </summary>
        private GraphicsPath gPath;
        /// <summary>
        /// Added to each visual line's start x when painting or computing selections in curve mode.
        /// </summary>
        private float curveOffset = 0.0f;
        /// <summary>
        /// Chooses how the block of lines is shifted relative to the curve when UpdateLineYOffsets
        /// computes MidPath values.
        /// </summary>
        private TextPosition vPathPosition;

        #endregion Curve Mode

        #region Internal

        /// <summary>
        /// Set only through WysiwygUI, and cleared by the property setters and layout passes. It
        /// therefore stays set only until this instance's own layout changes. While it is set,
        /// Paint asks for logical widths.
        /// </summary>
        private DocumentUI wysiwygModel;
        /// <summary>
        /// Are we printing?
        /// </summary>
        public bool Printing;

        #endregion Internal

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentUI"/> class with
        /// the specified <see cref="GraphicSource"/>.
        /// </summary>
        /// <param name="gs">The graphic source to be used by the DocumentUI.</param>
        public DocumentUI(GraphicSource gs)
        : 
            this(gs, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentUI"/> class with
        /// the specified <see cref="GraphicSource"/> and <see cref="ScriptSettings"/>
        /// instance.
        /// </summary>
        /// <param name="gs">The graphic source to be used by the DocumentUI.</param>
        /// <param name="ss">The settings for the DocumentUI object.</param>
        public DocumentUI(GraphicSource gs, ScriptSettings ss)
            :
            this(gs, ss, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentUI"/> class with
        /// the specified <see cref="GraphicSource"/> and <see cref="FontCache"/>.
        /// </summary>
        /// <param name="gs">The graphic source to be used by the DocumentUI.</param>
        /// <param name="fc">The font draw cache.</param>
        public DocumentUI(GraphicSource gs, FontCache fc)
            :
            this(gs, null, fc)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentUI"/> class with
        /// the specified <see cref="GraphicSource"/>, <see cref="ScriptSettings"/>
        /// instance and font draw cache.
        /// </summary>
        /// <param name="gs">The graphic source to be used by the DocumentUI.</param>
        /// <param name="ss">The settings for the DocumentUI object.</param>
        /// <param name="fc">The font draw cache.</param>
        public DocumentUI(GraphicSource gs, ScriptSettings ss, FontCache fc)
        {
            // Only the graphic source is required. Settings fall back to a default instance, and
            // the font cache is created on first use of the FontCache property.
            if (gs == null)
                throw new ArgumentNullException("GraphicSource");
            gSource = gs;
            settings = ss;
            if (settings == null)
                settings = new ScriptSettings();
            fontCache = fc;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentUI"/> class with
        /// the specified <see cref="GraphicSource"/> and a model <see cref="DocumentUI"/>.
        /// </summary>
        /// <param name="model">The model DocumentUI object for this instance.</param>
        /// <param name="gs">The graphic source to be used by the DocumentUI.
        /// </param>
        public DocumentUI(DocumentUI model, GraphicSource gs) : this(model, gs, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentUI"/> class with
        /// the specified <see cref="GraphicSource"/> and model
        /// <see cref="DocumentUI"/>, and <see cref="FontCache"/>.
        /// </summary>
        /// <param name="model">The model DocumentUI object for this instance.</param>
        /// <param name="gs">The graphic source to be used by the DocumentUI.
        /// </param>
        /// <param name="fc">The font draw cache.</param>
        public DocumentUI(DocumentUI model, GraphicSource gs, FontCache fc)
            : this(model, gs, null, fc)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentUI"/> class with
        /// the specified <see cref="GraphicSource"/>, a <see cref="ScriptSettings"/>
        /// instance, and model <see cref="DocumentUI"/>.
        /// </summary>
        /// <param name="model">The model DocumentUI object for this instance.</param>
        /// <param name="gs">The graphic source to be used by the DocumentUI.</param>
        /// <param name="ss">The settings for the DocumentUI object.
        /// </param>
        public DocumentUI(DocumentUI model, GraphicSource gs, ScriptSettings ss) : this(model, gs, ss, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentUI"/> class with
        /// the specified <see cref="GraphicSource"/>, a <see cref="ScriptSettings"/>
        /// instance, a model <see cref="DocumentUI"/>, and <see cref="FontCache"/>.
        /// </summary>
        /// <param name="model">The model DocumentUI object for this instance.</param>
        /// <param name="gs">The graphic source to be used by the DocumentUI.</param>
        /// <param name="ss">The settings for the DocumentUI object.</param>
        /// <param name="fc">The font draw cache.</param>
        public DocumentUI(DocumentUI model, GraphicSource gs, ScriptSettings ss, FontCache fc)
            : this(gs, ss, fc)
        {
            // The model is checked after chaining, so the settings and font cache are already set
            // before WysiwygUI overwrites the settings and layout state with the model's.
            if (model == null)
                throw new ArgumentNullException("DocumentUI");
            WysiwygUI = model;
        }

        /// <summary>
        /// Frees all resources referenced by this DocumentUI that can be recreated.
        /// </summary>
        public void Dispose()
        {
            // Assigning null unsubscribes from the document and still raises DocumentChanged to
            // the current handlers. Only after that are the handlers dropped.
            if (fontCache != null)
                fontCache.Dispose();
            Document = null;
            documentChanged = null;
        }

        /// <summary>
        /// The <see cref="GraphicSource"/> object for this DocumentUI instance.
        /// </summary>
        public GraphicSource GraphicSource
        {
            get { return gSource; }
        }

        /// <summary>
        /// The font draw cache.
        /// </summary>
        public FontCache FontCache
        {
            get
            {
                // Created lazily, so no cache is built unless it is needed.
                if (fontCache == null)
                    fontCache = new FontCache();
                return fontCache;
            }
        }

        /// <summary>
        /// The script settings object.
        /// </summary>
        public ScriptSettings Settings
        {
            get { return settings; }
        }

        /// <summary>
        /// Defaults to breaking at words; the combined flag goes unchanged to LineRun.LineWrap.
        /// </summary>
        private LineBreak lineBreak = LineBreak.Word | LineBreak.AtLeastOneCharFlag;
        public LineBreak LineBreak
        {
            get
            {
                return lineBreak;
            }
            set
            {
                // A new break rule triggers LineWrap even when no width is set. LineWrap only
                // wraps when WordWrap is true, but it always restamps offsets.
                wysiwygModel = null;
                if (lineBreak == value)
                    return;
                lineBreak = value;
                LineWrap();
            }
        }

        /// <summary>
        /// -1 means no width; wrapping needs a width above -1.
        /// </summary>
        private float lineWidth = -1;
        public float LineWidth
        {
            get
            {
                return lineWidth;
            }
            set
            {
                wysiwygModel = null;
                // Any negative width is stored as -1, which switches wrapping off. Example:
                // setting -5 stores -1, and WordWrap then returns false whatever the flag says.
                if (value < 0)
                    value = -1;
                if (lineWidth == value)
                    return;
                lineWidth = value;
                // A width change needs a rewrap only while wrapping is in effect; otherwise lines
                // keep their natural width.
                if (WordWrap)
                    LineWrap();
            }
        }

        /// <summary>
        /// The requested flag only; the effective value is what the WordWrap property returns.
        /// </summary>
        private bool wordWrap = true;
        /// <summary>
        /// Returns if our text is word wrapped.
        /// </summary>
        public bool WordWrap
        {
            get
            {
                // Wrapping is in effect when a width is set and the flag is on, or whenever a
                // curve path exists, because curve mode always wraps to the path width.
                return ((lineWidth > -1 && wordWrap) || gPath != null);
            }
            set
            {
                wysiwygModel = null;
                // Comparing the effective value before and after skips the rewrap when the flag
                // changes without effect, e.g. toggling it while LineWidth is -1.
                bool oldVal = WordWrap;
                wordWrap = value;
                if (WordWrap != oldVal)
                    LineWrap();
            }
        }

        public float CurveOffset
        {
            get
            {
                return curveOffset;
            }
            set
            {
                // Only the stored value changes. Paint and selection code read it each time, so no
                // relayout is needed.
                wysiwygModel = null;
                curveOffset = value;
            }
        }

        public GraphicsPath CurvePath
        {
            get
            {
                return gPath;
            }
            set
            {
                wysiwygModel = null;
                // The curve is moved to the origin before comparing and storing, and its width
                // becomes the wrap width; null turns curve mode off.
                if (value != null)
                    value = PathCrawler.MoveTo(value, new PointF(0, 0));
                if (object.Equals(gPath, value))
                    return;
                // The previous path is disposed before it is replaced. Setting null leaves
                // lineWidth at the old path's width, so with the flag on, plain wrapping continues
                // at that width.
                if (gPath != null)
                    gPath.Dispose();
                gPath = value;
                if (gPath != null)
                    lineWidth = PathCrawler.GetWidth(value);
                // Rewraps even when the path was cleared, so offsets are restamped for the
                // non-curve layout.
                LineWrap();
            }
        }

        public TextPosition TextPosition
        {
            get
            {
                return vPathPosition;
            }
            set
            {
                wysiwygModel = null;
                if (vPathPosition == value)
                    return;
                vPathPosition = value;
                // In curve mode line placement depends on this value, so offsets and MidPath
                // values are recomputed. Without a curve the value is only stored.
                if (gPath != null)
                    UpdateLineYOffsets();
            }
        }

        //Use the Document property to set.

        public List<LineRun> LogicalLines
        {
            get
            {
                // Returns the live list, not a copy; null while no document is set.
                return bufferedLines;
            }
        }

        /// <summary>
        /// Lines, including lines caused from any line wrap.
        /// </summary>
        public IEnumerable<LineRun> VisualLines
        {
            get
            {
                // Each call builds a new enumerator over the current lines and the current
                // WordWrap value.
                return new VisualLineEnumerator(LogicalLines, WordWrap);
            }
        }

        private DrawCache drawCache;
        /// <summary>
        /// True only for a cache this instance created itself. An assigned cache belongs to the
        /// caller and is never disposed here.
        /// </summary>
        private bool drawCacheOwner;
        public DrawCache DrawCache
        {
            get
            {
                // A missing or disposed cache is replaced by a new one that this instance owns.
                if (drawCache == null || drawCache.IsDisposed)
                {
                    drawCache = new DrawCache();
                    drawCacheOwner = true;
                }
                return drawCache;
            }
            set
            {
                if (drawCache == value)
                    return;
                // Only a self-created cache is disposed when another is assigned.
                if (drawCache != null && drawCacheOwner)
                    drawCache.Dispose();
                drawCache = value;
                drawCacheOwner = false;
            }
        }

        public DocumentUI WysiwygUI
        {
            get
            {
                return wysiwygModel;
            }
            set
            {
                // Detaching the current document first unsubscribes its handler and clears the
                // lines. That setter also clears wysiwygModel, so the model is stored only
                // afterwards.
                Document = null;
                wysiwygModel = value;
                if (value != null)
                {
                    // Layout state is copied field by field. The document and curve path objects
                    // are shared with the model, while each line run is copied with LineRun.Copy
                    // instead of reusing the model's list.
                    settings = value.settings;
                    lineBreak = value.lineBreak;
                    lineWidth = value.lineWidth;
                    document = value.document;
                    // Subscribes to the shared document, so its edits rebuild this instance's
                    // lines as well.
                    document.DocumentChanged += HDocumentChanged;
                    wordWrap = value.wordWrap;
                    gPath = value.gPath;
                    curveOffset = value.curveOffset;
                    vPathPosition = value.vPathPosition;
                    bufferedLines = new List<LineRun>(value.bufferedLines.Count);
                    foreach (LineRun sLine in value.bufferedLines)
                    {
                        bufferedLines.Add(sLine.Copy());
                    }
                }
            }
        }

        public Document Document
        {
            get
            {
                return document;
            }
            set
            {
                wysiwygModel = null;
                if (document == value)
                    return;
                // The old size is taken before anything changes. The event rectangle can then
                // cover both the old and the new extent, including area the document no longer
                // occupies.
                RectangleF oldDocRect = new RectangleF(new PointF(), DocumentSize);
                if (document != null)
                {
                    document.DocumentChanged -= HDocumentChanged;
                }

                document = value;
                if (document != null)
                {
                    document.DocumentChanged += HDocumentChanged;
                    // Full layout: every document line becomes a LineRun, then all are wrapped and
                    // restamped, using one analysis context that is disposed at the end.
                    using (ScriptAnalysisEventArgs ea = gSource.Invoke(this))
                    {
                        bufferedLines = GetLineRuns(ea,
                            document, 0, document.LineCount);
                        LineWrap(ea);
                    }
                }
                else
                    bufferedLines = null;
                if (documentChanged != null)
                {
                    RectangleF docRect = new RectangleF(new PointF(), DocumentSize);
                    docRect = RectangleF.Union(oldDocRect, docRect);
                    this.documentChanged(this, new DocumentUIEventArgs(docRect));
                }
            }
        }

        private void HDocumentChanged(object sender, DocumentEventArgs e)
        {
            wysiwygModel = null;
            // The old size is captured first, as in the Document setter, so a shrinking document
            // still reports its former area.
            RectangleF oldDocRect = new RectangleF((Point)new Point(), DocumentSize);
            using (ScriptAnalysisEventArgs ea = gSource.Invoke(this))
            {
                int oldLineCount = e.LineEndBefore - e.LineStart + 1;
                int newLineCount = e.LineEndAfter - e.LineStart + 1;
                List<LineRun> newLines = GetLineRuns(ea,
                    document, e.LineStart, newLineCount);

                // Only the rebuilt lines are wrapped; untouched lines keep their earlier wrap
                // results.
                if (WordWrap)
                {
                    foreach (LineRun sLine in newLines)
                    {
                        sLine.LineWrap(ea, lineWidth, lineBreak);
                    }
                }
                bufferedLines.RemoveRange(e.LineStart, oldLineCount);
                bufferedLines.InsertRange(e.LineStart, newLines);

                // Restamps from the first changed line onward, since later lines shift in both y
                // and text offset.
                UpdateLineYOffsets(e.LineStart);
            }
            if (documentChanged != null)
            {
                RectangleF docRect = new RectangleF(new PointF(), DocumentSize);
                docRect = RectangleF.Union(oldDocRect, docRect);
                // Reads YOffset after the restamp above. The reported area runs from the top of
                // the first changed line to the bottom of the union of old and new document
                // rectangles, across its full width.
                float yOffset = bufferedLines[e.LineStart].YOffset;
                RectangleF changeRect = new RectangleF(0, yOffset, docRect.Width,
                    docRect.Bottom - yOffset);
                this.documentChanged(this, new DocumentUIEventArgs(e, changeRect));
            }
        }

        /// <summary>
        /// Backing delegate, raised directly by the Document setter and HDocumentChanged. The
        /// public accessors below add and remove handlers under a lock.
        /// </summary>
        private event EventHandler<DocumentUIEventArgs> documentChanged;

        /// <summary>
        /// Occurs when the document changes. 
        /// </summary>
        public event EventHandler<DocumentUIEventArgs> DocumentChanged
        {
            // Synchronized on an instance accessor locks the instance itself, so concurrent
            // subscribe and unsubscribe calls are serialized.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { documentChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { documentChanged -= value; }
        }

        /// <summary>
        /// Get the size of the whole document.
        /// </summary>
        public SizeF DocumentSize
        {
            get
            {
                // With no document the size is empty. Without wrapping, the unwrapped size is
                // returned directly.
                if (bufferedLines == null)
                    return new Size();
                if (!WordWrap)
                    return DocumentPreferredSize;
                // Width is the widest visual line measured from x = 0, including its indent and
                // wrap start. Height comes from DocumentHeight, which relies on current YOffset
                // values.
                float width = 0, tLineWidth;
                foreach (LineRun sLine in VisualLines)
                {
                    tLineWidth = sLine.Width + sLine.Indent;
                    if (WordWrap)
                        tLineWidth += sLine.LineStart;
                    if (tLineWidth > width)
                        width = tLineWidth;
                }
                return new SizeF(width, DocumentHeight);
            }
        }

        /// <summary>
        /// Get the preferred/logical size of the whole document without line wrapping.
        /// </summary>
        public SizeF DocumentPreferredSize
        {
            get
            {
                if (bufferedLines == null)
                    return new Size();
                // Sums the logical line heights and takes the widest logical line width; indents
                // and wrap starts are not counted here.
                float height = 0, width = 0;
                foreach (LineRun sLine in LogicalLines)
                {
                    height += sLine.LineHeight;
                    if (sLine.Width > width)
                        width = sLine.Width;
                }
                return new SizeF(width, height);
            }
        }

        /// <summary>
        /// Height of the document in pixels.
        /// </summary>
        public float DocumentHeight
        {
            get
            {
                // The bottom is the last logical line's YOffset plus its full height, which is the
                // sum of its sublines when wrapped. Example: a last line at YOffset 100 with
                // sublines 14 and 16 high gives 130.
                if (bufferedLines == null)
                    return 0;
                LineRun lastLine = bufferedLines[bufferedLines.Count - 1];
                float thisLineHeight = 0;
                if (WordWrap && lastLine.SubLines != null)
                {
                    foreach (LineRun sLine in lastLine.SubLines)
                    {
                        thisLineHeight += sLine.LineHeight;
                    }
                }
                else
                    thisLineHeight = lastLine.LineHeight;
                return lastLine.YOffset + thisLineHeight;
            }
        }

        /// <summary>
        /// Line wrap the lines calculated, if any.
        /// </summary>
        private void LineWrap()
        {
            // Wraps inside its own analysis context and disposes it afterwards. The overload below
            // serves callers that already hold a context.
            using (ScriptAnalysisEventArgs ea = gSource.Invoke(this))
            {
                LineWrap(ea);
            }
        }

        private void LineWrap(ScriptAnalysisEventArgs ea)
        {
            wysiwygModel = null;
            // Offsets are restamped even when not wrapping, so switching wrapping off restores
            // unwrapped heights and offsets.
            if (WordWrap && bufferedLines != null)
            {
                foreach (LineRun sLine in bufferedLines)
                {
                    sLine.LineWrap(ea, lineWidth, lineBreak);
                }
            }
            UpdateLineYOffsets();
        }

        private void UpdateLineYOffsets()
        {
            UpdateLineYOffsets(0);
        }

        private void UpdateLineYOffsets(int startOffset)
        {
            wysiwygModel = null;
            if (bufferedLines == null)
                return;
            startOffset--;
            if (startOffset < 0)
                startOffset = 0;
            if (gPath != null)
                startOffset = 0;
            for (int i = startOffset; i < bufferedLines.Count; i++)
            {
                LineRun currentLine = bufferedLines[i];
                float lineOffset = 0;
                int lineTextOffset = 0;
                // A wrapped line's height is the sum of its sublines, and each subline's text
                // offset is accumulated from the logical line's start. Example: a line at
                // TextOffset 40 wrapped into fragments of 12 and 8 characters gives sublines at 40
                // and 52, and the next line starts at 60.
                if (WordWrap && currentLine.SubLines != null)
                {
                    foreach (LineRun wrapLine in currentLine.SubLines)
                    {
                        lineOffset += wrapLine.LineHeight;
                        wrapLine.TextOffset = currentLine.TextOffset + lineTextOffset;
                        lineTextOffset += wrapLine.Frag.Length;
                    }
                }
                else
                {
                    lineOffset = currentLine.LineHeight;
                    lineTextOffset = currentLine.Frag.Length;
                }
                if (i < bufferedLines.Count - 1)
                {
                    LineRun nextLine = bufferedLines[i + 1];
                    nextLine.YOffset = currentLine.YOffset + lineOffset;
                    nextLine.TextOffset = currentLine.TextOffset + lineTextOffset;
                }
            }

            if (gPath != null)
            {
                float path;
                // The shift moves the whole block relative to the curve: Above puts the lines
                // above it, Middle centres them, and anything else leaves them below. Example:
                // DocumentHeight 40 with Middle gives -20; a subline at y 10 that is 20 high then
                // has its midline at offset 0, right on the curve.
                switch (vPathPosition)
                {
                    case TextPosition.Above:
                        path = -DocumentHeight;
                        break;
                    case TextPosition.Middle:
                        path = -DocumentHeight / 2;
                        break;
                    default:
                        path = 0;
                        break;
                }
                foreach (LineRun sLine in bufferedLines)
                {
                    foreach (LineRun wLine in sLine.SubLines)
                    {
                        float offset = path + GetYOffset(wLine) + wLine.LineHeight / 2;
                        wLine.MidPath = PathCrawler.Offset(gPath, offset);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the logical line holding the text offset, or null with no document.
        /// </summary>
        public LineRun GetLineRun(int offset)
        {
            if (bufferedLines == null)
                return null;
            return bufferedLines[GetLogicalLineIndex(offset)];
        }

        /// <summary>
        /// Binary search over line start offsets. It returns the line whose range from its
        /// TextOffset up to the next line's holds the offset, the last line for offsets past its
        /// start, and -1 with no document. Example: starts 0, 10 and 25 with offset 12 return 1 at
        /// once, while offset 30 moves left to 2 and returns 2.
        /// </summary>
        public int GetLogicalLineIndex(int offset)
        {
            if (bufferedLines == null)
                return -1;
            int left = 0;
            int right = bufferedLines.Count - 1;
            int mid = right / 2;
            while (left < right)
            {
                if (offset < bufferedLines[mid].TextOffset)
                    right = mid - 1;
                else if (mid < bufferedLines.Count - 1 &&
                    offset >= bufferedLines[mid + 1].TextOffset)
                    left = mid + 1;
                else
                    return mid;
                mid = (left + right) / 2;
            }
            return left;
        }

        /// <summary>
        /// Same search as GetLogicalLineIndex, but over YOffset. A y above the first line gives 0,
        /// a y below the last gives the last index, and with no document the result is 0, not -1.
        /// </summary>
        public int GetLineNumber(float yPos)
        {
            if (bufferedLines == null)
                return 0;
            int left = 0;
            int right = bufferedLines.Count - 1;
            int mid = right / 2;
            while (left < right)
            {
                if (yPos < bufferedLines[mid].YOffset)
                    right = mid - 1;
                else if (mid < bufferedLines.Count - 1 &&
                    yPos >= bufferedLines[mid + 1].YOffset)
                    left = mid + 1;
                else
                    return mid;
                mid = (left + right) / 2;
            }
            //Line might have been less than left.
            return left;
        }

        public LineRun GetLogicalLineRun(float yPos)
        {
            if (bufferedLines == null)
                return null;
            return bufferedLines[GetLineNumber(yPos)];
        }

        /// <summary>
        /// Walks the sublines adding their heights and returns the first whose bottom lies below
        /// yPos. A y past the last subline yields the last one, and an unwrapped line is returned
        /// as it is.
        /// </summary>
        public LineRun GetVisualLineRun(float yPos)
        {
            if (bufferedLines == null)
                return null;
            LineRun line = GetLogicalLineRun(yPos);
            float offset = line.YOffset;
            if (WordWrap && line.SubLines != null)
            {
                foreach (LineRun wLine in line.SubLines)
                {
                    offset += wLine.LineHeight;
                    line = wLine;
                    if (yPos < offset)
                        break;
                }
            }
            return line;
        }

        /// <summary>
        /// For a wrapped subline the y is derived: its logical line's YOffset plus the heights of
        /// the sublines listed before it. Logical lines, and any line when not wrapping, use
        /// YOffset directly.
        /// </summary>
        public float GetYOffset(LineRun lr)
        {
            if (!WordWrap || lr.LogicalLine == null)
                return lr.YOffset;
            LineRun logLine = lr.LogicalLine;
            float offset = logLine.YOffset;
            foreach (LineRun line in logLine.SubLines)
            {
                if (object.ReferenceEquals(line, lr))
                    break;
                offset += line.LineHeight;
            }
            return offset;
        }

        /// <summary>
        /// Collapses the leading position and trailing count into one caret offset.
        /// </summary>
        public virtual int HitTest(PointF p)
        {
            int trailing;
            int offset = HitTest(p, out trailing);
            return offset + trailing;
        }

        /// <summary>
        /// Returns the text position nearest a given display point.
        /// </summary>
        /// <param name="p">The point used to determine the text position.</param>
        /// <param name="trailing">The trailing position. The leading position is the number returned.</param>
        /// <returns>The text position nearest the display point.</returns>
        public int HitTest(PointF p, out int trailing)
        {
            trailing = 0;
            if (bufferedLines == null)
                return 0;
            using (ScriptAnalysisEventArgs ea = gSource.Invoke(this))
            {
                LineRun line = GetVisualLineRun(p.Y);
                ea.Line = line;
                // In wrap mode the x is made relative to the subline's start before XToCP. Adding
                // the line's TextOffset then makes the result document-relative.
                int fragOffset = line.TextOffset;
                if (WordWrap)
                    p.X -= line.LineStart;
                return fragOffset + line.XToCP(ea, p.X, out trailing);
            }
        }

        public int NextOffset(int offset, bool forward, ScriptMove move)
        {
            if (LogicalLines == null)
                return 0;
            // Offsets outside 0 to Length throw. At either end no move is possible, so the end
            // itself is returned.
            if (offset < 0 ||
                offset > document.Length)
                throw new ArgumentOutOfRangeException();
            //Will move beyond the line.
            if (forward && offset == document.Length)
                return document.Length;
            if (!forward && offset == 0)
                return 0;
            // Works in line-relative terms: the line moves the caret, and the delta is applied to
            // the document offset. Example: a line at TextOffset 20 and offset 23 give line offset
            // 3; if the line returns 5, the result is 25. A negative result is clamped to 0.
            LineRun line = GetLineRun(offset);
            int lineOffset = offset - line.TextOffset;
            int newOffset = line.NextOffset(lineOffset, forward, move);
            int next = offset + (newOffset - lineOffset);
            if (next < 0)
                next = 0;
            return next;
        }

        /// <summary>
        /// This method returns an updated geometry for the current selection
        /// range of the paint arguments.
        /// </summary>
        /// <returns>A TextSelectionArea containing the geometric data for the
        /// selected text range.</returns>
        public TextSelectionArea GetSelectionRegion(PaintUIEventArg e)
        {
            // Wraps the paint graphics in a temporary analysis context and uses the paint's
            // selection bounds.
            using (ScriptAnalysisEventArgs ea = new ScriptAnalysisEventArgs(e.Graphics, this))
            {
                return GetSelectionRegion(ea, e.SelectionStart, e.SelectionEnd);
            }
        }

        /// <summary>
        /// This method returns an updated geometry for the given selection
        /// range of this DocumentUI instance.
        /// </summary>
        /// <returns>A TextSelectionArea containing the geometric data for the
        /// selected text range.</returns>
        public TextSelectionArea GetSelectionRegion(ScriptAnalysisEventArgs ea, int selAnchor, int selLead)
        {
            TextSelectionArea sp = new TextSelectionArea();

            // Both ends are clamped to the document and put in order, so the anchor may come after
            // the lead. An empty document or a collapsed selection yields an empty area.
            if (Document == null || Document.Length == 0)
                return sp;
            if (selAnchor < 0)
                selAnchor = 0;
            if (selAnchor > document.Length)
                selAnchor = document.Length;
            if (selLead < 0)
                selLead = 0;
            if (selLead > document.Length)
                selLead = document.Length;

            int temp;
            if (selAnchor > selLead)
            {
                temp = selAnchor;
                selAnchor = selLead;
                selLead = temp;
            }

            if (selAnchor == selLead)
                return sp;

            // Line indices come from the document text, so they must match bufferedLines entry for
            // entry.
            int anchorLine = document.Text.GetLineIndex(selAnchor);
            int leadLine = document.Text.GetLineIndex(selLead);
            float yOffset = bufferedLines[anchorLine].YOffset;
            List<LineRun> runs = new List<LineRun>();
            // A one-element list, reused so the visual lines of one logical line can be enumerated
            // at a time.
            runs.Add(null);
            for (int lineOffset = anchorLine; lineOffset <= leadLine; lineOffset++)
            {
                runs[0] = bufferedLines[lineOffset];
                VisualLineEnumerator vs = new VisualLineEnumerator(runs, WordWrap);
                float lineHeight, startLine;
                foreach (LineRun xLine in vs)
                {
                    lineHeight = xLine.LineHeight;
                    startLine = (WordWrap) ? xLine.LineStart : 0;
                    if (gPath != null)
                        startLine += CurveOffset;
                    ea.Line = xLine;
                    // Selection bounds are passed relative to each visual line, so they can be
                    // negative or past its end, and each line adds its own part to sp. yOffset
                    // accumulates visual line heights from the top of the first line.
                    xLine.GetSelectionRegion(ea, startLine, yOffset,
                        selAnchor - xLine.TextOffset,
                        selLead - xLine.TextOffset, sp);
                    yOffset += lineHeight;
                }
            }
            return sp;
        }

        /// <summary>
        /// Paint the text, in a line run fashion.
        /// </summary>
        /// <param name="e">Information about this paint call.</param>
        /// <returns>The ending position of the paint (y).</returns>
        public virtual float Paint(PaintUIEventArg e)
        {
            // Copies the printing and font quality flags onto the graphics wrapper before laying
            // out the paint.
            using (ScriptAnalysisEventArgs ea = new ScriptAnalysisEventArgs(e.Graphics, this))
            {
                ea.Graphics.Printing = e.Printing;
                ea.Graphics.FontQuality = e.FontQuality;
                return Paint(ea, e.Rectangle, e.WholeLine,
                    e.SelectionStart, e.SelectionEnd, e.SelectionBack);
            }
        }

        private float Paint(ScriptAnalysisEventArgs ea, RectangleF rect,
            bool wholeLine, int selAnchor, int selLead, Color selBackground)
        {
            // Logical widths are requested only while this instance is a copy of a model, i.e.
            // while WysiwygUI is set.
            ea.ApplyLogicalWidth = WysiwygUI != null;
            if (bufferedLines == null)
                return rect.Y;
            int firstLine, lastLine;
            // The one-pixel margin on each side takes in lines that touch the rectangle's edges.
            firstLine = GetLineNumber(rect.Y - 1);
            lastLine = GetLineNumber(rect.Bottom + 1);
            float yOffset = bufferedLines[firstLine].YOffset;
            List<LineRun> runs = new List<LineRun>();
            runs.Add(null);
            for (int lineOffset = firstLine; lineOffset <= lastLine; lineOffset++)
            {
                runs[0] = bufferedLines[lineOffset];
                VisualLineEnumerator vs = new VisualLineEnumerator(runs, WordWrap);
                float lineHeight, startLine;
                bool paintThis;
                foreach (LineRun xLine in vs)
                {
                    lineHeight = xLine.LineHeight;
                    startLine = (WordWrap) ? xLine.LineStart : 0;
                    if (gPath != null)
                        startLine += CurveOffset;
                    ea.Line = xLine;
                    paintThis = true;
                    // With wholeLine, lines starting above the rectangle are skipped, and painting
                    // stops before a line that would cross the bottom, returning that line's top.
                    // Curve mode skips these checks because its lines follow the path rather than
                    // their y.
                    if (wholeLine && gPath == null)
                    {
                        if (yOffset < rect.Y - 1)
                            paintThis = false;
                        if (yOffset + lineHeight > rect.Bottom + 1)
                            return yOffset;
                    }
                    // Lines starting at or below the bottom are not painted, and the check after
                    // the line then ends the loop.
                    if (yOffset >= rect.Bottom && gPath == null)
                    {
                        paintThis = false;
                    }
                    if (paintThis)
                    {
                        xLine.Paint(ea, startLine,
                            yOffset, rect,
                            selAnchor - xLine.TextOffset,
                            selLead - xLine.TextOffset,
                            selBackground);
                    }
                    yOffset += lineHeight;
                    // Returns the y just below the last line handled, which tells the caller where
                    // painting stopped.
                    if (yOffset > rect.Bottom && gPath == null)
                    {
                        return yOffset;
                    }
                }
            }
            return yOffset;
        }
        /// <summary>
        /// Gives the box of the character at the offset: its tight glyph box, and the same x span
        /// over the full line height.
        /// </summary>
        public void GetNextChar(int offset, out RectangleF tightBounds, out RectangleF lineBounds)
        {
            int startOffset, length;
            OffsetUIInfo info = GetOffsetLocation(offset,
                out startOffset, out length);
            tightBounds = info.NextChar;
            lineBounds = info.NextLine;
        }

        /// <summary>
        /// Reports the start offset and length of the visual line holding the offset.
        /// </summary>
        public void GetLineInfo(int offset, out int startOffset, out int len)
        {
            GetOffsetLocation(offset, out startOffset, out len);
        }
        /// <summary>
        /// Geometry around a caret offset: boxes for the character after the offset and the one
        /// before it, each as a tight glyph box and a full line-height box.
        /// </summary>
        protected class OffsetUIInfo
        {
            /// <summary>
            /// The exact rectangle of this script run.
            /// </summary>
            public RectangleF NextChar, NextLine, PreviousChar, PreviousLine;
        }

        /// <summary>
        /// Finds the visual line holding the offset, then the line holding the character before it,
        /// and measures both characters.
        /// </summary>
        protected virtual OffsetUIInfo GetOffsetLocation(int offset,
            out int startOffset, out int len)
        {
            startOffset = len = 0;
            if (bufferedLines == null)
                return new OffsetUIInfo();
            int logIndex = GetLogicalLineIndex(offset);
            LineRun logLine = bufferedLines[logIndex],
                line = logLine, lastLine = null, lineBefore = null;
            float yOffset = line.YOffset;
            // The first subline is taken without a check. Each later subline replaces it only when
            // the offset is at or past its start; the previous height is then added to yOffset and
            // the previous subline is remembered.
            if (WordWrap && line.SubLines != null)
            {
                foreach (LineRun wLine in line.SubLines)
                {
                    if (lastLine == null)
                        line = wLine;
                    else
                    {
                        if (offset < wLine.TextOffset)
                            break;
                        yOffset += lastLine.LineHeight;
                        lineBefore = line;
                        line = wLine;
                    }
                    lastLine = wLine;
                }
            }
            int lineOffset = offset - line.TextOffset;
            float startX = (WordWrap) ? line.LineStart : 0;
            startX += line.Indent;

            // The character before the offset lies on the same line unless the offset starts that
            // line. It is then on the previous subline or on the last visual line of the previous
            // logical line, and at the very start of the document the same line is used.
            LineRun prevLine;
            float prevOffset = yOffset;
            if (lineOffset > 0)
                prevLine = line;
            else if (lineBefore != null)
            {
                prevLine = lineBefore;
                prevOffset -= prevLine.LineHeight;
            }
            else if (logIndex > 0)
            {
                // Enumerating the previous logical line and keeping the last item finds its last
                // visual line.
                List<LineRun> runs = new List<LineRun>(
                    new[] { bufferedLines[logIndex - 1] });
                prevLine = null;
                foreach (LineRun wLine in new VisualLineEnumerator(runs, WordWrap))
                {
                    prevLine = wLine;
                }
                prevOffset -= prevLine.LineHeight;
            }
            else
                prevLine = line;

            startOffset = line.TextOffset;
            len = line.LastLineOffset;

            using (ScriptAnalysisEventArgs ea = this.GraphicSource.Invoke(this))
            {
                OffsetUIInfo info = new OffsetUIInfo();
                float x, width, height, dHeight;
                ea.Line = line;
                line.GetCharBoxInfo(ea, lineOffset,
                    out x, out width, out height, out dHeight);

                x += startX;

                GetRectangles(yOffset, line.LineHeight,
                    x, width, height, dHeight,
                    out info.NextChar, out info.NextLine);

                if (prevLine != null)
                {
                    ea.Line = prevLine;
                    prevLine.GetCharBoxInfo(ea, offset - 1 - prevLine.TextOffset,
                        out x, out width, out height, out dHeight);
                    x += ((WordWrap) ? prevLine.LineStart : 0) + prevLine.Indent;

                    // The x is moved to the previous character's right edge and the width negated,
                    // so the box is anchored at that edge and reaches back over the character.
                    x += width;
                    width = -width;

                    GetRectangles(prevOffset, prevLine.LineHeight,
                        x, width, height, dHeight,
                        out info.PreviousChar, out info.PreviousLine);
                }
                else
                {
                    // Without a previous line, a zero-width box at the next character's x is used.
                    GetRectangles(yOffset, line.LineHeight,
                        x, 0, height, dHeight,
                        out info.PreviousChar, out info.PreviousLine);
                }

                return info;
            }
        }

        /// <summary>
        /// The fifth argument is added to yPos to give the char box top, and the sixth is its
        /// height; the line box spans the whole line height at the same x and width.
        /// GetOffsetLocation passes GetCharBoxInfo's height and dHeight outputs in those places.
        /// </summary>
        private static void GetRectangles(float yPos, float height,
            float x, float width, float dh, float runheight,
            out RectangleF charRect, out RectangleF lineRect)
        {
            charRect = new RectangleF();
            charRect.X = x;
            charRect.Width = width;
            charRect.Y = yPos + dh;
            charRect.Height = runheight;
            lineRect = new RectangleF();
            lineRect.X = x;
            lineRect.Width = width;
            lineRect.Y = yPos;
            lineRect.Height = height;
        }

        /// <summary>
        /// This method returns a simple <see cref="GraphicSource"/> that can be
        /// used to create DocumentUI instances from the specified Control instance.
        /// </summary>
        /// <param name="ctrl">The Control used to create the DocumentUI.</param>
        /// <returns>An instance of a simple GraphicSource class that can be
        /// used in DocumentUI instances. The source object cannot be serialized.
        /// </returns>
        public static GraphicSource GetSource(Control ctrl)
        {
            // The delegate captures ctrl and creates a new analysis context on each call; the
            // caller disposes it.
            return delegate(DocumentUI docUI)
            {
                return new ScriptAnalysisEventArgs(ctrl, docUI);
            };
        }

        /// <summary>
        /// This method returns a simple <see cref="GraphicSource"/> that can be
        /// used to create DocumentUI instances from the specified Graphics instance.
        /// </summary>
        /// <param name="gr">The Graphics object used to create the DocumentUI.</param>
        /// <returns>An instance of a simple GraphicSource class that can be
        /// used in DocumentUI instances. The source object cannot be serialized.
        /// </returns>
        public static GraphicSource GetSource(Graphics gr)
        {
            // Same as the Control overload, capturing the Graphics instead.
            return delegate(DocumentUI docUI)
            {
                return new ScriptAnalysisEventArgs(gr, docUI);
            };
        }

        /// <summary>
        /// This method returns a simple <see cref="GraphicSource"/> that can be
        /// used to create DocumentUI instances from the specified Image instance.
        /// </summary>
        /// <param name="img">The Image object used to create the DocumentUI.</param>
        /// <returns>An instance of a simple GraphicSource class that can be
        /// used in DocumentUI instances. The source object cannot be serialized.
        /// </returns>
        public static GraphicSource GetSource(Image img)
        {
            // Same as the Control overload, capturing the Image instead.
            return delegate(DocumentUI docUI)
            {
                return new ScriptAnalysisEventArgs(img, docUI);
            };
        }

        /// <summary>
        /// Builds one LineRun for each of lineCount lines starting at lineStart. It merges script
        /// analysis, the document's text styles and its embedded graphics into a StyleRange over
        /// each line's characters, then shapes and measures each run. fragStart tracks the current
        /// line's document offset so document-wide ranges can be made line-relative.
        /// </summary>
        public static List<LineRun> GetLineRuns(ScriptAnalysisEventArgs ea, Document doc,
            int lineStart, int lineCount)
        {
            List<LineRun> list = new List<LineRun>();
            List<Fragment> lineFrag = doc.Text.GetLineFragments(lineStart, lineCount);
            int fragStart = doc.Text.GetLineOffset(lineStart);
            int xLineOffset = lineStart;
            foreach (Fragment frag in lineFrag)
            {
                // Line style is read by line index, which advances once per fragment.
                LineStyle lStyle = new LineStyle(doc.LineStyle.GetAttributes(xLineOffset).Attributes);
                xLineOffset++;
                StyleRange<RunInfo> pRuns = new StyleRange<RunInfo>(
                    new RunInfo(), frag.Length);

                if (frag.Length == 0)
                {
                    // this allows us to create a ScriptRun that is empty
                    //  so we can apply cursor line hieght correctly.
                    LineRun lr = new LineRun(frag, true);
                    lr.Style = lStyle;
                    list.Add(lr);
                    lr.LogicalSummary = new ScriptRunSummary[0];
                    lr.LogAttrs = new ScriptLogAttr[0];
                    // Metrics come from the font of a default TextStyle: ascent and descent give
                    // the extent above and below the baseline.
                    TextMetric tm = ea.FontCache.GetFont(ea.Graphics.GdiGraphics, new TextStyle()).GetMetric(ea.Graphics.GdiGraphics);
                    lr.Above = tm.Ascent;
                    lr.Below = tm.Descent;
                    //Give room for an average sized character, seems to work.
                    lr.TailWidth = lr.Width = tm.AveCharWidth / 2f;
                }
                else
                {
                    #region 2 Get Attributes

                    RunInfo sInfo = new RunInfo(new TextStyle());
                    ScriptState state = ea.Settings.State;
                    // The paragraph direction from the line style seeds the itemizer, and
                    // right-to-left lines also get the Arabic number context.
                    switch (lStyle.BidiLevel)
                    {
                        case BidiLevel.RightToLeft:
                            state.BidiLevel = BidiLevel.RightToLeft;
                            state.ArabicNumContext = true;
                            break;
                        case BidiLevel.LeftToRight:
                        default:
                            state.BidiLevel = BidiLevel.LeftToRight;
                            state.ArabicNumContext = false;
                            break;
                    }
                    Script.Itemize(frag.Array, frag.Offset, frag.Length,
                        ea.Settings.Control, state,
                        ea.sItems);

                    // Each script item covers the characters from its CharPos up to the next
                    // item's CharPos, so entry j+1 marks the end of item j.
                    for (int j = 0; j < ea.sItems.Length; j++)
                    {
                        sInfo.A = ea.sItems[j].A;
                        pRuns.SetStyle(sInfo.Copy(),
                            ea.sItems[j].CharPos,
                            ea.sItems[j + 1].CharPos - ea.sItems[j].CharPos);
                    }

                    // Text style items overlapping the line are clipped to it and applied,
                    // replacing only the Style field. Example: an item at document offset 5 with
                    // next location 30, on a line starting at 10 with length 12, becomes line
                    // range 0 to 11.
                    int doFirst = doc.TextStyle.IndexAtOffset(fragStart);
                    int doLast = doc.TextStyle.IndexAtOffset(fragStart + frag.Length - 1);

                    //Go through each item and send it to the script engine.
                    for (int i = doFirst; i <= doLast; i++)
                    {
                        AttributedRange.AttributedItem item = doc.TextStyle[i];
                        if (item.Length == 0)
                            continue;
                        int location = item.Location - fragStart;
                        int locationEnd = item.NextLocation - fragStart - 1;
                        if (location < 0)
                            location = 0;
                        if (locationEnd >= frag.Length)
                            locationEnd = frag.Length - 1;
                        sInfo.Style = new TextStyle(item.Attributes);
                        pRuns.Apply(location, 1 + locationEnd - location, sInfo,
                            RunInfoFlag.Style);
                    }

                    // Each graphic is attached as a one-character Object at its offset. An index
                    // of -1 from IndexAtOffset is skipped, and so is any graphic starting before
                    // the line.
                    int docFirst = doc.Graphics.IndexAtOffset(fragStart);
                    int docLast = doc.Graphics.IndexAtOffset(fragStart + frag.Length - 1);
                    for (int i = docFirst; i <= docLast; i++)
                    {
                        if (i != -1)
                        {
                            sInfo.Object = new LocatedGraphic(doc.Graphics[i]);
                            if (sInfo.Object.Offset >= fragStart)
                                pRuns.Apply(sInfo.Object.Offset - fragStart, 1, sInfo,
                                    RunInfoFlag.Object);
                        }
                    }
                    #endregion 2 Get Attributes
                    // Advanced only here, since an empty line adds nothing to the offset.
                    fragStart += frag.Length;

                    LineRun lr = new LineRun(frag, true);
                    lr.Style = lStyle;
                    list.Add(lr);
                    ea.Line = lr;
                    List<ScriptRun> runs = new List<ScriptRun>();
                    List<ScriptRun> vRuns = new List<ScriptRun>();
                    List<ScriptRunSummary> sList = new List<ScriptRunSummary>();
                    float fCharWidth = 0;
                    for (int i = 0; i < pRuns.Count; i++)
                    {
                        StyleItem<RunInfo> item = pRuns[i];
                        ScriptRun sRun = new ScriptRun(lr);
                        sRun.FragOffset = item.Location;
                        sRun.FragLength = item.Length;
                        sRun.DocObject = item.Style.Object;
                        sRun.Style = item.Style.Style;
                        sRun.A = item.Style.A;
                        if (item.Style.A.ScriptProperties.Control)
                            sRun.ControlRun = true;
                        vRuns.Clear();
                        // When a run cannot be shaped as a whole, it is split into one-character
                        // runs shaped one by one, each keeping the run's style, object, analysis
                        // and control flag.
                        if (sRun.ShapePlace(ea))
                            vRuns.Add(sRun);
                        else
                        {
                            for (int j = 0; j < sRun.FragLength; j++)
                            {
                                ScriptRun sRun2 = new ScriptRun(lr);
                                sRun2.FragOffset = sRun.FragOffset + j;
                                sRun2.FragLength = 1;
                                sRun2.DocObject = sRun.DocObject;
                                sRun2.Style = sRun.Style;
                                sRun2.A = sRun.A;
                                sRun2.ControlRun = sRun.ControlRun;
                                sRun2.ShapePlace(ea);
                                vRuns.Add(sRun2);
                            }
                        }
                        // Line width is the sum of run widths, and fCharWidth ends up as the
                        // average character width of the last run.
                        for (int j = 0; j < vRuns.Count; j++)
                        {
                            sRun = vRuns[j];
                            sRun.GetLogicalWidths();
                            lr.Width += sRun.Width;
                            fCharWidth = sRun.AvgCharWidth;
                            runs.Add(sRun);
                            sList.Add(sRun.ToSummary());
                        }
                    }
                    ea.Runs = runs.ToArray();
                    lr.LogicalSummary = sList.ToArray();
                    //Give room for an average sized character, seems to work.
                    lr.Width += fCharWidth / 2;
                    // Records the added half-character room separately from the measured run
                    // widths.
                    lr.TailWidth = fCharWidth / 2;

                    // Once all runs are measured, tabs, logical attributes and the line height are
                    // set up on the line.
                    lr.TabsSetup(ea, 0);
                    lr.GetLogAttr(ea);
                    lr.GetHeight();
                }
            }
            return list;
        }

        /// <summary>
        /// Style value for a StyleRange: the script analysis, text style and embedded graphic of a
        /// character range. Equals and GetHashCode cover all three fields.
        /// </summary>
        private class RunInfo : IStyle, ICloneable
        {
            public ScriptAnalysis A;
            public TextStyle Style;
            public LocatedGraphic Object;

            public RunInfo()
            {
            }

            public RunInfo(TextStyle style) : this()
            {
                Style = style;
            }

            public object Clone()
            {
                return this.MemberwiseClone();
            }

            /// <summary>
            /// Shallow copy: the Style and Object references are shared with the original.
            /// </summary>
            public RunInfo Copy()
            {
                return (RunInfo)this.MemberwiseClone();
            }

            public override int GetHashCode()
            {
                int hash = A.GetHashCode();
                if (Style != null)
                    hash ^= Style.GetHashCode();
                if (Object != null)
                    hash ^= Object.GetHashCode();
                return hash;
            }

            public override bool Equals(object obj)
            {
                if (obj is RunInfo)
                {
                    RunInfo xObj = (RunInfo)obj;
                    if (!A.Equals(xObj.A))
                        return false;
                    if (!object.Equals(Style, xObj.Style))
                        return false;
                    return object.Equals(Object, xObj.Object);
                }
                return false;
            }

            /// <summary>
            /// Returns a copy of this value with only the fields selected in flag taken from model;
            /// flags can be combined. Example: RunInfoFlag.Style replaces the text style and keeps
            /// the analysis and the graphic.
            /// </summary>
            public IStyle Apply(IStyle model, object flag)
            {
                RunInfo nm = (RunInfo)model;
                RunInfo copy = (RunInfo)this.MemberwiseClone();
                RunInfoFlag theFlag = (RunInfoFlag)flag;
                if ((theFlag & RunInfoFlag.Analysis) != 0)
                    copy.A = nm.A;
                if ((theFlag & RunInfoFlag.Object) != 0)
                    copy.Object = nm.Object;
                if ((theFlag & RunInfoFlag.Style) != 0)
                    copy.Style = nm.Style;
                return copy;
            }

            public void Write(Stream s)
            {
            }

            public void Read(Stream s)
            {
            }
        }

        /// <summary>
        /// Bits telling RunInfo.Apply which fields to take from the model.
        /// </summary>
        [Flags]
        private enum RunInfoFlag
        {
            Analysis = 1,
            Style = 2,
            Object = 4
        }
    }
}
