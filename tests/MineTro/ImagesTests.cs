using System.Drawing;
using System.IO;
using System.IO.Compression;
using MineTro.Resources;
using Xunit;

namespace Tests.MineTro
{
    public class ImagesTests
    {
        [Fact]
        public void LibraryArchiveLoadsNamesAndKeywords()
        {
            MemoryStream zip = new MemoryStream();
            using (ZipArchive a = new ZipArchive(zip, ZipArchiveMode.Create, true))
            {
                using (Stream s = a.CreateEntry("Flags/red.png").Open())
                using (Bitmap b = new Bitmap(40, 20))
                    b.Save(s, System.Drawing.Imaging.ImageFormat.Png);
                using (StreamWriter w = new StreamWriter(a.CreateEntry("index.txt").Open()))
                    w.Write("Flags/red.png\tRed flag\tstop danger\n");
            }
            zip.Position = 0;
            LibImage image = Images.Load(zip, Images.ArchiveFormat.MineTroLibrary)["Flags/red.png"];
            Assert.Equal("Red flag", image.FriendlyName);
            Assert.True(image.Match("danger") && !image.Match("green"));
            Assert.Equal(16, image.GetMinimage().Width);
            zip.Position = 0;
            var simple = Images.Load(zip, Images.ArchiveFormat.SimpleZipLibrary);
            Assert.Equal("red", simple["Flags/red.png"].FriendlyName);
            Assert.Single(simple);
        }
    }
}
