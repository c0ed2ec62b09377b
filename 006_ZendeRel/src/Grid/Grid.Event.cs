namespace ZendeRel.Grid
{
    public enum GridLineStyle
    {
        Solid,
        Dash,
        Dot,
        DashDot,
        DashDotDot,
    }

    public enum GridEventType
    {
        ModelChange,        //whole model changed (setting to another model)
        Insert,
        Delete,
        Update
    }

    public delegate void GridEventHandler(object sender, GridEventArgs e);
}
