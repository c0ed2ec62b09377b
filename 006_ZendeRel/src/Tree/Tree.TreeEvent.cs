using ZendeRel.Utils;

namespace ZendeRel.Tree
{
    public enum TreeEventType
    {
        NodeChanged, 
        SizeChanged, 
        ExpandedChanged, 
        HierarchyChanged, 
        NodeAdded, 
        NodeRemoved
    }
    
    public delegate void TreeEventHandler(object sender, TreeEventArgs e);
}
