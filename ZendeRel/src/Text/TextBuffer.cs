using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ZendeRel.Text
{
    /// <summary>
    /// The characters of a document and where its lines start. A line ends after '\n'; CR LF and
    /// CR are stored as '\n'. There is always at least one line, and only the last one can be empty.
    /// </summary>
    [Serializable]
    public class TextBuffer
    {
        private StringBuilder text;
        /// <summary>Offset of the first character of each line; lines[0] is 0.</summary>
        private List<int> lines = new List<int>();

        /// <summary>Reads all of the reader; null gives an empty buffer.</summary>
        public TextBuffer(TextReader reader)
        {
            text = new StringBuilder(reader == null ? "" : Normalize(reader.ReadToEnd()));
            lines.Add(0);
            Relines(0);
        }

        private static string Normalize(string s)
        {
            if (s == null || s.IndexOf('\r') < 0)
                return s;
            return s.Replace("\r\n", "\n").Replace('\r', '\n');
        }

        public int Length
        {
            get { return text.Length; }
        }

        public int LineCount
        {
            get { return lines.Count; }
        }

        public char this[int offset]
        {
            get { return text[offset]; }
        }

        /// <summary>The line holding the offset; Length gives the last line.</summary>
        public int GetLineIndex(int offset)
        {
            int lo = 0, hi = lines.Count - 1;
            while (lo < hi)
            {
                int mid = (lo + hi + 1) / 2;
                if (lines[mid] <= offset) lo = mid; else hi = mid - 1;
            }
            return lo;
        }

        public void GetPosition(int offset, out int line, out int column)
        {
            line = GetLineIndex(offset);
            column = offset - lines[line];
        }

        /// <summary>The offset where the line starts; LineCount gives Length.</summary>
        public int GetLineOffset(int line)
        {
            return line >= lines.Count ? text.Length : lines[line];
        }

        /// <summary>Replaces len characters at offset with s; null or "" only removes.</summary>
        public void Replace(int offset, int len, string s)
        {
            if (offset < 0 || len < 0 || offset + len > text.Length)
                throw new ArgumentOutOfRangeException();
            text.Remove(offset, len);
            if (!string.IsNullOrEmpty(s))
                text.Insert(offset, Normalize(s));
            Relines(GetLineIndex(offset));
        }

        public void Replace(int offset, int len, TextBuffer buffer)
        {
            Replace(offset, len, buffer == null ? null : buffer.ToString());
        }

        public TextBuffer SubBuffer(int offset, int len)
        {
            return new TextBuffer(new StringReader(text.ToString(offset, len)));
        }

        public void CopyTo(int offset, char[] destination, int destinationIndex, int count)
        {
            text.CopyTo(offset, destination, destinationIndex, count);
        }

        public string ToString(int offset, int len)
        {
            return text.ToString(offset, len);
        }

        public override string ToString()
        {
            return text.ToString();
        }

        /// <summary>Finds the line starts again from the given line on.</summary>
        private void Relines(int fromLine)
        {
            lines.RemoveRange(fromLine + 1, lines.Count - fromLine - 1);
            for (int i = lines[fromLine]; i < text.Length; i++)
                if (text[i] == '\n')
                    lines.Add(i + 1);
        }
    }
}
