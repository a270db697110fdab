/*
 * Singleton that runs FTP commands through FtpWebRequest, logging in with the user and password
 * held by the given Item_. One method sends any FTP method and hands back a reader on the
 * response. The others list a directory's names, fetch a file's size in kB, and fetch its
 * modification time as text. Network and server errors are not caught here and reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;

namespace Moses
{
    internal class FTPProvider_ : Base
    {
        private static volatile FTPProvider_ m_Instance = null;
        private static readonly object m_Lock = new Object();

        private FTPProvider_()
        {
        }

        /// <summary>
        /// Double-checked locking: the lock is taken only while no instance exists, and the
        /// volatile field makes the new instance visible to other threads.
        /// </summary>
        public static FTPProvider_ GetInstance()
        {
            if (m_Instance == null)
            {
                lock (m_Lock)
                {
                    if (m_Instance == null)
                        m_Instance = new FTPProvider_();
                }
            }
            return m_Instance;
        }

        /* Referenz: 
         * http://msdn.microsoft.com/en-us/library/system.net.ftpwebrequest(VS.80).aspx */
        public StreamReader GetFtpRequest(String uri, int passiveMode, ref String bannerMsg, String ftpMethod, Item_ item)
        {
            // DIESE Zeile! war nach jahrelanger Forschung der Grund, warum ab VS 2003 OK aber nicht VS 2005 (usw.) !!!!!
            WebRequest.DefaultWebProxy = null; // Setzt sowohl für FTP- als auch HTTP-Requests den Proxy auf null

            FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(uri);
            ftpRequest.Credentials = new NetworkCredential(item.FTPUser, item.FTPPassword);
            ftpRequest.Method = ftpMethod;
            ftpRequest.UseBinary = true;

            // Only 1 selects passive mode; any other value, such as 0 or 2, uses active mode.
            if (passiveMode == 1)
                ftpRequest.UsePassive = true;
            else
                ftpRequest.UsePassive = false;

            // The response stays open and the returned reader wraps its stream, so the caller must
            // close the reader; bannerMsg receives the server's login banner.
            FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
            bannerMsg = ftpResponse.BannerMessage;
            StreamReader reader = new StreamReader(ftpResponse.GetResponseStream());

            return reader;
        }

        public List<string> GetDirectoryList(string uri, Item_ item)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(uri);
            request.Credentials = new NetworkCredential(item.FTPUser, item.FTPPassword);
            request.Method = "NLST";

            WebResponse response = request.GetResponse();
            List<string> files = new List<string>();

            StreamReader reader = new StreamReader(response.GetResponseStream());

            try
            {
                while (!reader.EndOfStream)
                {
                    string line = reader.ReadLine();
                    // Path.GetFileName keeps only the last path part, so a reply line "dir/a.txt"
                    // is stored as "a.txt".
                    files.Add(Path.GetFileName(line));
                }
            }
            finally
            {
                // Runs even if reading throws, so reader and response are closed before the
                // exception leaves.
                reader.Close();
                response.Close();
            }

            return files;
        }

        public long GetFTPFileSize(String fileUri, Item_ item)
        {
            Int64 fileSize = 0;

            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri(fileUri));
            request.Credentials = new NetworkCredential(item.FTPUser, item.FTPPassword); 
            request.Method = "SIZE";
            request.Proxy = null;
            request.KeepAlive = true;
            request.UseBinary = true;
            FtpWebResponse response = (FtpWebResponse)request.GetResponse();
            // ContentLength holds the byte count that the SIZE reply returned.
            fileSize = response.ContentLength;
            request.Abort();
            response.Close();

            // Integer division rounds down: 1536 bytes gives 1 and 500 bytes gives 0, which the
            // next line raises to 1.
            fileSize = fileSize / 1024; // zu kB machen
            if (fileSize == 0)
                fileSize = 1; // ist die Datei kleiner als 1k -> daher auf 1k setzen

            return fileSize;
        }

        public String GetFTPFileDate(String fileUri, Item_ item)
        {
            DateTime fileDate;

            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri(fileUri));
            request.Credentials = new NetworkCredential(item.FTPUser, item.FTPPassword); 
            request.Method = "MDTM";
            request.Proxy = null;
            request.KeepAlive = true;
            request.UseBinary = true;
            FtpWebResponse response = (FtpWebResponse)request.GetResponse();

            fileDate = response.LastModified;
            request.Abort();
            response.Close();

            // Formatted with the current culture's date and time pattern.
            return fileDate.ToString();
        }

    }
}
