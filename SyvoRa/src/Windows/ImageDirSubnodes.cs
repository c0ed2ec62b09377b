/*
 * Lazily fills a tree level with one node per image file in a directory, reading the directory
 * only on the first Populate call.
 */
using System.IO;
using ZendeRel.Tree;
using MineTro.GUI;
using MineTro.Resources;

namespace SyvoRa.Windows
{
    public class ImageDirSubnodes : TreeNodeCollection
    {
        public ImageDirSubnodes(string aDir)
        {
            // The path is made absolute at construction, so later changes to the current directory
            // do not affect which folder is listed.
            dir = Path.GetFullPath(aDir);
        }

        public virtual void Populate()
        {
            if(initialized)
            {
                return;
            }
            // Only files are listed, so subdirectories get no nodes here. If access is denied, the
            // nodes added so far remain, and the finally block still marks the level initialized,
            // so it is not read again.
            try
            {
                foreach(string file in Directory.GetFiles(dir))
                {
                    if(ImageUtil.IsImage(file))
                    {
                        Add(new ImageFileNode(file));
                    }
                }
            }
            catch(System.UnauthorizedAccessException)
            {
            }
            finally
            {
                initialized = true;
            }
        }

        private string dir;
        private bool initialized;
    }
}
