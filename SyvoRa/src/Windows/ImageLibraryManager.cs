/*
 * Keeps one shared dictionary of library images keyed by a virtual path and serves it as a tree
 * model. First access to Manager creates the instance, which starts a background thread. That
 * thread publishes the built-in graphics library, then reads each archive from an ImageLibraries
 * directory and merges it in. After every published change it raises ThreadReloaded, which also
 * fires when the configured image directories change. GetAllImages combines the current snapshot
 * with images found in those directories and passes the result to GetModel. GetModel turns the
 * slash-separated keys into nested folder nodes with image leaves.
 */
using System.IO;
using System;
using System.Threading;
using System.Text;

using MineTro.Resources;
using ZendeRel.Tree;

using MineTro.GUI;

using System.Drawing;
using MineTro.Tracking;
using System.Collections.Generic;
using System.Reflection;

namespace SyvoRa.Windows {
    public class ImageLibraryManager {
        /// <summary>
        /// Created by the first Manager call; later calls return the same instance.
        /// </summary>
        static ImageLibraryManager shared;
        /// <summary>
        /// Replaced as a whole, never edited, by this class. Every update builds a new dictionary
        /// through Merge, and Interlocked.Exchange then swaps it in.
        /// </summary>
        Dictionary<string, LibImage> allLoadedImages = new Dictionary<string, LibImage>();
        event EventHandler threadReloaded;

        public static ImageLibraryManager Manager {
            get {
                if (shared == null) {
                    shared = new ImageLibraryManager();
                }
                return shared;
            }
        }

        private ImageLibraryManager() {
            Thread thread = new Thread(ThreadLoadLib);
            thread.IsBackground = true;
            thread.Name = "Image Library Load Thread";
            thread.Priority = ThreadPriority.BelowNormal;
            thread.Start();

            // A directory change only raises the event; no archive is reloaded. Folder images are
            // reread on every GetAllImages call anyway.
            MineTro.GUI.WindowSettings.Common.ImageDirectoriesChanged += delegate { OnReload(); };
        }

        public TreeNodeCollection GetAllImages() {
            // Folder images are merged second, so they replace library images under the same key.
            // While loading is still running, the result grows with each merged archive.
            Dictionary<string, LibImage> ret = Merge(allLoadedImages, GetImageFolders());
            return GetModel(ret);
        }

        /// <summary>
        /// Add and remove lock the same object as OnReload, so subscribers are never changed while
        /// the event is being raised.
        /// </summary>
        public event EventHandler ThreadReloaded {
            add {
                lock (this) {
                    threadReloaded += value;
                }
            }
            remove {
                lock (this) {
                    threadReloaded -= value;
                }
            }
        }

        private void OnReload() {
            lock (this) {
                if (threadReloaded != null) {
                    // Handlers run synchronously on the raising thread. That is the loader thread
                    // after each load, or whichever thread raised ImageDirectoriesChanged.
                    threadReloaded(this, EventArgs.Empty);
                }
            }
        }

        private Dictionary<string, LibImage> Merge(Dictionary<string, LibImage> list1, Dictionary<string, LibImage> list2) {

            // Builds a new dictionary and leaves both inputs unchanged. For a duplicate key the
            // value from list2 wins: {a:X} merged with {a:Y} gives {a:Y}.
            Dictionary<string, LibImage> ret = new Dictionary<string, LibImage>();
            foreach (string key in list1.Keys) {
                ret[key] = list1[key];
            }
            foreach (string key in list2.Keys) {
                ret[key] = list2[key];
            }

            return ret;
        }

