/*
 * Holds program-wide settings that are read once from the database. The first GetInstance call
 * runs the constructor, which asks DBQuery for the row named by GeneralName and copies its columns
 * into the properties. Later calls return that same object, and nothing here reloads it.
 */
using System;
using System.Data;

namespace Moses
{
    public class General_
    {
        private static volatile General_ m_Instance = null;
        private static readonly object m_Lock = new Object();

        //--Name der Zeile in T_General
        public const string GeneralName = "Moses";

        private General_()
        {
            DataTable dt = DBQuery.GetInstance().ReadGeneral(GeneralName);
            // If no row matches, the properties keep their defaults: zero for the numbers and
            // empty strings for the text. A NULL text column becomes an empty string, but a NULL
            // numeric column makes Convert.ToInt32 throw.
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                Interval = Convert.ToInt32(row["Interval"]);
                TimeUnit = Convert.ToInt32(row["TimeUnit"]);
                BackupPath = Convert.ToString(row["BackupPath"]);
                Licensed = Convert.ToInt32(row["Licensed"]);
                ActiveOnlyFilter = Convert.ToInt32(row["ActiveOnlyFilter"]);
                FilterPattern = Convert.ToString(row["FilterPattern"]);
                DoDBUpdate = Convert.ToInt32(row["DoDBUpdate"]);
                VersionNbr = Convert.ToString(row["VersionNbr"]);
            }
        }

        public static General_ GetInstance()
        {
            // The check outside the lock avoids locking once the instance exists. The check inside
            // the lock stops two threads that both saw null from building two instances.
            if (m_Instance == null)
            {
                lock (m_Lock)
                {
                    if (m_Instance == null)
                        m_Instance = new General_();
                }
            }
            return m_Instance;
        }

        public int Interval { get; set; }
        public int TimeUnit { get; set; }
        public string BackupPath { get; set; } = "";
        public int Licensed { get; set; }
        public int ActiveOnlyFilter { get; set; }
        public string FilterPattern { get; set; } = "";
        public int DoDBUpdate { get; set; }
        public string VersionNbr { get; set; } = "";
    }
}
