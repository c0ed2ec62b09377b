using SyvoRa;

namespace MineTro.GUI
{
    public enum StatusMessagePriority { Normal }

    /// <summary>
    /// Tells the user something that needs no answer: it shows in the status area of the active
    /// document window.
    /// </summary>
    public static class StatusMessageProvider
    {
        public static void SetUserMessage(string message, StatusMessagePriority priority)
        {
            DocumentForm form = DocumentForm.ActiveDocumentForm;
            if (form != null && !form.IsDisposed)
                form.SetStatus(message);
        }
    }
}
