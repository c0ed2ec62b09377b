namespace SyvoRa.Licensing
{
    /// <summary>
    /// The modules a serial can grant; each value indexes the module arrays of SerialKeyInfo.
    /// </summary>
    public enum ModuleType
    {
        Application = SerialKeyInfo.APP_BASE,
        ScreenwriterDocs = SerialKeyInfo.SCREEN_WRITING
    }
}
