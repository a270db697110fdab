/*
 * Singleton that reads and resets values in Settings.xml, resolved against the current working
 * directory. Each of the three reader methods opens a fresh XmlReader into the shared xReader
 * field, scans the whole file for one element name, and closes the reader in finally, so one call
 * must end before the next starts. ResetDBUpdateFlag rewrites the file through XDocument instead.
 * Failures are shown in a message box and written to SysLog.txt, and the caller gets a default
 * value instead of an exception.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Reflection;
using System.Linq;
using System.Xml.Linq;

namespace Moses
{
    internal class XmlHandler_
    {
        private static volatile XmlHandler_ m_Instance = null;
        private static readonly object m_Lock = new Object();
        /// <summary>
        /// Shared by all reader methods; it is valid only between InitXMLReader returning true and
        /// the finally that closes it.
        /// </summary>
        private XmlReader xReader;
        private XmlWriter xWriter;
        private GlobalSettings_ gs = GlobalSettings_.GetInstance();
        private Notify_ noti = Notify_.GetInstance();

        private XmlHandler_()
        {
        }

        public static XmlHandler_ GetInstance()
        {
            if (m_Instance == null)
            {
                lock (m_Lock)
                {
                    if (m_Instance == null)
                        m_Instance = new XmlHandler_();
                }
            }
            return m_Instance;
        }

        /// <summary>
        /// Returns false after reporting the error, so callers return before their try block and
        /// never touch a reader that was not opened.
        /// </summary>
        private bool InitXMLReader(string xmlFile)
        {
            try
            {
                XmlReaderSettings xReaderSettings = new XmlReaderSettings();
                // Drops whitespace-only nodes so the scan sees only content.
                xReaderSettings.IgnoreWhitespace = true;
                xReader = XmlReader.Create(xmlFile, xReaderSettings);
                return true;
            }
            catch (Exception e)
            {
                String errMsg = "ERROR initializing InitXMLReader:\n\nException Text:\n" + e.ToString();
                noti.ShowText("XML-Error", errMsg, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Write event in logfile (SysLog.txt)
                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog("ERROR initializing XmlHandler: Exception Text: " + e.ToString(),
                    this, MethodBase.GetCurrentMethod().Name.ToString());
                return false;
            }
        }

        /// <summary>
        /// Reports a failure but returns no status, so xWriter keeps its previous value when Create
        /// throws.
        /// </summary>
        private void InitXMLWriter(string xmlFile)
        {
            try
            {
                xWriter = XmlWriter.Create(xmlFile);
            }
            catch (Exception e)
            {
                String errMsg = "ERROR initializing InitXMLReader:\n\nException Text:\n" + e.ToString();
                noti.ShowText("XML-Error", errMsg, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Write event in logfile (SysLog.txt)
                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog("ERROR initializing XmlHandler: Exception Text: " + e.ToString(),
                    this, MethodBase.GetCurrentMethod().Name.ToString());
            }
        }

        public void SetDBUpdateFlagFromXML()
        {
            // Stops here if the file could not be opened, because the error was already reported.
            if (!InitXMLReader("Settings.xml")) { return; }
            try
            {
                while (xReader.Read())
                {
                    if (xReader.NodeType == XmlNodeType.Element)
                    {
                        // Matches DoDBUpdate at any depth and each match overwrites the setting,
                        // so the last match wins; with no match, gs.DoDBUpdate is left unchanged.
                        if (xReader.Name == "DoDBUpdate")
                            gs.DoDBUpdate = xReader.ReadElementContentAsInt();
                    }
                }
            }
            catch (Exception e)
            {
                noti.ShowText("Error", "XML file Error\n\n" + e.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Write event in logfile (SysLog.txt)
                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog("XML update flag file Error " + e.Message,
                    this, MethodBase.GetCurrentMethod().Name.ToString());
            }
            finally
            {
                // Closes the reader even after an error, so the file is not left open.
                xReader.Close();
            }
        }

        public String GetCurrentVersionNbrFromXML()
        {
            // Stays empty when the file cannot be opened or has no CurrentVersionNbr element.
            String currVersionNbr = "";
            if (!InitXMLReader("Settings.xml")) { return currVersionNbr; }
            try
            {
                while (xReader.Read())
                {
                    if (xReader.NodeType == XmlNodeType.Element)
                    {
                        if (xReader.Name == "CurrentVersionNbr")
                            currVersionNbr = xReader.ReadElementContentAsString();
                    }
                }
            }
            catch (Exception e)
            {
                // A parse error keeps whatever was read before it, and the method still returns
                // normally.
                noti.ShowText("Error", "XML file Error\n\n" + e.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Write event in logfile (SysLog.txt)
                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog("XML old version file Error " + e.Message,
                    this, MethodBase.GetCurrentMethod().Name.ToString());
            }
            finally
            {
                xReader.Close();
            }

            return currVersionNbr;
        }

        public String GetNewVersionNbrFromXML()
        {
            // Same scan as GetCurrentVersionNbrFromXML, but for NewVersionNbr; empty when the file
            // or the element is missing.
            String newVersionNbr = "";
            if (!InitXMLReader("Settings.xml")) { return newVersionNbr; }
            try
            {
                while (xReader.Read())
                {
                    if (xReader.NodeType == XmlNodeType.Element)
                    {
                        if (xReader.Name == "NewVersionNbr")
                            newVersionNbr = xReader.ReadElementContentAsString();
                    }
                }
            }
            catch (Exception e)
            {
                noti.ShowText("Error", "XML file Error\n\n" + e.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Write event in logfile (SysLog.txt)
                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog("XML new version file Error " + e.Message,
                    this, MethodBase.GetCurrentMethod().Name.ToString());
            }
            finally
            {
                xReader.Close();
            }

            return newVersionNbr;
        }

        public void ResetDBUpdateFlag()
        {
            try
            {
                XDocument xDoc = XDocument.Load("Settings.xml");
                // Elements looks only at direct children of the root, unlike the reader methods
                // above. Single throws on zero or several matches, and the file is then not saved.
                XElement updateElement = xDoc.Root.Elements("DoDBUpdate").Single();
                updateElement.Value = "0";
                // Saves the whole document back, writing every other setting as it was loaded.
                xDoc.Save("Settings.xml");
            }
            catch (Exception e)
            {
                noti.ShowText("Error", "XML file Error\n\n" + e.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Write event in logfile (SysLog.txt)
                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog("XML update file Error " + e.Message,
                    this, MethodBase.GetCurrentMethod().Name.ToString());
            }
        }
    }
}
