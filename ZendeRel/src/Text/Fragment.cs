using System;

namespace ZendeRel.Text
{
    /// <summary>
    /// A piece of text inside a character array, e.g. one line of a buffer including its line break.
    /// It holds its own copy of the text, so it stays valid when the buffer changes.
    /// </summary>
    [Serializable]
    public struct Fragment
    {
        public readonly char[] Array;
        public readonly int Offset;
        public readonly int Length;

        public Fragment(char[] array, int offset, int length)
        {
            Array = array;
            Offset = offset;
            Length = length;
        }

        public char this[int index]
        {
            get { return Array[Offset + index]; }
        }

        /// <summary>The part of this fragment from pos with len characters.</summary>
        public Fragment Sub(int pos, int len)
        {
            return new Fragment(Array, Offset + pos, len);
        }

        public override string ToString()
        {
            return Length == 0 ? "" : new string(Array, Offset, Length);
        }

        public string ToString(int pos, int len)
        {
            return len <= 0 ? "" : new string(Array, Offset + pos, len);
        }
    }
}
