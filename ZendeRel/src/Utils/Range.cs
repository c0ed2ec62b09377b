using System;

namespace ZendeRel.Utils
{
    /// <summary>
    /// This structure is useful for comparing ranges of 
    /// numbers (or letters).  It has normalizes to absolute
    /// value, so -2 -> 2 contains 1.  Equals is implemented
    /// and works as expected so it can be used as a key in
    /// </summary>
    public struct Range : IComparable<Range>
    {
        private int first;
        private int last;

        /// <summary>
        /// Single-value range whose Length is 0.
        /// </summary>
        public Range(int n)
        {
            first = last = n;
        }

        /// <summary>
        /// Constructs a new range object
        /// </summary>
        /// <param name="first">The lesser of the two numbers</param>
        /// <param name="last">The larger of the two numbers</param>
        public Range(int first, int last)
        {
            // Order is not enforced; Minimum and Maximum sort the ends, so Range(5, 2) contains 3.
            this.first = first;
            this.last = last;
        }

        /// <summary>
        /// Constructs a new range from an existing object
        /// </summary>
        /// <param name="r">The original range object</param>
        /// <param name="last">The last number of the range</param>
        public Range(Range r, int last)
        {
            // Keeps the original First and replaces only Last.
            this.first = r.First;
            this.last = last;
        }

        /// <summary>
        /// Tests to see if a number is within a specified range
        /// </summary>
        /// <param name="i">Number for test</param>
        /// <returns>True if number is in range</returns>
        public bool Contains(int i)
        {
            // Inclusive at both ends.
            return (Minimum <= i) && (i <= Maximum);
        }

        /// <summary>
        /// Gets the initial value used to create this range
        /// </summary>
        public int First
        {
            get { return first; }
        }

        /// <summary>
        /// Gets the last value used to create this range
        /// </summary>
        public int Last
        {
            get { return last; }
        }

        /// <summary>
        /// Gets the smaller of the two numbers used to create this range
        /// </summary>
        public int Minimum
        {
            get
            {
                if (First < Last)
                {
                    return First;
                }
                else
                {
                    return Last;
                }
            }
        }

        /// <summary>
        /// Gets the larger of the two numbers used to create this range
        /// </summary>
        public int Maximum
        {
            get
            {
                if (First < Last)
                {
                    return Last;
                }
                else
                {
                    return First;
                }
            }
        }

        /// <summary>
        /// Gets the absolute length of this range
        /// </summary>
        public int Length
        {
            // Range(2, 5) and Range(5, 2) both give 3.
            get { return Maximum - Minimum; }
        }

        public bool Equals(Range other)
        {
            // Compares the ends as given, so Range(2, 5) and Range(5, 2) are not equal, though
            // they share a hash code.
            return first == other.first && last == other.last;
        }

        public int CompareTo(Range other)
        {
            // Orders by Minimum only, so ranges with the same Minimum compare as 0 even when they
            // are not equal.
            return Minimum - other.Minimum;
        }

        public override bool Equals(object o)
        {
            return(o is Range) ? Equals((Range)o) : false;
        }

        public override int GetHashCode()
        {
            // The halves of the Minimum hash are swapped before the XOR so that ranges with equal
            // ends do not all hash to 0; Range(3, 3) gives 196611.
            int h = Minimum.GetHashCode();
            h = h << 16 | h >> 16;
            return h ^ Maximum.GetHashCode();
        }

        /// <summary>
        /// Returns a string representation of the given range.  
        /// </summary>
        /// <returns>A string representation of the range in the form of "(1 => 2)"</returns>
        public override string ToString()
        {
            // Shows the ends in the order given, so Range(5, 2) prints "(5 => 2)".
            return(string.Format("({0} => {1})", First, Last));
        }

    }
}
