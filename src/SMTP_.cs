/*
 * Loads the mail server settings once from the database and shares them. The first GetInstance
 * call runs the constructor, which asks DBQuery for the SMTP row and copies it into the properties
 * that Mail_ reads when sending.
 */
using System;
using System.Data;

namespace Moses
{
    public class SMTP_
    {
        private static volatile SMTP_ m_Instance = null;
        private static readonly object m_Lock = new Object();

        private SMTP_()
        {
            DataTable dt = DBQuery.GetInstance().ReadSMTP();
            // With no row, the defaults stay in place: empty strings and port 25, the standard
            // SMTP port. If several rows come back, only the first is used.
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                SMTPServer = Convert.ToString(row["SMTPServer"]);
                From = Convert.ToString(row["SFrom"]);
                To = Convert.ToString(row["STo"]);
                Subject = Convert.ToString(row["Subject"]);
                Message = Convert.ToString(row["Message"]);
                // A NULL or non-numeric Port throws here, so no instance is stored and the next
                // GetInstance call tries again.
                Port = Convert.ToInt32(row["Port"]);
                User = Convert.ToString(row["SUser"]);
                Password = Convert.ToString(row["Password"]);
                Domain = Convert.ToString(row["SDomain"]);
            }
        }

        public static SMTP_ GetInstance()
        {
            if (m_Instance == null)
            {
                lock (m_Lock)
                {
                    if (m_Instance == null)
                        m_Instance = new SMTP_();
                }
            }
            return m_Instance;
        }

        public string SMTPServer { get; set; } = "";
        public string From { get; set; } = "";
        public string To { get; set; } = "";
        public string Subject { get; set; } = "";
        public string Message { get; set; } = "";
        public int Port { get; set; } = 25;
        public string User { get; set; } = "";
        public string Password { get; set; } = "";
        public string Domain { get; set; } = "";
    }
}
