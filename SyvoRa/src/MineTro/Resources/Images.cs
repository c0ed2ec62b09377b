using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace MineTro.Resources
{
    /// <summary>
    /// The picture libraries. Adornments and GraphicsLibrary are the archives built into the
    /// program (embedded resources MineTro.Resources.Adornments.zip and
    /// MineTro.Resources.GraphicsLibrary.zip; empty when the build holds none); Load reads an
    /// archive file of the ImageLibraries folder.
    /// </summary>
    public static class Images
    {
        /// <summary>
        /// SimpleZipLibrary: a zip of pictures, each keyed by its path in the archive.
        /// MineTroLibrary: the same, plus an entry index.txt whose lines "path TAB name TAB
        /// keywords" give each picture its shown name and search words.
        /// </summary>
        public enum ArchiveFormat { MineTroLibrary, SimpleZipLibrary }

        static Dictionary<string, LibImage> adornments, graphicsLibrary;

        public static Dictionary<string, LibImage> Adornments
        {
            get { return adornments ?? (adornments = LoadEmbedded("Adornments.zip")); }
        }

        public static Dictionary<string, LibImage> GraphicsLibrary
        {
            get { return graphicsLibrary ?? (graphicsLibrary = LoadEmbedded("GraphicsLibrary.zip")); }
        }

        static Dictionary<string, LibImage> LoadEmbedded(string name)
        {
            using (Stream s = typeof(Images).Assembly.GetManifestResourceStream("MineTro.Resources." + name))
                return s == null ? new Dictionary<string, LibImage>() : Load(s, ArchiveFormat.MineTroLibrary);
        }

        public static Dictionary<string, LibImage> Load(Stream stream, ArchiveFormat format)
        {
            Dictionary<string, string[]> index = new Dictionary<string, string[]>();
            Dictionary<string, LibImage> images = new Dictionary<string, LibImage>();
            using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Read, true))
            {
                ZipArchiveEntry indexEntry = zip.GetEntry("index.txt");
                if (format == ArchiveFormat.MineTroLibrary && indexEntry != null)
                    using (StreamReader r = new StreamReader(indexEntry.Open(), Encoding.UTF8))
                        for (string line; (line = r.ReadLine()) != null; )
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length > 1)
                                index[parts[0]] = parts;
                        }
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    if (entry == indexEntry || entry.Name.Length == 0 || !MineTro.GUI.ImageUtil.IsImage(entry.Name))
                        continue;
                    byte[] data = new byte[entry.Length];
                    using (Stream s = entry.Open())
                        for (int n = 0, read; n < data.Length && (read = s.Read(data, n, data.Length - n)) > 0; n += read) { }
                    string[] info;
                    index.TryGetValue(entry.FullName, out info);
                    images[entry.FullName] = new LibImage(entry.FullName, data, info != null ? info[1] : null, info != null && info.Length > 2 ? info[2] : null);
                }
            }
            return images;
        }
    }
}
