/*
 * Represents a directory or image file as a tree node. Directories get a folder icon and a lazily
 * filled child collection. Files get a LibImage in Tag, and the thumbnail is loaded on first use.
 */
using System;
using System.Drawing;
using System.IO;
using ZendeRel.Tree;
using MineTro.Resources;

namespace SyvoRa.Windows
{
    public class ImageFileNode : TreeNode
    {
        public ImageFileNode(String s)
        {
            filename = Path.GetFullPath(s);
            username = Path.GetFileNameWithoutExtension(filename);
            // A directory path yields an expandable node with an ImageDirSubnodes child list, and
            // any other path yields a leaf holding a LibImage.
            isDir = Directory.Exists(filename);
            Value = username;
            if(isDir)
            {
                Image = ImageLibraryManager.Folder;
            }
            else
            {
                LibImage libImage = new LibImage(s);
                Tag = libImage;
            }
            Value = username;
            IsLeaf = !isDir;
            if(isDir)
            {
                ChildNodes = new ImageDirSubnodes(filename);
            }
        }

        public override Image Image
        {
            get
            {
                // The thumbnail is created from the LibImage on first request and cached in
                // ImageField, so later reads reuse it.
                Image img = ImageField;
                if(img == null && Tag is LibImage)
                {
                    ImageField = (img = ((LibImage)Tag).GetMinimage());
                }
                return img;
            }
        }

        public override TreeNodeCollection ChildNodes
        {
            get
            {
                // For a directory node, reading the children fills an empty collection; Populate
                // runs only once, so an empty folder stays empty afterwards.
                if(!isDir)
                {
                    return base.ChildNodes;
                }
                ImageDirSubnodes nodes = (ImageDirSubnodes)base.ChildNodes;
                if(nodes.Count == 0)
                {
                    nodes.Populate();
                }
                return nodes;
            }
        }

        public override bool Expanded
        {
            set
            {
                // Expansion changes on file nodes are ignored. Expanding a directory fills its
                // children before the base state changes, so they are present when the node opens.
                if(isDir)
                {
                    if(value)
                    {
                        ((ImageDirSubnodes)ChildNodes).Populate();
                    }
                    base.Expanded = value;
                }
            }
        }

        private bool isDir;
        private string filename;
        private string username;
    }
}
