/*
 * Represents one table row as a cell range from column 0 through the table's last column of that
 * single row, with a settable height and cell access by column.
 */
namespace ZendeRel.Text.RtfWrite
{
	using System;
	
    public class WordRow : WordCellRange
    {
        internal int height;
        internal int index;

        public int Index
        {
            get
            {
                return this.index;
            }
        }

        public void SetRowHeight(int Height)
        {
            this.height = Height;
        }

        internal WordRow(WordTable WordTable, int index)
        {
            this.WordTable = WordTable;
            this.index = index;
            this.startColumn = 0;
            // For example, a 4-column table gives columns 0 to 3.
            this.endColumn = WordTable.columns - 1;
            this.startRow = index;
            this.endRow = index;
        }

        public WordCell this[int column]
        {
            get
            {
                return this.WordTable.Cell(this.index, column);
            }
        }
    }
}
