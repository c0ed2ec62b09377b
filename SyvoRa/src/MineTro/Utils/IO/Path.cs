using System.Text.RegularExpressions;

namespace MineTro.Utils.IO
{
    public static class Path
    {
        /// <summary>
        /// Drops the characters no file name may hold on Windows or here.
        /// </summary>
        public static string RemoveInvalidFilenameCharacters(string name)
        {
            System.Text.StringBuilder b = new System.Text.StringBuilder();
            foreach (char ch in name)
                if (ch >= ' ' && "\\/:*?\"<>|".IndexOf(ch) < 0 && System.Array.IndexOf(System.IO.Path.GetInvalidFileNameChars(), ch) < 0)
                    b.Append(ch);
            return b.ToString();
        }

        /// <summary>
        /// Collapses each run of white space into one space and trims the ends.
        /// </summary>
        public static string RemoveMultipleWhiteSpaces(string text)
        {
            return Regex.Replace(text, @"\s+", " ").Trim();
        }
    }
}
