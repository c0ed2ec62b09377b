/*
 * Runs the splash as a modal dialog on its own STA thread, so it keeps painting while the caller's
 * thread is busy. HideSplash may be called from any thread and marshals the close onto the splash
 * thread with BeginInvoke.
 */
using System.Windows.Forms;
using System.Threading;

namespace ZendeRel.Controls
{
    public class SplashForm : Form
    {
        private Thread localUiThread;
        private volatile bool hideRequested;

        public void ShowSplash()
        {
            // Only the first call starts a thread.
            if (localUiThread != null) return;
            
            localUiThread = new Thread(new ThreadStart(delegate
            {
                this.TopMost = true;
                // A hide requested before the handle existed is carried out once it is shown.
                this.Shown += delegate { if (hideRequested) this.Close(); };
                this.ShowDialog();
            }));
            localUiThread.Name = "SplashForm";
            localUiThread.Priority = ThreadPriority.AboveNormal;
            localUiThread.SetApartmentState(ApartmentState.STA);
            localUiThread.Start();
        }

        public void HideSplash()
        {
            if (localUiThread == null) return;
            hideRequested = true;
            if (!this.IsHandleCreated) return;
            
            this.BeginInvoke(new MethodInvoker(delegate
            {
                // The form may already be closed by the Shown handler or the user.
                if (this.IsDisposed) return;
                this.Close();
            }));
        }
    }
}
