using System;
using System.Drawing;
using NScribe.Rendering;
using ZendeRel.Utils;

namespace ZendeRel.Text
{
    public enum DocumentChangeType
    {
        TextChange,
        StyleChange,
        LineStyleChange,
        DocumentGraphicAttached
    }

    public delegate ScriptAnalysisEventArgs GraphicSource(DocumentUI docUI);

    /// <summary>
    /// A change of a document layout: the area to paint again, and the document change behind it
    /// (null when the whole document was replaced).
    /// </summary>
    public class DocumentUIEventArgs : EventArgs
    {
        public readonly RectangleF Rectangle;
        public readonly DocumentEventArgs DocumentEvent;

        public DocumentUIEventArgs(RectangleF rectangle)
        {
            Rectangle = rectangle;
        }

        public DocumentUIEventArgs(DocumentEventArgs e, RectangleF rectangle)
        {
            DocumentEvent = e;
            Rectangle = rectangle;
        }
    }
}
