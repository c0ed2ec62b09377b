/*
 * Keeps grid data in parallel lists indexed by row: rows holds the cell values, editables the
 * per-cell edit flags, and names holds one header per column. Every structural change updates both
 * lists together and raises GridChanged so listeners can refresh. Redim(row, col) fixes the column
 * count and discards all data, while Redim(row), Insert, RemoveAt and Swap change rows only.
 */
using System;
using System.Collections.Generic;

namespace ZendeRel.Grid
{
    /// <summary>
    /// List&lt;object[]&gt;ベースの単純なデータソースを持つGridModelです。
    /// </summary>
    public class SimpleGridModel : IGridModel 
    {
        /// <summary>
        /// Stored separately because rows may be empty, in which case the width cannot be read from
        /// a row array.
        /// </summary>
        private int numcolumn;
        private string[] names;
        private List<object[]> rows;
        /// <summary>
        /// Same length and order as rows; each array has numcolumn entries, and true means
        /// editable.
        /// </summary>
        private List<bool[]> editables;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SimpleGridModel()
            : this(0, 0)
        {

        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="row">初期行数</param>
        /// <param name="col">初期列数</param>
        public SimpleGridModel(int row, int col)
        {
            // Redim is virtual and called from the constructor, so an override runs before any
            // derived constructor body.
            this.Redim(row, col);
        }

        /// <summary>
        /// 行数を取得します
        /// </summary>
        public virtual int NumRows
        {
            get
            {
                return rows.Count;
            }
        }

        /// <summary>
        /// 列数を取得します
        /// </summary>
        public virtual int NumColumns
        {
            get
            {
                return numcolumn;
            }
        }

        /// <summary>
        /// 行列に該当するセルが編集可能かを取得します
        /// </summary>
        /// <param name="row">行</param>
        /// <param name="col">列</param>
        /// <returns>編集可能の場合はtrue、それ以外はfalse</returns>
        public virtual bool IsEditable(int row, int col)
        {
            // No range checks are made, so an out-of-range row or col throws from the list or the
            // array.
            return editables[row][col];
        }

        /// <summary>
        /// 行列に該当するセルの値を取得、設定します
        /// </summary>
        /// <param name="row">行</param>
        /// <param name="col">列</param>
        /// <returns>指定した場所にある値、またはnull</returns>
        public virtual object this[int row, int col]
        {
            get
            {
                return rows[row][col];
            }
            set
            {
                rows[row][col] = value;
                // One event reports the single changed cell: from row to row, at col.
                OnGridEvent(new GridEventArgs(row, row, col));
            }
        }

        /// <summary>
        /// 行列に該当するセルの型を取得します
        /// </summary>
        /// <param name="row">行</param>
        /// <param name="col">列</param>
        /// <returns>セルの種類を表すオブジェクト</returns>
        public virtual object GetCellType(int row, int col)
        {
            // The column index itself serves as the cell type, so every cell in a column shares a
            // type.
            return col;
        }

        /// <summary>
        /// 列番号に該当する名前を取得します。
        /// </summary>
        /// <param name="col">列</param>
        /// <returns>該当する表記</returns>
        public virtual string GetColumnName(int col)
        {
            // Null until set through the string indexer, because Redim creates the array empty.
            return names[col];
        }

        private GridEventHandler gridChanged;

        /// <summary>
        /// グリッドデータが変更された時に発生するイベント
        /// </summary>
        public event GridEventHandler GridChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                gridChanged += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                gridChanged -= value;
            }
        }

        /// <summary>
        /// GridChangedイベントを発生されます
        /// </summary>
        /// <param name="e">イベントに関する情報</param>
        protected virtual void OnGridEvent(GridEventArgs e)
        {
            if (gridChanged != null)
            {
                gridChanged(this, e);
            }
        }

        /// <summary>
        /// 列番号に該当する列名を取得、設定します
        /// </summary>
        /// <param name="column">列</param>
        /// <returns>列の名前</returns>
        public string this[int column]
        {
            get
            {
                return names[column];
            }
            set
            {
                // Renaming a column raises no GridChanged.
                names[column] = value;
            }
        }

        /// <summary>
        /// グリッドサイズを変更します。
        /// </summary>
        /// <param name="row">変更する行</param>
        /// <param name="col">変更する列</param>
        public virtual void Redim(int row, int col)
        {
            // All existing values, flags and names are dropped; the lists start with a capacity of
            // row + 10.
            names = new string[col];
            numcolumn = col;
            rows = new List<object[]>(row + 10);
            editables = new List<bool[]>(row + 10);
            this.Redim(row);
        }

