/*
 * Keeps a BinarySearchTree balanced: the Inserted and Removing hooks recolour and rotate by the
 * red-black rules, and each rotation keeps subtree sizes right so the index operations stay valid.
 */
namespace ZendeRel.Utils.Trees
{
	/// <summary>
	/// A BinarySearchTree kept balanced by the red-black rules, so every operation takes
	/// logarithmic time.
	/// </summary>
	public class RedBlackTree<T> : BinarySearchTree<T>
	{
		public RedBlackTree(System.Comparison<T> comparison, bool unique)
			: base(comparison, unique)
		{
		}

		static NodePointer Other(NodePointer d)
		{
			return d == NodePointer.Left ? NodePointer.Right : NodePointer.Left;
		}

		static NodePointer SideOf(Node<T> n)
		{
			return n[NodePointer.Parent][NodePointer.Left] == n ? NodePointer.Left : NodePointer.Right;
		}

		/// <summary>Rotates n towards d: its child on the other side takes its place.</summary>
		void Rotate(Node<T> n, NodePointer d)
		{
			NodePointer o = Other(d);
			Node<T> c = n[o];
			n[o] = c[d];
			if (c[d] != null)
				c[d][NodePointer.Parent] = n;
			Replace(n, c);
			c[d] = n;
			n[NodePointer.Parent] = c;
			// c takes n's old subtree size, and n is recounted from its new children.
			c.Size = n.Size;
			n.Size = SizeOf(n[NodePointer.Left]) + SizeOf(n[NodePointer.Right]) + 1;
		}

		internal override void Inserted(Node<T> n)
		{
			// A new node is red; the loop repairs a red child under a red parent.
			n.Red = true;
			while (n != Top && n[NodePointer.Parent].Red)
			{
				Node<T> p = n[NodePointer.Parent];
				Node<T> g = p[NodePointer.Parent];
				NodePointer d = SideOf(p);
				NodePointer o = Other(d);
				Node<T> u = g[o];
				// Red uncle: recolour and move the problem up to the grandparent.
				if (IsRed(u))
				{
					p.Red = u.Red = false;
					g.Red = true;
					n = g;
					continue;
				}
				// An inner grandchild is first rotated into the outer case.
				if (n == p[o])
				{
					n = p;
					Rotate(n, d);
					p = n[NodePointer.Parent];
				}
				p.Red = false;
				g.Red = true;
				Rotate(g, o);
			}
			// The top is always black.
			Top.Red = false;
		}

		internal override void Removing(Node<T> n)
		{
			Node<T> child = n[NodePointer.Left] ?? n[NodePointer.Right];
			// A red node can go as it is; a black node with one child passes its black to that
			// child.
			if (n.Red)
				return;
			if (child != null)
			{
				child.Red = false;
				return;
			}
			// A black leaf leaves its path one black short: fix that while it is still linked.
			Node<T> x = n;
			while (x != Top && !x.Red)
			{
				Node<T> p = x[NodePointer.Parent];
				NodePointer d = SideOf(x);
				NodePointer o = Other(d);
				Node<T> s = p[o];
				if (s.Red)
				{
					s.Red = false;
					p.Red = true;
					Rotate(p, d);
					s = p[o];
				}
				if (!IsRed(s[NodePointer.Left]) && !IsRed(s[NodePointer.Right]))
				{
					s.Red = true;
					x = p;
					continue;
				}
				if (!IsRed(s[o]))
				{
					s[d].Red = false;
					s.Red = true;
					Rotate(s, o);
					s = p[o];
				}
				s.Red = p.Red;
				p.Red = false;
				s[o].Red = false;
				Rotate(p, d);
				x = Top;
			}
			x.Red = false;
		}
	}
}
