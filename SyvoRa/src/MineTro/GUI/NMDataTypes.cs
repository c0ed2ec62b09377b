namespace MineTro.GUI
{
    /// <summary>
    /// Names of the data formats the program's drag and drop and clipboard carry.
    /// </summary>
    public static class NMDataTypes
    {
        /// <summary>A picture from the adornments gallery (LibImage.ToNamedImage).</summary>
        public const string Adornment = "MineTro.Adornment";

        /// <summary>A picture from the image library or a folder (LibImage.ToNamedImage).</summary>
        public const string NamedImageData = "MineTro.NamedImageData";
    }
}
