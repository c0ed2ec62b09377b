/*
 * Pairs a tree node with a flag and gives the pair value equality: two locations match when their
 * flags agree and they hold the very same node instance.
 */
namespace ZendeRel.Tree
{
	public class TreeLocation
	{
		public readonly TreeNode  Node;
		public readonly bool      Handle;

		public TreeLocation(TreeNode node, bool handle)
		{
			Node   = node;
			Handle = handle;
		}		
		
		public override bool Equals(object o)
		{
			TreeLocation i = o as TreeLocation;
			
			if (i == null) return false;

			return this.Handle == i.Handle && (object)this.Node == (object)i.Node;
		}

		public override int GetHashCode()
		{
			// The flag picks a fixed bit pattern to XOR with the node's hash, so a node's two
			// locations usually hash apart.
			int hc  = this.Handle ? 0xF0F0F0F : 0;
				hc ^= this.Node.GetHashCode();

			return hc;
		}


		public static bool operator == (TreeLocation tl1, TreeLocation tl2)
		{
			// Casting to object avoids recursing into this operator; two nulls are equal, and one
			// null is not.
			if ((object)tl1 == null) return (object)tl2 == null;
			if ((object)tl2 == null) return false;

			return tl1.Handle == tl2.Handle && (object)tl1.Node == (object)tl2.Node;
		}

		public static bool operator != (TreeLocation tl1, TreeLocation tl2)
		{
			return !(tl1 == tl2);
		}
	}
}
