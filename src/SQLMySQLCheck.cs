/*
 * Runs an item's SQL query against MySQL through the DBQuery singleton and turns the outcome into
 * an alert setup on the item. The single lazily created instance locks itself in Check, so
 * concurrent checks through it run one after another. If rows come back and AlertMail is 1, they
 * are written to a CSV file while the reader is still open. The connection is then closed, and
 * AlertTrigger decides whether a result mail (code 8) or an empty-result mail (code 9) is
 * prepared.
 */
using System;

namespace Moses
{
    internal class SQLMySQLCheck
    {

        private static volatile SQLMySQLCheck m_Instance = null;
        private static readonly object m_Lock = new Object();

        private SQLMySQLCheck()
        {

        }

        /// <summary>
        /// Double-checked locking: the outer test skips the lock once the instance exists, and the
        /// inner test stops two threads that both saw null from each creating one.
        /// </summary>
        public static SQLMySQLCheck GetInstance()
        {
            if (m_Instance == null)
            {
                lock (m_Lock)
                {
                    if (m_Instance == null)
                        m_Instance = new SQLMySQLCheck();
                }
            }
            return m_Instance;
        }

        public void Check(Item_ item)
        {
            lock (this)
            {
                String fileName = "SQL" + item.IID + ".csv";
                // Slashes in the item name become underscores, so "db/nightly" yields the file
                // name "db_nightly.csv".
                String attachmentFile = item.ItemName.Replace("/","_") + ".csv";
                bool resultFlag = false; // set to true if query to be checked yields any results

                DBQuery dbQ = DBQuery.GetInstance();
                if (dbQ.MySQLOpenCon(item, false))
                {
                    MySql.Data.MySqlClient.MySqlDataReader sqlReader = dbQ.MySQLSendQueryDataReader(item);
                    if (sqlReader != null)
                    {
                        if (sqlReader.HasRows)
                        {
                            resultFlag = true;
                            if (item.AlertMail == 1)
                                item.CreateMySQLResultFile(sqlReader, fileName, attachmentFile);

                        }
                        sqlReader.Close();
                    }
                    dbQ.MySQLCloseCon();

                    // AlertTrigger 0 alerts when rows were found, and the CSV is attached.
                    if (resultFlag && item.AlertMail == 1 && item.AlertTrigger == 0)
                    {
                        item.AttachmentStr = attachmentFile;
                        item.SetupDBMail(attachmentFile, "$Name: MySQL Check", "$Desc\n\nFollowing result for $Host was generated during checks:");
                        item.ItemErrCode = 8; // Different error message
                    }
                    // AlertTrigger 1 alerts when no rows came back, so there is no attachment and
                    // the mail quotes the query instead.
                    if (!resultFlag && item.AlertMail == 1 && item.AlertTrigger == 1)
                    {
                        item.AttachmentStr = "";
                        item.SetupDBMail(attachmentFile, "$Name: MySQL Check", "$Desc\n\nFollowing query for $Host did not get any resultset:\n" + item.ItemSQLQuery);
                        item.ItemErrCode = 9; // Different error message
                    }
                }
            }
        }

    }
}
