/*
 * Shows a searchable tree of library images. A text box filters the full collection assigned
 * through MasterCollection, a label reports how many leaf images are shown, and the tree fills the
 * rest of the control. Each query is parsed into lowercase terms, and Search builds a new
 * collection of copied nodes that match every term, keeping a folder only when something beneath
 * it matches. GetModel builds such a collection from a dictionary keyed by path, creating folder
 * nodes from the directory parts of each key and mapping their names through Strings tables.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using MineTro.Resources;
using ZendeRel.Grid;
using ZendeRel.Tree;
using TreeNode = ZendeRel.Tree.TreeNode;
using TreeNodeCollection = ZendeRel.Tree.TreeNodeCollection;

namespace SyvoRa.Windows
{
    public class ImageGallery : Control
    {
        ImageGalleryTree tree;
        Label labelMatch;
        TextBox query;
        /// <summary>
        /// True while MasterCollection is replaced, so clearing the query text there does not start
        /// a search.
        /// </summary>
        bool ignoreChanges;
        /// <summary>
        /// The full, unfiltered collection. The tree shows either this collection or a filtered
        /// copy of it.
        /// </summary>
        TreeNodeCollection master;

        public ImageGallery()
        {
            this.tree = new ImageGalleryTree();
            
            this.labelMatch = new Label();
            this.labelMatch.Margin = new System.Windows.Forms.Padding(0);
            this.labelMatch.TextAlign = ContentAlignment.MiddleLeft;
            this.query = new TextBox();
            this.query.TextChanged += this.HQueryChanged;
            this.query.Margin = new Padding(0);
            TableLayoutPanel panelSearch = new TableLayoutPanel()
            {
                Padding = new Padding(0),
                ColumnCount = 2,
                RowCount = 1
            };

            panelSearch.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            panelSearch.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            // Sized to the text box so the search row is one line high.
            panelSearch.Height = query.Height;

            panelSearch.Controls.AddRange(new Control[]{query, labelMatch});

            this.labelMatch.Dock = DockStyle.Fill;
            this.query.Dock = DockStyle.Fill;
            panelSearch.Dock = DockStyle.Top;
            this.tree.Dock = DockStyle.Fill;
            // The Fill control comes first in the collection, so the Top-docked search panel is
            // laid out before it and the tree takes only the space that remains.
            this.Controls.AddRange(new Control[] { tree, panelSearch });
        }

        public string DragType
        {
            get { return this.tree.DragType; }
            set { this.tree.DragType = value; }
        }
        public TreeSelectionModel Selection { get { return this.tree.Selection; } }
        public TreeNodeCollection MasterCollection 
        {
            get { return master; }
            set
            {
                // Same instance: the current query and filtered view are kept.
                if (master == value)
                    return;
                try
                {
                    // Clearing the text below would otherwise fire HQueryChanged. Instead,
                    // SetNodes shows the new master unfiltered directly.
                    this.ignoreChanges = true;
                    this.master = value;
                    this.query.Text = "";
                    this.SetNodes(value);
                }
                finally
                {
                    this.ignoreChanges = false;
                }
            }
        }

        /// <summary>
        /// Counts leaves only. A folder holding three images plus one loose image gives 4. A null
        /// collection, which is what a search with no hits returns, counts 0.
        /// </summary>
        int Count(TreeNodeCollection nodes)
        {
            int count = 0;

            if (nodes == null)
                return count;
            foreach (TreeNode tn in nodes)
            {
                count += tn.IsLeaf ? 1 : Count(tn.ChildNodes);
            }
            return count;
        }
        void SetNodes(TreeNodeCollection nodes)
        {
            this.tree.Nodes = nodes;
            int count = Count(nodes);
            this.labelMatch.Text = string.Format(MsgStr.NumMatchesFormat, count);
            if (nodes == null)
                return;
            // Results of under 50 images are fully expanded, and larger ones are left as they are.
            if (count < 50)
            {
                nodes.ExpandAll();
            }
        }
        void HQueryChanged(object sender, EventArgs e)
        {
            if (this.ignoreChanges)
                return;
            if (this.MasterCollection == null)
                return;
            // Always searches the master rather than the shown result, so deleting characters
            // widens the match again.
            TreeNodeCollection nc = Search(this.MasterCollection, query.Text);
            SetNodes(nc);
        }

        static TreeNodeCollection Search(TreeNodeCollection nodes, string key)
        {
            return Search(nodes, Parse(key));
        }
        /// <summary>
        /// Returns the input itself when there are no terms, so an empty query shows the master and
        /// not a copy. Returns null, not an empty collection, when nothing matches.
        /// </summary>
        static TreeNodeCollection Search(TreeNodeCollection nodes, string[] keys)
        {
            if (nodes == null || keys == null || keys.Length == 0)
                return nodes;
            TreeNodeCollection result = null;
            TreeNode newNode;
            TreeNodeCollection cc;
            foreach (TreeNode tn in nodes)
            {
                newNode = null;
                if (Match(tn, keys))
                {
                    // A matching node is copied with its whole subtree, so a query matching a
                    // folder name shows all of that folder's contents.
                    newNode = Copy(tn, true);
                }
                if (newNode == null && !tn.IsLeaf)
                {
                    cc = Search(tn.ChildNodes, keys);
                    if (cc != null)
                    {
                        // A folder that does not match is kept only as a shell whose children are
                        // its matching descendants.
                        newNode = Copy(tn, false);
                        newNode.ChildNodes = cc;
                    }
                }
                if (newNode != null)
                {
                    if (result == null)
                        result = new TreeNodeCollection();
                    result.Add(newNode);
                }
            }
            return result;
        }

        /// <summary>
        /// Quoted text becomes one term with its spaces, and an unclosed quote takes the rest of
        /// the string. For red "big car" x, the quote yields big car, and the remaining red  x
        /// splits on single spaces into red, an empty term and x. An empty term is found at index 0
        /// of any plain node value.
        /// </summary>
        static string[] Parse(string key)
        {
            if (key == null || key.Trim() == "")
                return null;
            List<string> terms = new List<string>();
            int index, index2;
            while (key.IndexOf('"') > -1)
            {
                index = key.IndexOf('"');
                index2 = key.IndexOf('"', index + 1);
                if (index2 > -1)
                {
                    terms.Add(key.Substring(index + 1, index2 - index - 1).ToLower());
                    key = key.Substring(0, index) + key.Substring(index2 + 1);
                }
                else
                {
                    terms.Add(key.Substring(index + 1).ToLower());
                    key = key.Substring(0, index);
                }
            }
            string[] terms2 = key.Split(' ');
            foreach (string s in terms2)
            {
                terms.Add(s.ToLower());
            }
            return terms.ToArray();
        }

        /// <summary>
        /// Every term must match. A node tagged with a LibImage passes each term to that image's
        /// Match method, while other nodes, such as folders, need each term as a substring of their
        /// lowercase value.
        /// </summary>
        static bool Match(TreeNode tn, string[] keys)
        {
            LibImage i = tn.Tag as LibImage;
            string value = tn.Value.ToString().ToLower();
            foreach (string s in keys)
            {
                if (i != null)
                {
                    if (i.Match(s))
                        continue;
                    return false;
                }
                else if (value.IndexOf(s) < 0)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// The copy shares Value, Image and Tag with the source. Children are copied only when
        /// requested and only for a node that is not a leaf.
        /// </summary>
        static TreeNode Copy(TreeNode node, bool includeChildren)
        {
            if (node == null)
                return null;
            TreeNode tn = new TreeNode(node.Value);
            tn.Image = node.Image;
            tn.Tag = node.Tag;
            tn.IsLeaf = node.IsLeaf;
            if (includeChildren && !node.IsLeaf)
            {
                tn.ChildNodes = Copy(node.ChildNodes);
            }
            return tn;
        }
        static TreeNodeCollection Copy(TreeNodeCollection nodes)
        {
            // Returns null for an empty collection as well, matching the way Search uses null for
            // no nodes.
            if (nodes == null || nodes.Count == 0)
                return null;
            TreeNodeCollection tnc = new TreeNodeCollection();
            foreach (TreeNode n in nodes)
            {
                tnc.Add(Copy(n, true));
            }
            return tnc;
        }
        
        public static TreeNodeCollection GetModel(Dictionary<string, LibImage> images)
        {
            TreeNodeCollection tc = new TreeNodeCollection();
            foreach (string key in images.Keys)
            {
                LibImage image = images[key];
                string filePath = System.IO.Path.GetDirectoryName(key);
                if (Strings.Graphics.ContainsKey(filePath))
                {
                    filePath = Strings.Graphics[filePath];
                }
                string[] path = filePath.Split(new char[] { '\\', '/' });
                for (int i = 0; i < path.Length; ++i)
                {
                    if (i == 0 && Strings.GraphicCategories.ContainsKey(path[i]))
                        path[i] = Strings.GraphicCategories[path[i]];
                    else if (Strings.Graphics.ContainsKey(path[i]))
                        path[i] = Strings.Graphics[path[i]];
                }

                TreeNodeCollection cc = tc;
                for (int i = 0; i < path.Length; ++i)
                {
                    // Existing folders are found by value and reused, so images that share a
                    // directory end up under one node. No Add call is made here: new nodes are
                    // linked to cc only by setting ParentCollection.
                    TreeNode par = cc.FindByValue(path[i]);
                    if (par == null)
                    {
                        par = new TreeNode(path[i]);
                        par.Image = Folder;
                        par.ParentCollection = cc;
                        par.IsLeaf = false;
                    }
                    cc = par.ChildNodes;
                }
                TreeNode tn = new TreeNode(image.FriendlyName);
                tn.Tag = image;
                tn.Image = image.GetMinimage();
                tn.ParentCollection = cc;
            }
            return tc;
        }

        static Image folder;
        /// <summary>
        /// Loaded once from the embedded openfolder.ico at 16 by 16 and cached as a bitmap shared
        /// by every instance. The stream and icon are disposed after the conversion.
        /// </summary>
        static Image Folder
        {
            get
            {
                if (folder == null)
                {
                    using (Stream iconStream = typeof(ImageGallery).Assembly.GetManifestResourceStream(typeof(ImageGallery), "openfolder.ico"))
                    {
                        using (Icon i = new Icon(iconStream,16,16))
                            folder = i.ToBitmap();
                    }
                }
                return folder;
            }
        }
    }
}
