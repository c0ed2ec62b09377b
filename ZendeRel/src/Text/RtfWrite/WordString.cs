/*
 * Holds a string, optionally run through Utility.Encode when constructed, and writes the bytes
 * that Utility.StringToByte gives for it to a stream.
 */
using System.IO;
using System.Windows.Forms;

namespace ZendeRel.Text.RtfWrite
{
    internal class WordString : IWordStreamer
    {
        public WordString(string Value, bool DoEncoding)
    {
            if (DoEncoding)
                this._value = Utility.Encode(Value);
            else
                this._value = Value;
    }

        public void RenderToStream(Stream ms)
    {
            byte[] b = Utility.StringToByte(this._value);
        ms.Write(b, 0, b.Length);
    }

        private string _value;

    }
}
