/*
 * Tests image libraries and the images window. One test builds a zip in memory holding a PNG and
 * an index and reads it in both archive formats. The window tests point the shared
 * Common.ImageDirectories at a temp folder and read the window's private graphicLib by reflection
 * to see which names it lists. Each window test restores the directory setting in finally, because
 * the setting outlives the test.
 */
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using MineTro.GUI.WindowSettings;
using MineTro.Resources;
using SyvoRa.Windows;
using Xunit;

namespace Tests.MineTro
{
    public class ImagesTests
    {
        [Fact]
        public void LibraryArchiveLoadsNamesAndKeywords()
        {
            // The third ZipArchive argument leaves zip open after the archive is disposed, so it
            // can be rewound and read twice.
            MemoryStream zip = new MemoryStream();
            using (ZipArchive a = new ZipArchive(zip, ZipArchiveMode.Create, true))
            {
                using (Stream s = a.CreateEntry("Flags/red.png").Open())
                using (Bitmap b = new Bitmap(40, 20))
                    b.Save(s, System.Drawing.Imaging.ImageFormat.Png);
                // Each index line is tab-separated: entry path, friendly name, then
                // space-separated keywords.
                using (StreamWriter w = new StreamWriter(a.CreateEntry("index.txt").Open()))
                    w.Write("Flags/red.png\tRed flag\tstop danger\n");
            }
            zip.Position = 0;
            LibImage image = Images.Load(zip, Images.ArchiveFormat.MineTroLibrary)["Flags/red.png"];
            Assert.Equal("Red flag", image.FriendlyName);
            Assert.True(image.Match("danger") && !image.Match("green"));
            // The 40×20 picture yields a minimage 16 wide.
            Assert.Equal(16, image.GetMinimage().Width);
            zip.Position = 0;
            // The simple format ignores index.txt, names the image after its file without
            // extension, and lists only the picture.
            var simple = Images.Load(zip, Images.ArchiveFormat.SimpleZipLibrary);
            Assert.Equal("red", simple["Flags/red.png"].FriendlyName);
            Assert.Single(simple);
        }

        /// <summary>
        /// Writes one valid PNG and a text file named broken.png into a temp folder, then returns
        /// the folder.
        /// </summary>
        static string Pictures(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), name);
            Directory.CreateDirectory(dir);
            using (Bitmap b = new Bitmap(40, 20))
                b.Save(Path.Combine(dir, "red.png"));
            File.WriteAllText(Path.Combine(dir, "broken.png"), "no picture");
            return dir;
        }

        static ImageDetail Lib(ImagesWindow w)
        {
            // Reads the private field by name, so renaming graphicLib breaks these tests.
            return (ImageDetail)typeof(ImagesWindow).GetField("graphicLib", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(w);
        }

        static string[] Listed(ImagesWindow w)
        {
            // Flattens two levels: the child nodes of each top node, as their string values.
            return Lib(w).MasterCollection.SelectMany(n => n.ChildNodes).Select(n => (string)n.Value).ToArray();
        }

        [Fact]
        public void ImagesWindowListsFolderPicturesWithoutTheFileThatIsNone()
        {
            string[] old = Common.ImageDirectories.ToArray();
            try
            {
                Common.ImageDirectories = new[] { Pictures("images-broken") };
                using (ImagesWindow w = new ImagesWindow())
                {
                    Assert.Contains("red", Listed(w));
                    Assert.DoesNotContain("broken", Listed(w));
                }
            }
            finally { Common.ImageDirectories = old; }
        }

        [Fact]
        public void GraphicsLibraryShowsWhatTheManagerReloadedBeforeItWasShown()
        {
            string[] old = Common.ImageDirectories.ToArray();
            try
            {
                // No directories at construction, so anything listed later comes from the reload.
                Common.ImageDirectories = new string[0];
                using (ImagesWindow w = new ImagesWindow())
                {
                    // Raises the manager's ThreadReloaded, as a finished archive load does, while the library has no handle.
                    Common.ImageDirectories = new[] { Pictures("images-late") };
                    w.Show();
                    Lib(w).Parent.Visible = true; // as a click on the Graphics library tab shows it
                    // "red" can only come from the folder set after construction, so it shows the
                    // earlier reload reached the library once it was made visible.
                    Assert.Contains("red", Listed(w));
                }
            }
            finally { Common.ImageDirectories = old; }
        }
    }
}
