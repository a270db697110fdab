/*
 * Keeps one shared object of run-wide settings: the database file path, whether code is running in
 * the Windows Forms designer, and the update flag and old and new version numbers that Program
 * fills in before a database update.
 */
using System;
using System.ComponentModel;
using System.IO;

namespace Moses
{
    public class GlobalSettings_
    {
        private static volatile GlobalSettings_ m_Instance = null;
        private static readonly object m_Lock = new Object();

        private GlobalSettings_()
        {
        }

        public static GlobalSettings_ GetInstance()
        {
            if (m_Instance == null)
            {
                lock (m_Lock)
                {
                    if (m_Instance == null)
                        m_Instance = new GlobalSettings_();
                }
            }
            return m_Instance;
        }

        //--SQLite-Datenbank im Programmordner
        public string DataBaseName
        {
            // The path is built from the application base directory, not the working directory, so
            // it stays the same however the program is started.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Moses.db"); }
        }

        public bool IsDesignMode
        {
            get { return LicenseManager.UsageMode == LicenseUsageMode.Designtime; }
        }

        public int DoDBUpdate { get; set; }
        public string OldMosesVersionNbr { get; set; } = "";
        public string MosesVersionNbr { get; set; } = "";
    }
}
