using System;
using System.Collections.Generic;
using ZendeRel.Utils;

namespace MineTro.GUI.WindowSettings
{
    /// <summary>
    /// User settings shared by all windows, kept between runs in WindowSettings.xml (isolated
    /// storage). A new language takes effect at the next start.
    /// </summary>
    public class Common
    {
        const string FileName = "WindowSettings.xml";
        static Common settings;

        public string Language = "Default";
        public string[] Directories = { Environment.GetFolderPath(Environment.SpecialFolder.MyPictures) };
        public bool SnapLines = true;

        public static event EventHandler<GenericEventArgs<string>> SelectedLanguageChanged;
        public static event EventHandler ImageDirectoriesChanged;

        internal static Common Settings
        {
            get
            {
                lock (typeof(Common))
                {
                    if (settings == null && !SettingsWriter.TryLoad(FileName, out settings))
                        settings = new Common();
                    return settings;
                }
            }
        }

        internal static void Save()
        {
            SettingsWriter.Save(FileName, Settings);
        }

        /// <summary>
        /// "Default" (the system's culture) or a culture name.
        /// </summary>
        public static string SelectedLanguage
        {
            get { return Settings.Language; }
            set
            {
                if (value == Settings.Language)
                    return;
                Settings.Language = value;
                Save();
                EventHandler<GenericEventArgs<string>> h = SelectedLanguageChanged;
                if (h != null)
                    h(null, new GenericEventArgs<string>(value));
            }
        }

        /// <summary>
        /// The folders whose pictures the image library shows beside its archives.
        /// </summary>
        public static IEnumerable<string> ImageDirectories
        {
            get { return Settings.Directories ?? new string[0]; }
            set
            {
                Settings.Directories = new List<string>(value).ToArray();
                Save();
                EventHandler h = ImageDirectoriesChanged;
                if (h != null)
                    h(null, EventArgs.Empty);
            }
        }
    }
}
