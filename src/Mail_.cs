/*
 * Sends one e-mail over SMTP, using the server, sender, default recipient and credentials held by
 * SMTP_. Failures are not thrown to the caller. They are shown in a message box through Notify_
 * and written to the system log.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Windows.Forms;

namespace Moses
{
    internal class Mail_
    {
        private static volatile Mail_ m_Instance = null;
        private static readonly object m_Lock = new Object();
        private Notify_ noti = Notify_.GetInstance();

        private Mail_()
        {
        }

        public static Mail_ GetInstance()
        {
            if (m_Instance == null)
            {
                lock (m_Lock)
                {
                    if (m_Instance == null)
                        m_Instance = new Mail_();
                }
            }
            return m_Instance;
        }

        //
        //----
        //.....** SendMail **
        //----
        public void SendMail(String subject, String body, String to, String attachmentFile)
        {
            SMTP_ smtp = SMTP_.GetInstance();
            if (String.IsNullOrEmpty(to)) { to = smtp.To; } //--ohne Empfänger an den Standard-Empfänger aus T_SMTP

            try
            {
                // Both the message and the client are disposed after sending, which also releases
                // the open handle on any attachment file.
                using (MailMessage msg = new MailMessage(smtp.From, to, subject, body))
                using (SmtpClient client = new SmtpClient(smtp.SMTPServer, smtp.Port))
                {
                    if (!String.IsNullOrEmpty(attachmentFile)) { msg.Attachments.Add(new Attachment(attachmentFile)); }
                    // Credentials are set only when a user name is configured; otherwise the
                    // client sends without authentication.
                    if (smtp.User != "") { client.Credentials = new NetworkCredential(smtp.User, smtp.Password, smtp.Domain); }
                    client.Send(msg);
                }
            }
            catch (Exception e)
            {
                // Every failure ends up here, including a malformed sender or recipient address,
                // an unreadable attachment file or a refused server connection.
                noti.ShowText("Mail-Error", "Error sending e-mail to " + to + "\n\n" + e.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Write event in logfile (SysLog.txt)
                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog("Error sending e-mail to " + to + ": " + e.Message,
                    this, MethodBase.GetCurrentMethod().Name.ToString());
            }
        }
    }
}
