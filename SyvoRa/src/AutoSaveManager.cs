/*
 * Runs one shared WinForms timer that periodically calls AutoSave on each DocumentForm returned by
 * Program.GetForms. All state is static. The AutoSave property creates the timer the first time it
 * is enabled and then turns it on or off. Delay changes the interval in minutes, from 1 to 60,
 * with a default of 30. A flag stops ticks from overlapping.
 */
using System;
using System.Windows.Forms;

namespace SyvoRa
{
    using MineTro.GUI;

    /// <summary>
    /// Manages the automatic resaving documents.
    /// </summary>
    public class AutoSaveManager
    {
        public AutoSaveManager()
        {
        }

        private const int DefaultMinuteDelay = 30;
        private static Timer saveTimer;

        public static bool AutoSave
        {
            get
            {
                if (saveTimer != null && saveTimer.Enabled)
                    return true;
                return false;
            
            }
            set
            {
                // Checking the getter first also makes disabling harmless before any timer exists:
                // a null timer reads as false, so the else branch is never reached.
                if (AutoSave == value)
                    return;
                
                if (value)
                {
                    if (saveTimer == null)
                    {
                        saveTimer = new Timer();
                        saveTimer.Tick += new EventHandler(HSaveTimerTick);
                        // Converts minutes to milliseconds, for example 30 * 60 * 1000 =
                        // 1,800,000.
                        saveTimer.Interval = DefaultMinuteDelay * 60 * 1000;
                    }
                    saveTimer.Enabled = true;
                }
                else
                    saveTimer.Enabled = false;
            }
        }

        static void HSaveTimerTick(object sender, EventArgs e)
        {
            // Skips a tick that arrives while the previous pass is still running; the finally
            // block clears the flag even if a form's save throws.
            if (autosaving)
                return;
            autosaving = true;
            try
            {
                foreach (DocumentForm form in Program.GetForms())
                {
                    form.AutoSave();
                }
            }
            finally
            {
                autosaving = false;
            }
        }

        static bool autosaving;
        
        
        public static bool IsAutosaving
        {
            get { return autosaving; }
        }

        /// <summary>
        /// The delay between autosaves in minutes
        /// </summary>
        public static int Delay
        {
            get 
            {
                if (saveTimer == null)
                    return DefaultMinuteDelay;
                // Integer division converts back to minutes, for example 1,800,000 / 60 / 1000 =
                // 30.
                return saveTimer.Interval / 60 / 1000;
            }
            set 
            {
                // Setting the delay creates the timer if needed but does not enable it; only the
                // AutoSave setter does that.
                if (value < 1 || value > 60)
                    throw new ArgumentOutOfRangeException();
                if (Delay == value)
                    return;
                if (saveTimer == null)
                {
                    saveTimer = new Timer();
                    saveTimer.Tick += new EventHandler(HSaveTimerTick);
                }
                saveTimer.Interval = value * 60 * 1000;
            }
        }



    }
}
