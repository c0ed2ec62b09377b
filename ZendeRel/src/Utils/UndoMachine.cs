namespace ZendeRel.Utils
{
    /// <summary>
    /// A delegate that takes nothing and returns a bool.
    /// </summary>
    public delegate bool UndoAction();
}