        private void ThreadLoadLib() {
            // This outer log group is closed by the outer finally, including on the early return
            // when the directory is missing.
            Program.AppLog.BeginGroup();

            try {
                // The built-in library is published and announced first, so listeners have images
                // before any archive is read.
                Interlocked.Exchange(ref allLoadedImages, Images.GraphicsLibrary);
                OnReload();
                string location = Assembly.GetEntryAssembly().Location;
                // The directory sits beside the folder holding the entry assembly: an entry
                // assembly in C:\App\bin gives C:\App\ImageLibraries.
                string path = Path.Combine(Path.GetDirectoryName(location), "../ImageLibraries");
                path = Path.GetFullPath(path);
                Program.AppLog.AddInformation("Image Library Dir is: " + path);
                // Without the directory, only the built-in library stays loaded.
                if (Directory.Exists(path) == false) {
                    Program.AppLog.AddInformation("Can't find Image Library dir");
                    return;
                }

                // Only files directly in the directory are taken. Each one is tried whatever its
                // extension.
                string[] libs = Directory.GetFiles(path);

                foreach (string file in libs) {
                    try {
                        Program.AppLog.BeginGroup(file);
                        Images.ArchiveFormat format = Images.ArchiveFormat.MineTroLibrary;
                        // Only a .zip extension, in any case, selects the simple zip format. Every
                        // other file is read as an MineTro library.
                        if (Path.GetExtension(file).ToLower() == ".zip") {
                            format = Images.ArchiveFormat.SimpleZipLibrary;
                        }

                        StringBuilder builder = new StringBuilder();
                        builder.Append("Will load Image Library: ");
                        builder.Append(file);
                        builder.AppendLine();
                        builder.Append("As: ");
                        builder.Append(format);
                        Program.AppLog.AddInformation(builder.ToString());

                        Dictionary<string, LibImage> images;
                        // The stream is closed once Load returns or throws.
                        using (Stream stream = File.OpenRead(file)) {
                            images = Images.Load(stream, format);
                        }

                        int loadedImageCount = images.Count;
                        // Counts are read before the swap for the log line. Shared keys make the
                        // total smaller than the sum: 100 images plus 30 with 5 keys in common
                        // gives 125.
                        int oldImageCount = allLoadedImages.Count;

                        // The merge reads the current dictionary and builds a new one before the
                        // swap. A reader holding the old reference keeps a complete dictionary.
                        Interlocked.Exchange(ref allLoadedImages, Merge(allLoadedImages, images));
                        Thread.MemoryBarrier();
                        OnReload();
                        Program.AppLog.AddInformation(String.Format("Loaded {0}, Image count {1} => {2}.", loadedImageCount, oldImageCount, allLoadedImages.Count));

                    }
                    catch (Exception ex) {
                        // A failing archive is logged and skipped. Earlier merges stay, and the
                        // loop continues with the next file.
                        Program.AppLog.AddException(ex);
                    }
                    finally {
                        // Each file's log group is ended even when its load failed.
                        Program.AppLog.EndGroup();
                    }
                }
            }
            finally {
                Program.AppLog.EndGroup();
            }
        }

        public static Dictionary<string, LibImage> GetImageFolders() {
            Dictionary<string, LibImage> imageDict = new Dictionary<string, LibImage>();

            // Directories that do not exist are skipped. Only files directly inside each directory
            // are read, and ImageUtil.IsImage filters out the rest.
            foreach (string dir in MineTro.GUI.WindowSettings.Common.ImageDirectories) {
                if (Directory.Exists(dir) == false) {
                    continue;
                }

                string[] files = Directory.GetFiles(dir);

                foreach (string file in files) {
                    if (MineTro.GUI.ImageUtil.IsImage(file) == false) {
                        continue;
                    }
                    // The key is the directory's last name plus the file name, so
                    // D:\Art\Icons\star.png gives "Icons/star.png". Two directories with the same
                    // last name holding a same-named file collide, and the later one wins.
                    string vir = Path.GetFileName(dir) + '/' + Path.GetFileName(file);
                    imageDict[vir] = new LibImage(file);
                }
            }

            return imageDict;
        }

        /// <summary>
        /// Returns a one-node tree whose only node carries the message text.
        /// </summary>
        public static TreeNodeCollection GetSimpleModel(string msg) {
            TreeNodeCollection ret = new TreeNodeCollection();
            TreeNode s = new TreeNode(msg);
            ret.Add(s);
            return ret;
        }

