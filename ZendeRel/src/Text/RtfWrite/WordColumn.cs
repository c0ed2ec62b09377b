/*
 * A column of a WordTable, seen as a cell range spanning every row of that column, that stores a
 * relative width and scales it to an absolute width against the sum of all columns' relative
 * widths. The scaled width is cached after its first read.
 */
using System;
using System.Windows.Forms;


namespace ZendeRel.Text.RtfWrite
{
    public class WordColumn:WordCellRange
    {
        internal int Width = 0; //RTF column are defined by the width of the right side
        internal int index;
        int compensatedWidth;

        public int Index
        {
            get
            {
                return index;
            }
        }

        internal WordColumn(WordTable WordTable, int index)
        {
            this.WordTable = WordTable;
            this.index = index;

            base.startColumn = index;
            base.endColumn = index;

            base.startRow = 0;
            // The row span is fixed from the table's row count at construction.
            base.endRow = WordTable.rows - 1;
        }

        public void SetWidth(int RelativeWidth)
        {
            Width = RelativeWidth;
        }

        internal int CompensatedWidth
        {
            get
            {
                // Zero means not yet computed. After the first read, later SetWidth calls do not
                // change the result.
                if (this.compensatedWidth != 0)
                    return compensatedWidth;

                float total = 0;
                foreach (WordColumn c in base.WordTable.rtfColumns)
                    total += c.Width;

                // The cast applies before the multiply. Table width 1000 with widths 1 and 2 gives
                // 1000/3 = 333.3, truncated to 333, and 333 * 2 = 666 for the second column.
                compensatedWidth = (int)(WordTable.width / total) * this.Width;

                return compensatedWidth;
            }
        }

    }
}
