/*
 * Declares the layout side of a Document: its measured sizes, word wrap and line width, painting
 * and selection boxes, and the offset queries that caret movement uses, namely hit testing, line
 * start and length, and the next cluster or word stop.
 */
using System;
using System.Drawing;

using ZendeRel.Utils;

namespace ZendeRel.Text
{
    public interface IDocumentUI : IDisposable
    {
        Document Document { get; set; }
        event EventHandler<DocumentUIEventArgs> DocumentChanged;
        SizeF DocumentPreferredSize { get; }
        SizeF DocumentSize { get; }
        float DocumentHeight { get; }
        bool WordWrap { get; set; }
        float LineWidth { get; set; }
        TextSelectionArea GetSelectionRegion(PaintUIEventArg e);
        float Paint(PaintUIEventArg e);
        int HitTest(PointF p);
        void GetNextChar(int offset, out RectangleF tightBounds, out RectangleF lineBounds);
        void GetLineInfo(int offset, out int startOffset, out int len);
        int NextOffset(int offset, bool forward, ScriptMove move);
    }
}
