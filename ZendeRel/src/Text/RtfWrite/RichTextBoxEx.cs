/*
 * Declares paragraph alignments and a contract for rendering content into a stream.
 */
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;

namespace ZendeRel.Text.RtfWrite
{
    public enum WordTextAlign { Left, Center, Right, Justified };

    interface IWordStreamer
    {
        void RenderToStream(Stream ms);
    }
}