        /// <summary>
        /// グリッドの行数を変更します。
        /// </summary>
        /// <param name="row">変更後の行</param>
        public virtual void Redim(int row)
        {
            // Growing appends rows of nulls, each with its own all-editable flag line.
            while (row > rows.Count)
            {
                rows.Add(new object[numcolumn]);
                editables.Add(CreateTrueLine());
            }
            // Shrinking trims from the end until Count equals row, keeping both lists the same
            // length; going from 5 rows to 3 removes index 4, then 3. A negative row skips both
            // loops, and only the event fires.
            while (row >= 0 && row < rows.Count)
            {
                editables.RemoveAt(rows.Count - 1);
                rows.RemoveAt(rows.Count - 1);
            }
            // Raised with default arguments, even when the row count was already equal.
            OnGridEvent(new GridEventArgs());
        }

        /// <summary>
        /// 全て編集可能の配列を作成します。
        /// </summary>
        /// <returns>編集可能の配列</returns>
        private bool[] CreateTrueLine()
        {
            // The loop is needed because new bool arrays start all false.
            bool[] ba = new bool[numcolumn];
            for (int i = 0; i < numcolumn; ++i)
            {
                ba[i] = true;
            }
            return ba;
        }
        
        /// <summary>
        /// 指定した行のデータを削除します。
        /// </summary>
        /// <param name="row">削除する行</param>
        public virtual void RemoveAt(int row)
        {
            rows.RemoveAt(row);
            editables.RemoveAt(row);
            // The row is removed from both lists before the Delete event, so handlers see the
            // shorter grid.
            OnGridEvent(new  GridEventArgs(row,row,GridEventType.Delete));
        }

        /// <summary>
        /// 新規データを指定した行の直前に挿入します。
        /// </summary>
        /// <param name="row">挿入位置の行</param>
        public virtual void Insert(int row)
        {
            // A row equal to NumRows appends; later rows shift down by one.
            rows.Insert(row, new object[numcolumn]);
            editables.Insert(row, CreateTrueLine());
            OnGridEvent(new GridEventArgs(row, row, GridEventType.Insert));
        }

        /// <summary>
        /// 行の入れ替えを行います
        /// </summary>
        /// <param name="row1">Swap対象行1</param>
        /// <param name="row2">Swap対象行2</param>
        public virtual void Swap(int row1, int row2)
        {
            // データ入れ替え
            object[] temp = rows[row1];
            // Whole arrays change places, so each row's edit flags move with its data.
            rows[row1] = rows[row2];
            rows[row2] = temp;
            // 編集可能有効性の行ごと入れ替え
            bool[] temp2 = editables[row1];
            editables[row1] = editables[row2];
            editables[row2] = temp2;
            // One event per row; when row1 equals row2 nothing moves, but both events still fire.
            OnGridEvent(new GridEventArgs(row1));
            OnGridEvent(new GridEventArgs(row2));
        }

        /// <summary>
        /// 指定した列全てに対するeditableを有効/無効化します。
        /// </summary>
        /// <param name="col">有効/無効化する列</param>
        /// <param name="editable">有効化する場合はtrue、それ以外はfalse</param>
        public void SetColumEditable(int col, bool editable)
        {
            // Only existing rows change; rows added later start editable again, and no event is
            // raised.
            for (int i = 0; i < editables.Count; ++i)
            {
                editables[i][col] = editable;
            }
        }

        /// <summary>
        /// 指定した行全てに対するeditableを有効/無効化します。
        /// </summary>
        /// <param name="row">有効/無効化する行</param>
        /// <param name="editable">有効化する場合はtrue、それ以外はfalse</param>
        public void SetRowEditable(int row, bool editable)
        {
            // Raises no event, like the other editable setters.
            for (int i = 0; i < numcolumn; ++i)
            {
                editables[row][i] = editable;
            }
        }

        /// <summary>
        /// 指定した行列対象に対するeditableを有効/無効化します。
        /// </summary>
        /// <param name="row">有効/無効化する行</param>
        /// <param name="col">有効/無効化する列</param>
        /// <param name="editable">有効化する場合はtrue、それ以外はfalse</param>
        public void SetCellEditable(int row, int col, bool editable)
        {
            editables[row][col] = editable;
        }

    }
}
