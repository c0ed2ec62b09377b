using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace SyvoRa {
    public static class LanguageManager {
        /// <summary>
        /// Always starts with English, then adds each folder next to the executable whose name is
        /// in the list. An "en" folder therefore adds English a second time.
        /// </summary>
        public static List<CultureInfo> GetAvailableLanguages() {
            // languages with translations (should be about equal to the
            // language directories)
            List<string> languages = new List<string>(
                    new[] {
                              "en",
                              "ja",
                              "he",
                              "de",
                              "fr",
                              "zh-CHT",
                              "nl"

                          });

            // resulting list
            var result = new List<CultureInfo>();
            result.Add(new CultureInfo("en"));

            // dynamically read languages from the application directory and
            // check if they are valid cultures
            foreach (string dirName in Directory.GetDirectories(Path.GetDirectoryName(Application.ExecutablePath))) {
                try {
                    // extract the directory name from the path
                    string[] splitList = dirName.Split(Path.DirectorySeparatorChar);
                    // Takes the last path segment. For example, a path ending in a "de" folder
                    // gives "de".
                    string cultureName = splitList[splitList.Length - 1];

                    // check if culture seems to be valid
                    if (languages.Contains(cultureName)) {
                        // ArgumentException from an unknown culture name is caught below, so that
                        // folder is skipped.
                        CultureInfo culture = new CultureInfo(cultureName);
                        result.Add(culture);
                    }
                } catch (ArgumentException) {
                    // not a valid culture -> ignore
                }
            }

            return result;
        }
    }
}
