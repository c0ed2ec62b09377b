namespace fenroTix.LicenseControlLibrary
{
    /// <summary>
    /// The namespace of the licence controls, which the program's licence forms import; none of
    /// its types is used, so this marker is all it holds.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
