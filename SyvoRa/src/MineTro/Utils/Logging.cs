using System;
using System.IO;

namespace MineTro.Utils.Logging
{
    public enum LogSeverity { Information, Warning, Error }

    /// <summary>
    /// Appends entries to MineTro.log in the user's local application data folder. Logging never
    /// throws: an entry that cannot be written is dropped.
    /// </summary>
    public class Logger
    {
        static readonly Logger shared = new Logger();

        public static Logger Shared { get { return shared; } }

        public string FileName
        {
            get { return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MineTro/MineTro.log"); }
        }

        public void Log(LogSeverity severity, Exception exc)
        {
            Log(severity, exc == null ? "" : exc.ToString());
        }

        public void Log(LogSeverity severity, string message)
        {
            try
            {
                lock (this)
                {
                    Directory.CreateDirectory(System.IO.Path.GetDirectoryName(FileName));
                    File.AppendAllText(FileName, string.Format("{0:u} {1}: {2}{3}", DateTime.Now, severity, message, Environment.NewLine));
                }
            }
            catch (Exception) { }
        }
    }
}
