/*
 * Runs an item's query on an SQLite file via DBQuery and sets up a mail alert on the item from the
 * result. One shared instance serializes Check calls by locking itself. Rows are copied to CSV
 * only while the reader is open and only when AlertMail is 1. After both the reader and the
 * connection are closed, AlertTrigger 0 reports a non-empty result as code 8 and AlertTrigger 1
 * reports an empty one as code 9.
 */
using System;

namespace Moses
{
    internal class SQLSQLiteCheck
    {

        private static volatile SQLSQLiteCheck m_Instance = null;
        private static readonly object m_Lock = new Object();

        private SQLSQLiteCheck()
        {

        }

        /// <summary>
        /// The volatile field and the check repeated inside the lock keep a second instance from
        /// being built when two threads ask at once.
        /// </summary>
        public static SQLSQLiteCheck GetInstance()
        {
            if (m_Instance == null)
            {
                lock (m_Lock)
                {
                    if (m_Instance == null)
                        m_Instance = new SQLSQLiteCheck();
                }
            }
            return m_Instance;
        }

        public void Check(Item_ item)
        {
            lock (this)
            {
                String fileName = "SQL" + item.IID + ".csv";
                String attachmentFile = item.ItemName.Replace("/","_") + ".csv";
                bool resultFlag = false; // set to true if query to be checked yields any results

                DBQuery dbQ = DBQuery.GetInstance();
                // Unlike the server-based checks, opening an SQLite connection takes only the
                // item.
                if (dbQ.SQLiteOpenCon(item))
                {
                    System.Data.SQLite.SQLiteDataReader sqlReader = dbQ.SQLiteSendQueryDataReader(item);
                    if (sqlReader != null)
                    {
                        if (sqlReader.HasRows)
                        {
                            resultFlag = true;
                            if (item.AlertMail == 1)
                                item.CreateSQLiteResultFile(sqlReader, fileName, attachmentFile);

                        }
                        // The reader is closed before the connection, because reading needs the
                        // connection to stay open.
                        sqlReader.Close();
                    }
                    dbQ.SQLiteCloseCon();

                    // With any other AlertMail or AlertTrigger value, neither branch sets a mail
                    // or an error code here.
                    if (resultFlag && item.AlertMail == 1 && item.AlertTrigger == 0)
                    {
                        item.AttachmentStr = attachmentFile;
                        item.SetupDBMail(attachmentFile, "$Name: SQLite Check", "$Desc\n\nFollowing result for $Host was generated during checks:");
                        item.ItemErrCode = 8; // Different error message
                    }
                    if (!resultFlag && item.AlertMail == 1 && item.AlertTrigger == 1)
                    {
                        item.AttachmentStr = "";
                        item.SetupDBMail(attachmentFile, "$Name: SQLite Check", "$Desc\n\nFollowing query for $Host did not get any resultset:\n" + item.ItemSQLQuery);
                        item.ItemErrCode = 9; // Different error message
                    }
                }
            }
        }

    }
}
