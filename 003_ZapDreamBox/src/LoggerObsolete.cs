/*
 * Appends one timestamped line per call to Log.txt in the startup folder; the one-argument form
 * logs at INFO.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ZapDreamBox
{
    public enum StatusLog
    {
        INFO,
        WARN,
        FATAL,
        DEBUG
    }
    public class LoggerObsolete
    {
        public static void Write(string Message)
        {
            Write(Message, StatusLog.INFO);
        }

        public static void Write(string Message,StatusLog statusLog)
        {
            // Opened in append mode, so the file is created if absent, then closed after each
            // line.
            var m_streamWriter = new StreamWriter(Path.Combine(Application.StartupPath, "Log.txt"), true);
            m_streamWriter.WriteLine("{0} - {1} - {2}", statusLog, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), Message);
            m_streamWriter.Close();
        }

    }
}
