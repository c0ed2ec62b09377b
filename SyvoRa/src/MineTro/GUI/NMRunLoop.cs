using System.Windows.Forms;

namespace MineTro.GUI
{
    /// <summary>
    /// The program's run loop as the model knows it.
    /// </summary>
    public static class NMRunLoop
    {
        /// <summary>
        /// Runs the loop once: what is waiting (the views' redraws after a model change, input)
        /// is processed now.
        /// </summary>
        public static void Loop()
        {
            Application.DoEvents();
        }
    }
}
