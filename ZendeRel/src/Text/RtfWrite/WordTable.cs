/*
 * Builds an RTF table as a grid of cells, one WordRow per row and one WordColumn per column, all
 * made in the constructor. Callers reach them through Cell, Row and Column and write escaped text
 * into cells. RenderToStream writes each row as a \trowd definition whose \cellx right edges add
 * up the column widths, then each cell's text as a paragraph in the table. As an IWordStreamer,
 * the table can be written out in turn with a document's other pieces.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ZendeRel.Text.RtfWrite
{
    /// <summary>
    /// A block of cells of a table: its rows and columns from start to end.
    /// </summary>
    public class WordCellRange
    {
        /// <summary>
        /// The table the range belongs to. Row and column bounds are inclusive: a whole 3 by 4
        /// table spans rows 0 to 2 and columns 0 to 3.
        /// </summary>
        internal WordTable WordTable;
        internal int startColumn, endColumn, startRow, endRow;
    }

    /// <summary>A cell of a table and its text.</summary>
    public class WordCell : WordCellRange
    {
        /// <summary>
        /// Holds RTF that is already escaped; it is written out between \intbl and \cell.
        /// </summary>
        internal readonly StringBuilder text = new StringBuilder();

        /// <summary>
        /// A cell is a range of one row and one column, so each start equals its end.
        /// </summary>
        internal WordCell(WordTable table, int row, int column)
        {
            WordTable = table;
            startRow = endRow = row;
            startColumn = endColumn = column;
        }

        public void Write(string s)
        {
            // Each call appends, so several writes join up in one cell.
            text.Append(Utility.Encode(s));
        }
    }

    /// <summary>
    /// A table in RTF, its columns as wide as their relative widths share of the table width.
    /// </summary>
    public class WordTable : WordCellRange, IWordStreamer
    {
        /// <summary>
        /// The grid size, fixed by the constructor. The default width below, 9360 twips, is 6.5
        /// inches: letter paper's 8.5 inches less two one-inch margins.
        /// </summary>
        internal int columns, rows;
        /// <summary>Width of the table in twips.</summary>
        internal int width = 9360;
        internal readonly List<WordColumn> rtfColumns = new List<WordColumn>();
        private readonly List<WordRow> rtfRows = new List<WordRow>();
        /// <summary>
        /// Indexed [row, column], like Cell.
        /// </summary>
        private readonly WordCell[,] cells;

        public WordTable(int rows, int columns)
        {
            this.rows = rows;
            this.columns = columns;
            // The table is its own owner, and its range covers the whole grid.
            WordTable = this;
            endRow = rows - 1;
            endColumn = columns - 1;
            // Every cell exists from the start, so Cell never gives null inside the grid and
            // throws outside it.
            cells = new WordCell[rows, columns];
            for (int r = 0; r < rows; r++)
            {
                rtfRows.Add(new WordRow(this, r));
                for (int c = 0; c < columns; c++)
                    cells[r, c] = new WordCell(this, r, c);
            }
            for (int c = 0; c < columns; c++)
            {
                WordColumn col = new WordColumn(this, c);
                // Each column starts with width 1; other values can be set later through Column.
                col.SetWidth(1);
                rtfColumns.Add(col);
            }
        }

        public WordCell Cell(int row, int column)
        {
            return cells[row, column];
        }

        public WordColumn Column(int index)
        {
            return rtfColumns[index];
        }

        public WordRow Row(int index)
        {
            return rtfRows[index];
        }

        /// <summary>
        /// Writes all rows. Each row repeats the column edges, because RTF defines cells row by
        /// row.
        /// </summary>
        public void RenderToStream(Stream ms)
        {
            StringBuilder sb = new StringBuilder();
            foreach (WordRow row in rtfRows)
            {
                sb.Append("\\trowd");
                // A height is written only when it is positive; otherwise the reader sizes the row
                // to its text.
                if (row.height > 0) sb.Append("\\trrh").Append(row.height);
                int x = 0;
                // \cellx takes each cell's right edge from the table's left, so the widths are
                // summed: three columns of 3120 give 3120, 6240 and 9360.
                foreach (WordColumn c in rtfColumns)
                    sb.Append("\\cellx").Append(x += c.CompensatedWidth);
                // \pard\intbl starts a paragraph inside the table, and \cell closes the cell; \row
                // then ends the row.
                for (int c = 0; c < columns; c++)
                    sb.Append("\\pard\\intbl ").Append(cells[row.index, c].text).Append("\\cell");
                sb.Append("\\row\r\n");
            }
            byte[] b = Utility.StringToByte(sb.ToString());
            ms.Write(b, 0, b.Length);
        }
    }
}
