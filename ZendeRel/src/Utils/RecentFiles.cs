using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Runtime.CompilerServices;


namespace ZendeRel.Utils
{
    /// <summary>
    /// This class tracks recent files in the registry.
    /// </summary>
    public class RecentFiles : IEnumerable<string>
    {
        /// <summary>
        /// Most recent first, and never longer than maxCount after Add.
        /// </summary>
        private List<string> fileList = new List<string>();
        private const string OPENED_KEY = "Last {0} Opened";
        private string type;
        private int maxCount;

        /// <summary>
        /// Creates a recent files instance based on the provided type (i.e RecentFiles("SchemaXslts")
        /// </summary>
        /// <param name="type">This value is saved in the registry. It is used to separate multiple lists from one another(XSLT and Schema files for example)</param>
        public RecentFiles(string type) : this(type, 10) { }

        /// <summary>
        /// Opens for writing, creating it if absent, Software\company\product\Last type Opened
        /// under the current user; callers dispose the key. For type "SchemaXslts" the last part is
        /// "Last SchemaXslts Opened".
        /// </summary>
        private RegistryKey OpenRecentKey()
        {
            string path = string.Format("Software\\{0}\\{1}\\{2}",
                Application.CompanyName, Application.ProductName, string.Format(OPENED_KEY, type));
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(path, true);
            if (rk == null)
            {
                rk = Registry.CurrentUser.CreateSubKey(path);
            }
            return rk;
        }

        public RecentFiles(string type, int max)
        {
            this.type = type;
            // At least 4 entries are kept, so a max of 2 becomes 4.
            maxCount = max < 4 ? 4 : max;
            using (RegistryKey rk = OpenRecentKey())
            {
                // Values "File 0", "File 1" and onward are read in order. The first missing value
                // ends the read, while empty strings are skipped without ending it.
                for (int i = 0; i < maxCount; i++)
                {
                    string name = string.Format("File {0}", i);
                    string value = rk.GetValue(name) as string;
                    if (value == null)
                    {
                        break;
                    }
                    if (value.Length > 0)
                    {
                        fileList.Add(value);
                    }
                }
            }
        }

        /// <summary>
        /// Trim and save the list to the registry
        /// </summary>
        private void Save()
        {
            using (RegistryKey rk = OpenRecentKey())
            {
                for (int i = 0; i < fileList.Count && i < maxCount; i++)
                {
                    string name = string.Format("File {0}", i);
                    rk.SetValue(name, fileList[i]);
                }
            }
        }

        /// <summary>
        /// Adds a file to the top of the list and removes older entires for the same file
        /// </summary>
        /// <param name="s">Complete path of the file</param>
        public void Add(string s)
        {
            // Matching uses the default string comparison, so paths that differ only in case stay
            // separate entries.
            if (fileList.Contains(s))
            {
                fileList.Remove(s);
            }
            fileList.Insert(0, s);
            // Drops the oldest entries past maxCount before saving.
            while (fileList.Count > maxCount)
            {
                fileList.RemoveAt(maxCount);
            }
            // Every Add writes the list straight to the registry.
            Save();
        }

        /// <summary>
        /// Gets the number of recent files
        /// </summary>
        public int Count { get { return fileList.Count; } }

        /// <summary>
        /// Gets a filepath by index number
        /// </summary>
        public string this[int index] { get { return fileList[index]; } }

        /// <summary>
        /// Gets the enumerator of the list
        /// </summary>
        public IEnumerator<string> GetEnumerator()
        {
            return fileList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