        public static TreeNodeCollection GetModel(Dictionary<string, LibImage> images) {
            TreeNodeCollection ret = new TreeNodeCollection();

            foreach (string file in images.Keys) {
                LibImage img = images[file];
                // Images whose GetMinimage returns null are left out of the tree.
                if (img.GetMinimage() == null) {
                    continue;
                }
                string[] elements = file.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
                // For the key "Icons/Arrows/up.png" this gives "Icons/Arrows".
                string dir = GetDirectoryName(file);
                GetFileNameWithoutExtension(file);

                // Strings.Graphics is checked for the whole directory path first. Each segment of
                // the possibly translated path is then checked on its own, so names can be mapped
                // as a full path or piece by piece.
                if (Strings.Graphics.ContainsKey(dir)) {
                    dir = Strings.Graphics[dir];
                }

                string[] chart = dir.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < chart.Length; i++) {
                    if (Strings.Graphics.ContainsKey(chart[i])) {
                        chart[i] = Strings.Graphics[chart[i]];
                    }
                }

                TreeNodeCollection c = ret;

                // Walks one level per segment, reusing the node FindByValue returns or making a
                // folder node that is linked to c through ParentCollection. It then descends into
                // that node's children. A key with no directory gives an empty chart, so its leaf
                // is placed at the top level.
                for (int i = 0; i < chart.Length; i++) {
                    TreeNode node = c.FindByValue(chart[i]);
                    if (node == null) {
                        node = new TreeNode(chart[i]);
                        node.Image = Folder;
                        node.ParentCollection = c;
                        node.IsLeaf = false;
                    }
                    c = node.ChildNodes;
                }

                // The leaf shows the friendly name and thumbnail and keeps the LibImage in Tag.
                TreeNode tn = new TreeNode(img.FriendlyName);
                tn.Tag = img;
                tn.Image = img.GetMinimage();
                tn.ParentCollection = c;

            }

            return ret;
        }

        static Image folder;

        /// <summary>
        /// Loaded once from the embedded "openfolder.ico" resource in ImageGallery's namespace at
        /// 16 by 16. The stream and icon are disposed, while the converted bitmap is cached and
        /// shared by every folder node.
        /// </summary>
        public static Image Folder {
            get {
                if (folder == null) {
                    using (Stream s = typeof(ImageGallery).Assembly.GetManifestResourceStream(typeof(ImageGallery), "openfolder.ico")) {
                        using (Icon img = new Icon(s, 16, 16))
                            folder = img.ToBitmap();
                    }
                }
                return folder;
            }
        }



        /// <summary>
        /// Splits on both separators, drops the last element, skips empty ones and joins the rest
        /// with "/". "\a\b/c.png" gives "a/b"; "c.png" gives an empty string.
        /// </summary>
        public static string GetDirectoryName(string file) {
            if (file == null)
                throw new ArgumentNullException("file");

            string[] elements = file.Split(new char[] { '\\', '/' });
            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < elements.Length - 1; i++) {
                String str = elements[i];
                if (String.IsNullOrEmpty(str))
                    continue;

                if (builder.Length > 0)
                    builder.Append("/");
                builder.Append(str);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Cuts everything through the last separator, then cuts at the last dot unless that dot is
        /// first. "a/c.tar.gz" gives "c.tar", "a/.hidden" gives ".hidden", and "a/b/" gives an
        /// empty string.
        /// </summary>
        public static string GetFileNameWithoutExtension(string file) {
            if (file == null)
                throw new ArgumentNullException("file");

            int j = file.LastIndexOfAny(new char[] { '\\', '/' });
            if (j > -1) {
                file = file.Substring(j + 1);
            }
            int i = file.LastIndexOf('.');

            if (i > -1 && i != 0) {
                file = file.Substring(0, i);
            }
            return file;
        }
    }
}
