using System.Globalization;

namespace ZendeRel.Parsers
{
    public static class NumberParser
    {
        /// <summary>
        /// Reads a number typed by the user, in the current culture or, failing that, with a
        /// '.' decimal point.
        /// </summary>
        public static bool TryParse(string text, out decimal value)
        {
            const NumberStyles styles = NumberStyles.Number;
            text = (text ?? "").Trim();
            return decimal.TryParse(text, styles, CultureInfo.CurrentCulture, out value)
                || decimal.TryParse(text, styles, CultureInfo.InvariantCulture, out value);
        }
    }
}
