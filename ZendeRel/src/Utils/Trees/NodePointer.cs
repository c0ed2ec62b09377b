/*
 * Indexes a tree node's link array: left child, parent, right child.
 */
namespace ZendeRel.Utils.Trees
{
    enum NodePointer:byte
    {
        Left,
        Parent,
        Right
    }
}
