namespace MineTro.GUI.Plugins
{
    /// <summary>
    /// The optional parts the program can be extended with. No plugin is installed by default.
    /// </summary>
    public static class PluginManager
    {
        /// <summary>
        /// Whether a word-suggest plugin offers branch texts while adding branches.
        /// </summary>
        public static bool IsWordSuggestPluginEnabled { get; set; }
    }
}
