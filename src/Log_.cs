/*
 * Sends log entries to the database through DBQuery and caches one log table for display.
 * LoadObjectData replaces the cached table and then raises EventLogRefresh, so that subscribers
 * can reread DtLog. The two message methods write straight to the database and leave the cache
 * unchanged.
 */
using System;
using System.Data;

namespace Moses
{
    public class Log_
    {
        private static volatile Log_ m_Instance = null;
        private static readonly object m_Lock = new Object();
        private DBQuery dbq = DBQuery.GetInstance();
        private DataTable dtLog = new DataTable();

        public event LogRefreshHandler EventLogRefresh;

        private Log_()
        {
        }

        public static Log_ GetInstance()
        {
            if (m_Instance == null)
            {
                lock (m_Lock)
                {
                    if (m_Instance == null)
                        m_Instance = new Log_();
                }
            }
            return m_Instance;
        }

        //
        //----
        //.....** LogMessageToDB **
        //----
        public void LogMessageToDB(string msg, string itemName, string itemHost)
        {
            // This timestamp uses the current culture's default format, unlike the fixed
            // year-first format used for the statistics log below.
            dbq.LogMsg(DateTime.Now.ToString(), itemName, itemHost, msg);
        }

        //
        //----
        //.....** LogMessageToStatLogDB **
        //----
        public void LogMessageToStatLogDB(string itemName, string itemHost, int totalSpace, int freeSpace)
        {
            dbq.LogMsgToStatLogDB(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), itemName, itemHost, totalSpace, freeSpace);
        }

        //
        //----
        //.....** LoadObjectData **
        //----
        public void LoadObjectData(string logName, bool loadAll)
        {
            dtLog = dbq.LogGetDataSet(logName, loadAll);
            // Copying the delegate to a local first means that a subscriber removed on another
            // thread between the null check and the call cannot leave a null to invoke.
            LogRefreshHandler handler = EventLogRefresh;   //--damit offene Ansichten neu laden
            if (handler != null) handler();
        }

        public DataTable DtLog
        {
            get { return dtLog; }
        }
    }
}
