namespace ZendeRel.Grid
{
    public interface IGridModel
    {
        object GetCellType(int row, int col);
        int NumRows { get; }
        int NumColumns { get; }
        bool IsEditable(int row, int col);
        object this[int row, int col] { get; set; }
        string GetColumnName(int col);
        event GridEventHandler GridChanged;
    }


    /// <summary>A grid model whose rows are the items of a list.</summary>
    public interface IGridListModel
    {
        object this[int row] { get; set; }
        System.Collections.IList Data { get; set; }
    }
}
