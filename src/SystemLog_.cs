/*
 * Appends entries to SysLog.txt in the application's base directory. Each entry is one line of
 * time, message, caller type and function name separated by semicolons, followed by two "##" lines
 * that mark its end. Write failures are shown in a message box instead of being thrown.
 */
using System;
using System.IO;

namespace Moses
{
    internal class SystemLog_
    {

        private static volatile SystemLog_ m_Instance = null;
        private static readonly object m_Lock = new Object();

        private SystemLog_()
        {
        }

        public static SystemLog_ GetInstance()
        {
            if (m_Instance == null)
            {
                lock (m_Lock)
                {
                    if (m_Instance == null)
                        m_Instance = new SystemLog_();
                }
            }
            return m_Instance;
        }

        public void WriteSysLog(String msg, Object caller, String funcName)
        {
            String logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SysLog.txt");
            String logStr = DateTime.Now.ToString() + ";"; // Datum
            logStr = logStr + msg + ";";
            // Uses the runtime type's full name, so caller must not be null.
            logStr = logStr + caller.GetType().ToString() + ";";
            logStr += funcName;

            try
            {
                // AppendText creates the file if it is missing, and the using block closes it even
                // on error.
                using (StreamWriter w = File.AppendText(logFile))
                {
                    w.WriteLine(logStr);
                    w.WriteLine("##"); // Kennzeichnung je Eintrag
                    w.WriteLine("##");
                    w.Close();
                }
            }
            catch (Exception e)
            {
                Notify_ noti = Notify_.GetInstance();
                noti.ShowText("DB-Error", "Error writing to SystemLog\n\n" + e.ToString(), 
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
    }
}
