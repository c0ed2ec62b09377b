using ZendeRel.Utils;

namespace ZendeRel.Tree
{
    /// <summary>
    /// TreeView drops a NodeRemoved node from its selection and focus.
    /// </summary>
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

    /// <summary>A change of a node, reported up through the collections it is in.</summary>
    public class TreeEventArgs : System.EventArgs
    {
        public TreeEventArgs(TreeEventType type, TreeNode node)
        {
            Type = type;
            Node = node;
        }

        public TreeEventType Type { get; private set; }
        public TreeNode Node { get; private set; }
    }
}
