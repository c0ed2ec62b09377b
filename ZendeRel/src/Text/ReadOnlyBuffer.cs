using System;
using System.Collections.Generic;

namespace ZendeRel.Text
{
    /// <summary>
    /// Options of a text search: forward from Start or backward to it, wrapping round the ends
    /// when Loop is set.
    /// </summary>
    [Serializable]
    public class FindOption
    {
        public bool MatchCase;
        public bool WholeWord;
        public bool Forward = true;
        public bool Loop = true;
        public int Start;
    }

    /// <summary>
    /// Read access to a <see cref="TextBuffer"/>.
    /// </summary>
    public class ReadOnlyBuffer
    {
        private readonly TextBuffer buffer;

        public ReadOnlyBuffer(TextBuffer buffer)
        {
            if (buffer == null) throw new ArgumentNullException("buffer");
            this.buffer = buffer;
        }

        public int Length
        {
            get { return buffer.Length; }
        }

        public int LineCount
        {
            get { return buffer.LineCount; }
        }

        public char this[int offset]
        {
            get { return buffer[offset]; }
        }

        public int GetLineIndex(int offset)
        {
            return buffer.GetLineIndex(offset);
        }

        public void GetPosition(int offset, out int line, out int column)
        {
            buffer.GetPosition(offset, out line, out column);
        }

        /// <summary>The offset where the line starts; LineCount gives Length.</summary>
        public int GetLineOffset(int line)
        {
            return buffer.GetLineOffset(line);
        }

        /// <summary>A copy of the line, with its line break.</summary>
        public Fragment GetLine(int line)
        {
            return GetLineFragments(line, 1)[0];
        }

        /// <summary>Copies of count lines from first, sharing one array.</summary>
        public List<Fragment> GetLineFragments(int first, int count)
        {
            int start = GetLineOffset(first);
            char[] chars = new char[GetLineOffset(first + count) - start];
            buffer.CopyTo(start, chars, 0, chars.Length);
            List<Fragment> result = new List<Fragment>(count);
            for (int i = first; i < first + count; i++)
            {
                int s = GetLineOffset(i);
                result.Add(new Fragment(chars, s - start, GetLineOffset(i + 1) - s));
            }
            return result;
        }

        public string ToString(int offset, int len)
        {
            return buffer.ToString(offset, len);
        }

        public override string ToString()
        {
            return buffer.ToString();
        }

        /// <summary>
        /// The offset of the first match at or after option.Start (forward), or of the last match
        /// ending at or before it (backward); -1 when there is none.
        /// </summary>
        public int Find(string s, FindOption option)
        {
            if (string.IsNullOrEmpty(s)) return -1;
            string text = buffer.ToString();
            int start = Math.Max(0, Math.Min(option.Start, text.Length));
            int found = option.Forward ? FindForward(text, s, option, start, text.Length)
                : FindBackward(text, s, option, start, 0);
            if (found < 0 && option.Loop)
                found = option.Forward ? FindForward(text, s, option, 0, start + s.Length - 1)
                    : FindBackward(text, s, option, text.Length, start - s.Length + 1);
            return found;
        }

        /// <summary>First match starting in [from, to - s.Length].</summary>
        private static int FindForward(string text, string s, FindOption option, int from, int to)
        {
            StringComparison cmp = option.MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            to = Math.Min(to, text.Length);
            for (int i = from; i <= to - s.Length; i++)
            {
                i = text.IndexOf(s, i, to - i, cmp);
                if (i < 0) break;
                if (!option.WholeWord || IsWholeWord(text, i, s.Length)) return i;
            }
            return -1;
        }

        /// <summary>Last match lying in [0, end) that starts at or after min.</summary>
        private static int FindBackward(string text, string s, FindOption option, int end, int min)
        {
            StringComparison cmp = option.MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            for (int i = end - s.Length; i >= Math.Max(0, min); i--)
            {
                if (string.Compare(text, i, s, 0, s.Length, cmp) == 0 &&
                    (!option.WholeWord || IsWholeWord(text, i, s.Length)))
                    return i;
            }
            return -1;
        }

        private static bool IsWholeWord(string text, int i, int len)
        {
            return (i == 0 || !IsWordChar(text[i - 1])) && (i + len >= text.Length || !IsWordChar(text[i + len]));
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }
    }
}
