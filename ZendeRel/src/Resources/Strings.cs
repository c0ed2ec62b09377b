namespace ZendeRel.Resources
{
    /// <summary>Texts the ZendeRel controls show.</summary>
    public static class Strings
    {
        public const string MoreColors = "More colors...";
        public const string NoShortcut = "None";
    }
}
