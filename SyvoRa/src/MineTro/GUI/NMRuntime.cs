using System;

namespace MineTro.GUI
{
    /// <summary>
    /// Process-wide state the views and panels follow: what the licence allows (set by
    /// LicenseUtil.QueryLicence; until then nothing is licensed) and the snap-lines preference.
    /// </summary>
    public static class NMRuntime
    {
        static bool appLicensed, screenwriterLicensed;

        public static event EventHandler OnLicenseDataChanged;
        public static event EventHandler SnapLinesChanged;

        public static bool AppLicensed
        {
            get { return appLicensed; }
            set { if (appLicensed != value) { appLicensed = value; RaiseLicenseDataChanged(); } }
        }

        public static bool ScreenwriterLicensed
        {
            get { return screenwriterLicensed; }
            set { if (screenwriterLicensed != value) { screenwriterLicensed = value; RaiseLicenseDataChanged(); } }
        }

        static void RaiseLicenseDataChanged()
        {
            EventHandler h = OnLicenseDataChanged;
            if (h != null)
                h(null, EventArgs.Empty);
        }

        /// <summary>
        /// Whether dragged graphics show alignment lines; kept between runs.
        /// </summary>
        public static bool SnapLines
        {
            get { return WindowSettings.Common.Settings.SnapLines; }
            set
            {
                if (SnapLines == value)
                    return;
                WindowSettings.Common.Settings.SnapLines = value;
                WindowSettings.Common.Save();
                EventHandler h = SnapLinesChanged;
                if (h != null)
                    h(null, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The target of edit commands (the map view).
    /// </summary>
    public interface IEditTarget
    {
    }
}
