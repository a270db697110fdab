/*
 * Represents one monitored item. Its settings are loaded from a SQLite row and saved back with the
 * password fields passed through SaltPWDDo, and its checks run from a Windows Forms timer. On each
 * tick ItemChecks starts one thread per active check (ping, SQL, two-step SQL, text in file,
 * service, FTP listing, file search, disk space, process, event log, datastore space, web page).
 * Each check reports its result by assigning a numeric code to ItemErrCode, and that setter does
 * the rest: it compares the code with the code stored for the last run, decides from the trigger
 * and the mail, URL and file flags whether to call SendEMailAlert, CallURL, CallFileURL and
 * LogEvent, and then stores the new code. The message templates may contain $Name, $Host, $Desc
 * and $Error tokens; ReplacePattern fills them in and RestorePattern puts the templates back
 * around every alert. Most checks also have a test mode that shows a message box or fills a result
 * property instead of setting a code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Diagnostics;
using System.DirectoryServices;
using System.IO;
using System.Management;
using MySql.Data.MySqlClient;
using Oracle.DataAccess.Client;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Moses
{
    /// <summary>
    /// Item_ derives from Base and uses these members from it: dbq, noti, SaltPWDGet, SaltPWDDo,
    /// GetBetweenStr, RemoveDuplicateRowsFromDt and NotifyPropertyChanged. The int flags in this
    /// class count as on only when they equal 1; every test in the class compares them with 1, so
    /// any other value, not just 0, reads as off.
    /// </summary>
    public class Item_:Base
    {
        /// <summary>
        /// Raised by OnDataChecked right after ItemChecks has started the check threads, not after
        /// they finish. A listener therefore sees the new last-check time at once, but ItemErrCode
        /// and the result properties may still hold values from the previous run.
        /// </summary>
        public event DataCheckedHandler EventDataChecked;

        //----
        //.....** Felder Item_ **
        //----
        private string itemName = "";
        private int itemType = 0;
        private string itemDesc = "";
        private string itemHost = "";
        private string itemEmail = "";
        /// <summary>
        /// Length of the check interval, in the unit chosen by itemTimeUnit. When it is 0,
        /// TimerSetup copies the global interval and unit from General_ into the item first.
        /// ItemChecks runs nothing while it is still 0 after that.
        /// </summary>
        private int itemInterval = 0;
        /// <summary>
        /// Text of DateTime.Now, written by ItemChecks each time checks are started. ReadSDR
        /// reloads it from the stored row, so after a reload it shows the stored value until the
        /// next tick.
        /// </summary>
        private string itemLastCheck = "";
        private string itemMore = "";
        /// <summary>
        /// Unit of itemInterval as TimerSetup reads it: 0 seconds, 1 minutes, 2 hours, 3 days. The
        /// default 1 means minutes.
        /// </summary>
        private int itemTimeUnit = 1;
        /// <summary>
        /// logErr and logSuc control LogEvent. Failure codes are written only when logErr is 1 and
        /// success codes only when logSuc is 1. A few error codes are written whatever the flags
        /// are, and the ItemErrCode setter calls LogEvent only when at least one flag is set.
        /// </summary>
        private int logErr = 0;
        private int logSuc = 0;
        private int logUseOwn = 0;
        /// <summary>
        /// alertMail, alertWeb and alertFile choose which actions the ItemErrCode setter takes for
        /// a matching code: alertMail sends mail to itemEmail, alertWeb requests or opens itemURL,
        /// and alertFile starts itemFileURL through the shell.
        /// </summary>
        private int alertMail = 0;
        private int alertWeb = 0;
        private int alertFile = 0;
        /// <summary>
        /// Chooses when the alert actions fire. 0 acts on the success code of a check, 1 on its
        /// failure code, and 2 acts whenever the new code differs from the stored one; the change
        /// rule applies to the ping, service, process and web checks. For the other checks any
        /// value other than 0 acts on the failure code.
        /// </summary>
        private int alertTrigger = 0;
        private int itemPingActive = 0;
        /// <summary>
        /// Highest accepted average round trip in milliseconds. PingCheck applies the limit only
        /// when it is greater than 0, so 0 turns the time check off.
        /// </summary>
        private int pingTime = 0;
        /// <summary>
        /// Number of pings PingCheck sends one after another in a single run.
        /// </summary>
        private int pingSend = 3;
        /// <summary>
        /// Least number of successful pings. Fewer than this gives code 5, and gives code 6 when
        /// none succeed at all.
        /// </summary>
        private int pingRespond = 3;
        /// <summary>
        /// Average round trip of the last PingCheck run, set only when enough pings succeeded;
        /// otherwise it stays 0 after the reset at the start of the run.
        /// </summary>
        private Int64 pingAvg = 0;
        /// <summary>
        /// Successful pings counted in the last PingCheck run. LogEvent case 5 also quotes this
        /// value, so it must not be reset between the check and the logging.
        /// </summary>
        private int pingsSucc = 0;
        //
        private string servicesSelected = "";
        private int serviceCheckActive = 0;
        private string serviceUser = "";
        private string servicePWD = "";
        private string serviceDomain = "";
        /// <summary>
        /// Display name of the service whose result ServiceCheck is about to report, so the log and
        /// mail text can name it. It is empty outside a ServiceCheck run.
        /// </summary>
        private string serviceName = "";
        /// <summary>
        /// TimerSetup creates a new instance on every call. TimerStop stops whichever instance is
        /// current.
        /// </summary>
        private System.Windows.Forms.Timer tmr;
        /// <summary>
        /// Row ID of the stored item, set by ReadSDR. SaveObjectData compares it with the ID of a
        /// row that has the same name, to tell a real name clash from the item finding itself.
        /// </summary>
        private int iID;
        //
        private int schedulerActive = 0;
        /// <summary>
        /// Weekly schedule: 168 flags separated by ';', one per hour, starting Monday 00:00.
        /// SchedulerCheckTime allows checks in an hour whose flag is exactly "1".
        /// </summary>
        private string schedulerSettings = "";
        //
        private int txtCheckActive = 0;
        private string txtFileSearch = "";
        /// <summary>
        /// Search expression for TxtCheck. It is one term, or terms joined by "&amp;&amp;" (all
        /// must occur), or terms joined by "||" (any one must occur). Both operators in one
        /// expression are refused.
        /// </summary>
        private string txtTextSearch = "";
        //
        private int fTPActive = 0;
        private string fTPServer = "";
        private int fTPPort = 0;
        private string fTPUser = "";
        private string fTPPassword = "";
        /// <summary>
        /// Substring that a listed FTP entry name must contain, ignoring case. "*" accepts every
        /// name.
        /// </summary>
        private string fTPSearchStr = "";
        private int fTPPassiveMode = 1;
        private string fTPStrList = "";
        /// <summary>
        /// Table of matches from the last FTPCheck run, with Name, Type, Modifydate and Size
        /// columns. It stays null until FTPCheck has run once.
        /// </summary>
        private DataTable fTPdt = null;
        //
        private int searchFileActive = 0;
        private string searchFileDir = "";
        private string searchFileString = "";
        /// <summary>
        /// Attribute filter for the file search: 0 means none, 1 Archive, 2 Hidden, 3 ReadOnly, 4
        /// System. LoadFilesFromSearchDir and GetAttribStr use the same numbering.
        /// </summary>
        private int searchFileAttribute = 0;
        /// <summary>
        /// Matching paths from the last file search, each followed by \r\n.
        /// CreateSearchFileAttachment turns this text into the CSV attachment.
        /// </summary>
        private string searchFileResult = "";
        private int searchFileNbrFound = 0;
        /// <summary>
        /// Path of the file that LoadFilesFromSearchDir was handling when it last stopped. The code
        /// 32 log and mail texts quote it, so an exception can be traced to a file.
        /// </summary>
        private string fileErrName = "";
        private DataTable dtSearchFile = new DataTable();
        /// <summary>
        /// Least file size in KB, counting 1000 bytes as one KB, stored as decimal digits.
        /// LoadFilesFromSearchDir turns an empty value into "0", which means no size filter.
        /// </summary>
        private string searchFileSizeKB = "";
        //
        private string emailBody = "";
        private string emailSubject = "";
        private string alertLogTxt = "";
        /// <summary>
        /// null means no substitution is in progress. ReplacePattern fills this array only while it
        /// is null, so a second call before RestorePattern keeps the first, untouched templates.
        /// </summary>
        private string[] patternTxt = null; //--emailSubject, emailBody, alertLogTxt, itemURL vor ReplacePattern
        /// <summary>
        /// When this is not 1, ItemChecks skips the item. PingCheck still runs for an inactive item
        /// when it is called in test mode.
        /// </summary>
        private int itemActive = 1;
      
        private string itemURL = "";
        private string itemFileURL = "";
        /// <summary>
        /// 1 makes CallURL open itemURL in the browser found by GetDefaultBrowserPath. Any other
        /// value makes CallURL only request the URL and close the response.
        /// </summary>
        private int itemURLOpenInBrowser = 0;
        //
        private int itemDataBase = 0;
        private Int32 itemSQLPort = 1521;
        private int itemSQLActive = 0;
        private string itemSQLQuery = "";
        private string itemSQLUser = "";
        private string itemSQLPwd = "";
        private string itemSQLServerName = "";
        private string itemSQLDBName = "";
        private string itemSQLiteFile = "";
        //
        private int spaceCheckActive = 0;
        private string spaceCheckURL = "";
        private string spaceCheckResult = "";
        /// <summary>
        /// Drive index: 0 means all drives, and 1 to 26 mean A to Z. The default 3 matches the
        /// default letter "C" below.
        /// </summary>
        private int spaceCheckDrive = 3;
        private string spaceCheckDriveLetter = "C";
        private string spaceCheckUser = "";
        private string spaceCheckPWD = "";
        /// <summary>
        /// Lower limit for free disk space, in whole GB or in percent depending on spaceCheckUnit.
        /// </summary>
        private int spaceCheckLowerLimit = 0;
        /// <summary>
        /// Free space and size of the last matching disk, in GB of 2^30 bytes, rounded to two
        /// decimals. LogEvent and SendEMailAlert read them afterwards.
        /// </summary>
        private double spaceCheckFreeSpace = 0;
        private double spaceCheckDiskSize = 0;
        /// <summary>
        /// 0 compares free GB with the limit and 1 compares the free percentage. Setting
        /// SpaceCheckUnit keeps spaceCheckUnitChar in step for the mail text.
        /// </summary>
        private int spaceCheckUnit = 0;
        private string spaceCheckUnitChar = "";
        private int spaceCheckShowStat = 1;
        //
        private int processCheckActive = 0;
        /// <summary>
        /// Full executable path. ProcessCheck compares it with each running process path, ignoring
        /// case.
        /// </summary>
        private string processSelected = "";
        private string processUser = "";
        private string processPWD = "";
        private string processDomain = "";
        //
        private int eventCheckActive = 0;
        private int eventCheckSystem = 1;
        private int eventCheckApplication = 0;
        private int eventCheckError = 1;
        private int eventCheckWarning = 0;
        private int eventCheckInformation = 0;
        /// <summary>
        /// How many days back EventCheck looks, with today counted as the first day.
        /// </summary>
        private int eventCheckAge = 0;
        /// <summary>
        /// Text looked for in an entry's source or message, ignoring case. An empty text matches
        /// every entry.
        /// </summary>
        private string eventSearchText = "";
        private string eventUser = "";
        private string eventPWD = "";
        private string eventDomain = "";
        //
        private int itemMultiSQLActive = 0;
        //
        private int itemMulti1 = 0; 
        /// <summary>
        /// The fields ending in 1 describe the help query; its result column fills the placeholder
        /// in the main query described by the fields ending in 2.
        /// </summary>
        private int itemMultiDataBase1 = 0;
        private Int32 itemMultiSQLPort1 = 1521;
        private string itemMultiSQLQuery1 = "";
        private string itemMultiSQLUser1 = "";
        private string itemMultiSQLPwd1 = "";
        private string itemMultiSQLServerName1 = "";
        private string itemMultiSQLDBName1 = "";
        private string itemMultiSQLiteFile1 = "";
        //
        private int itemMulti2 = 0;
        private int itemMultiDataBase2 = 0;
        private Int32 itemMultiSQLPort2 = 1521;
        private string itemMultiSQLQuery2 = "";
        private string itemMultiSQLUser2 = "";
        private string itemMultiSQLPwd2 = "";
        private string itemMultiSQLServerName2 = "";
        private string itemMultiSQLDBName2 = "";
        private string itemMultiSQLiteFile2 = "";
        /// <summary>
        /// startChar and endChar enclose the placeholder in ItemMultiSQLQuery2, for example {:ID:}.
        /// The text inside names a column of the help query's result.
        /// </summary>
        private string startChar = "{:";
        private string endChar = ":}";
        //
        private string networkFilterName = "";
        private string networkFilterDomain = "";
        //
        private int vMWareActive = 0;
        private string vMWareUser = "";
        private string vMWarePWD = "";
        /// <summary>
        /// Lower limit for datastore free space: whole GB when vMWareLimitUnit is 0, percent
        /// otherwise.
        /// </summary>
        private int vMWareLowerLimit = 0;
        private int vMWareLimitUnit = 0;
        /// <summary>
        /// Datastore names separated by ';'. A datastore row is selected when its name contains any
        /// of these entries.
        /// </summary>
        private string vMWareSelectedDS = "";
        private string vMWareTestResult = "";
        private string vMWareDSName = "";
        /// <summary>
        /// Values from columns 2 and 1 of the datastore row evaluated last. The log and mail texts
        /// show them as free and available GB.
        /// </summary>
        private int vMWareDSfreeSpace = 0;
        private int vMWareDSavailableSpace = 0;
        //
        private int webActive = 0;
        private string webURL = "";
        private string webResult = "";
        /// <summary>
        /// Text looked for in the lines of the page. Empty or "*" accepts the whole page.
        /// </summary>
        private string webSearchTxt = "";
        /// <summary>
        /// Path of the file attached to mails for codes 8, 30 and 70. It is left as it is until
        /// another attachment replaces it.
        /// </summary>
        private string attachmentStr = "";
        /// <summary>
        /// Code stored for this item by the previous run. Each ItemErrCode assignment reads it back
        /// from dbq; it drives change detection for trigger 2 and the old and new status lines in
        /// mails.
        /// </summary>
        private Int16 itemErrCodeSaved = 0;
        /// <summary>
        /// Text used for the $Error token and in several mail bodies. The ItemErrCode setter
        /// overwrites it for the codes it knows; the checks set it themselves for exceptions.
        /// </summary>
        private string itemErrMsg = "";
        /// <summary>
        /// Latest result code. Assigning through ItemErrCode runs alerts and logging; writing the
        /// field directly, as the checks do when resetting to 0, does neither.
        /// </summary>
        private Int16 itemErrCode = 0;
        
        //
        //----
        //.....** Konstruktor **
        //----
        public Item_() { }

        /// <summary>
        /// Loads the first row returned for iName. When the reader is null or has no row, every
        /// field keeps its default and iID stays 0.
        /// </summary>
        public Item_(string iName)
        {
            // The reader comes from dbq.GetItem, which may return null; both a null reader and an
            // empty result leave the object at its defaults.
            SQLiteDataReader sdr = dbq.GetItem(iName);
            if (sdr != null)
            {
                if (sdr.Read())
                {
                    ReadSDR(sdr);
                }
            }
        }

        /// <summary>
        /// The caller must already have moved the reader onto a row with Read; this constructor
        /// only copies the current row.
        /// </summary>
        public Item_(SQLiteDataReader sdr)
        {
            
            ReadSDR(sdr);
        }

        /// <summary>
        /// Copies each column of the current row into its field. Password columns pass through
        /// SaltPWDGet before they are stored. If a column is missing or cannot be converted,
        /// copying stops there: earlier fields are already updated, later ones keep their old
        /// values, and the error goes to a message box and the system log.
        /// </summary>
        private void ReadSDR(SQLiteDataReader sdr)
        {
            try
            {
                iID = Convert.ToInt32(sdr["ID"]);
                itemName = Convert.ToString(sdr["ItemName"]);
                itemType = Convert.ToInt32(sdr["ItemType"]);
                itemDesc = Convert.ToString(sdr["ItemDesc"]);
                itemHost = Convert.ToString(sdr["ItemHost"]);
                itemEmail = Convert.ToString(sdr["ItemEmail"]);
                itemInterval = Convert.ToInt32(sdr["ItemInterval"]);
                itemTimeUnit = Convert.ToInt32(sdr["ItemTimeUnit"]);
                itemLastCheck = Convert.ToString(sdr["ItemLastCheck"]);
                itemPingActive = Convert.ToInt32(sdr["ItemPingActive"]);
                itemMore = Convert.ToString(sdr["ItemMore"]);
                itemErrCodeSaved = Convert.ToInt16(sdr["ItemErrCodeSaved"]);
                logErr = Convert.ToInt32(sdr["LogErr"]);
                logSuc = Convert.ToInt32(sdr["LogSuc"]);
                logUseOwn = Convert.ToInt32(sdr["LogUseOwn"]);
                alertMail = Convert.ToInt32(sdr["AlertMail"]);
                alertFile = Convert.ToInt32(sdr["AlertFile"]);
                alertTrigger = Convert.ToInt32(sdr["AlertTrigger"]);
                alertWeb = Convert.ToInt32(sdr["AlertWeb"]);
                pingSend = Convert.ToInt32(sdr["PingSend"]);
                pingTime = Convert.ToInt32(sdr["PingTime"]);
                pingRespond = Convert.ToInt32(sdr["PingRespond"]);
                itemActive = Convert.ToInt32(sdr["ItemActive"]);
                emailSubject = Convert.ToString(sdr["EmailSubject"]);
                emailBody = Convert.ToString(sdr["EmailBody"]);
                alertLogTxt = Convert.ToString(sdr["AlertLogTxt"]);
                serviceCheckActive = Convert.ToInt32(sdr["ServiceCheckActive"]);
                servicesSelected = Convert.ToString(sdr["ServicesSelected"]);
                serviceUser = Convert.ToString(sdr["ServiceUser"]);
                // All nine password columns take this path. SaveObjectData does the opposite with
                // SaltPWDDo before it writes, so the object holds the values the user entered.
                servicePWD = this.SaltPWDGet(Convert.ToString(sdr["ServicePWD"]));
                serviceDomain = Convert.ToString(sdr["ServiceDomain"]);
                schedulerActive = Convert.ToInt32(sdr["SchedulerActive"]);
                schedulerSettings = Convert.ToString(sdr["SchedulerSettings"]);
                //
                itemURL = Convert.ToString(sdr["ItemURL"]);
                itemFileURL = Convert.ToString(sdr["ItemFileURL"]);
                itemURLOpenInBrowser = Convert.ToInt32(sdr["ItemURLOpenInBrowser"]);
                itemSQLPort = Convert.ToInt32(sdr["ItemSQLPort"]);
                itemDataBase = Convert.ToInt32(sdr["ItemDataBase"]);
                itemSQLActive = Convert.ToInt32(sdr["ItemSQLActive"]);
                itemSQLQuery = Convert.ToString(sdr["ItemSQLQuery"]);
                itemSQLUser = Convert.ToString(sdr["ItemSQLUser"]);
                itemSQLPwd = this.SaltPWDGet(Convert.ToString(sdr["ItemSQLPwd"]));
                itemSQLDBName = Convert.ToString(sdr["ItemSQLDBName"]);
                itemSQLServerName = Convert.ToString(sdr["ItemSQLServerName"]);
                itemSQLiteFile = Convert.ToString(sdr["ItemSQLiteFile"]);
                //
                txtCheckActive = Convert.ToInt32(sdr["TxtCheckActive"]);
                txtFileSearch = Convert.ToString(sdr["TxtFileSearch"]);
                txtTextSearch = Convert.ToString(sdr["TxtTextSearch"]);
                //
                fTPActive = Convert.ToInt32(sdr["FTPActive"]);
                fTPUser = Convert.ToString(sdr["FTPUser"]);
                fTPPassword = this.SaltPWDGet(Convert.ToString(sdr["FTPPassword"]));
                fTPServer = Convert.ToString(sdr["FTPServer"]);
                fTPPort = Convert.ToInt32(sdr["FTPPort"]);
                fTPSearchStr = Convert.ToString(sdr["FTPSearchStr"]);
                fTPPassiveMode = Convert.ToInt32(sdr["FTPPassiveMode"]);
                //
                searchFileActive = Convert.ToInt32(sdr["SearchFileActive"]);
                searchFileAttribute = Convert.ToInt32(sdr["SearchFileAttribute"]);
                searchFileDir = Convert.ToString(sdr["SearchFileDir"]);
                searchFileString = Convert.ToString(sdr["SearchFileString"]);
                searchFileSizeKB = Convert.ToString(sdr["SearchFileSizeKB"]);
                //
                spaceCheckActive = Convert.ToInt32(sdr["SpaceCheckActive"]);
                spaceCheckURL = Convert.ToString(sdr["SpaceCheckURL"]);
                // Assigned through the property so that spaceCheckDriveLetter is derived from it
                // too. When the stored value equals the current one the setter does nothing and
                // the letter stays as it was.
                this.SpaceCheckDrive = Convert.ToInt32(sdr["SpaceCheckDrive"]);
                spaceCheckUser = Convert.ToString(sdr["SpaceCheckUser"]);
                spaceCheckPWD = this.SaltPWDGet(Convert.ToString(sdr["SpaceCheckPWD"]));
                spaceCheckLowerLimit = Convert.ToInt32(sdr["SpaceCheckLowerLimit"]);
                // Assigned through the property, which also sets spaceCheckUnitChar to "GB" or "%"
                // for the mail text.
                this.SpaceCheckUnit = Convert.ToInt32(sdr["SpaceCheckUnit"]);
                spaceCheckShowStat = Convert.ToInt32(sdr["SpaceCheckShowStat"]);
                //
                processCheckActive = Convert.ToInt32(sdr["ProcessCheckActive"]);
                processSelected = Convert.ToString(sdr["ProcessSelected"]);
                processUser = Convert.ToString(sdr["ProcessUser"]);
                processPWD = this.SaltPWDGet(Convert.ToString(sdr["ProcessPWD"]));
                processDomain = Convert.ToString(sdr["ProcessDomain"]);
                //
                eventCheckActive = Convert.ToInt32(sdr["EventCheckActive"]);
                eventCheckApplication = Convert.ToInt32(sdr["EventCheckApplication"]);
                eventCheckSystem = Convert.ToInt32(sdr["EventCheckSystem"]);
                eventCheckError = Convert.ToInt32(sdr["EventCheckError"]);
                eventCheckWarning = Convert.ToInt32(sdr["EventCheckWarning"]);
                eventCheckInformation = Convert.ToInt32(sdr["EventCheckInformation"]);
                eventCheckAge = Convert.ToInt32(sdr["EventCheckAge"]);
                eventSearchText = Convert.ToString(sdr["EventSearchText"]);
                eventUser = Convert.ToString(sdr["EventUser"]);
                eventPWD = this.SaltPWDGet(Convert.ToString(sdr["EventPWD"]));
                eventDomain = Convert.ToString(sdr["EventDomain"]);
                //
                itemMultiSQLActive = Convert.ToInt32(sdr["ItemMultiSQLActive"]);
                itemMultiDataBase1 = Convert.ToInt32(sdr["ItemMultiDataBase1"]);
                itemMultiSQLPort1 = Convert.ToInt32(sdr["ItemMultiSQLPort1"]);
                itemMultiSQLQuery1 = Convert.ToString(sdr["ItemMultiSQLQuery1"]);
                itemMultiSQLUser1 = Convert.ToString(sdr["ItemMultiSQLUser1"]);
                itemMultiSQLPwd1 = this.SaltPWDGet(Convert.ToString(sdr["ItemMultiSQLPwd1"]));
                itemMultiSQLServerName1 = Convert.ToString(sdr["ItemMultiSQLServerName1"]);
                itemMultiSQLDBName1 = Convert.ToString(sdr["ItemMultiSQLDBName1"]);
                itemMultiSQLiteFile1 = Convert.ToString(sdr["ItemMultiSQLiteFile1"]);
                itemMultiDataBase2 = Convert.ToInt32(sdr["ItemMultiDataBase2"]);
                itemMultiSQLPort2 = Convert.ToInt32(sdr["ItemMultiSQLPort2"]);
                itemMultiSQLQuery2 = Convert.ToString(sdr["ItemMultiSQLQuery2"]);
                itemMultiSQLUser2 = Convert.ToString(sdr["ItemMultiSQLUser2"]);
                itemMultiSQLPwd2 = this.SaltPWDGet(Convert.ToString(sdr["ItemMultiSQLPwd2"]));
                itemMultiSQLServerName2 = Convert.ToString(sdr["ItemMultiSQLServerName2"]);
                itemMultiSQLDBName2 = Convert.ToString(sdr["ItemMultiSQLDBName2"]);
                itemMultiSQLiteFile2 = Convert.ToString(sdr["ItemMultiSQLiteFile2"]);
                //
                vMWareActive = Convert.ToInt32(sdr["VMWareActive"]);
                vMWareUser = Convert.ToString(sdr["VMWareUser"]);
                vMWarePWD = this.SaltPWDGet(Convert.ToString(sdr["VMWarePWD"]));
                vMWareLowerLimit = Convert.ToInt32(sdr["VMWareLowerLimit"]);
                vMWareLimitUnit = Convert.ToInt32(sdr["VMWareLimitUnit"]);
                vMWareSelectedDS = Convert.ToString(sdr["VMWareSelectedDS"]);
                //
                webURL = Convert.ToString(sdr["WebURL"]);
                webActive = Convert.ToInt32(sdr["WebActive"]);
                webSearchTxt = Convert.ToString(sdr["WebSearchTxt"]);
            }
            catch (Exception err)
            {
                noti.ShowText("Error", "Error in " + MethodBase.GetCurrentMethod() + "\n\n\n" + err.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog("Error in CallURL-Method: " + err.Message, this, MethodBase.GetCurrentMethod().Name.ToString());
            }
        }

        //
        //----
        //.....** OnDataChecked **
        //----
        protected virtual void OnDataChecked()
        {
            // The delegate is copied to a local before the null test, so a handler removed between
            // the test and the call cannot lead to invoking null.
            DataCheckedHandler handler = EventDataChecked;   //--wird aufgerufen, wenn Item geprüft wird, 
            if (handler != null) handler();                  //--damit können alle Formulare sofort informiert werden 
        }

        //
        //----
        //.....** TimerSetup **
        //----
        private void TimerSetup()
        {
            // Builds a new timer from the item's interval. When ItemInterval is 0, the global
            // interval and unit from General_ are copied into the item first, which raises their
            // property notifications. Example: interval 5 with unit 1 gives 5 * 60 * 1000 = 300000
            // ms between ticks.
            General_ gen = General_.GetInstance();

            int secondsPerUnit = 0;
            if (this.ItemInterval == 0)
            {
                this.ItemInterval = gen.Interval;
                this.ItemTimeUnit = gen.TimeUnit;
            }

            // A unit value outside 0 to 3 leaves secondsPerUnit at 0, and so gives an interval of
            // 0.
            switch (this.ItemTimeUnit)
            {
                case 0:
                    secondsPerUnit = 1;
                    break;
                case 1:
                    secondsPerUnit = 60;
                    break;
                case 2:
                    secondsPerUnit = 3600;
                    break;
                case 3:
                    secondsPerUnit = 86400; //24 * 3600
                    break;
            }

            // Every call creates a fresh timer and subscribes ItemChecks to it; an earlier timer
            // is not reused. Callers therefore stop the old one first, as SaveObjectData does with
            // TimerStop before TimerStart.
            this.tmr = new System.Windows.Forms.Timer();
            this.tmr.Enabled = true;

            // The product is computed in int milliseconds, so it must not exceed 2147483647, about
            // 24.8 days. Example: 3 days gives 3 * 86400 * 1000 = 259200000.
            this.tmr.Interval = this.ItemInterval * secondsPerUnit * 1000;
            
            // A Windows Forms timer raises Tick through the message loop of the thread that
            // created it. ItemChecks therefore runs on that thread, and only the checks it starts
            // run on other threads.
            this.tmr.Tick += new EventHandler(this.ItemChecks);
        }


        //
        //----
        //.....** TimerStart **
        //----
        public void TimerStart()
        {
            // The order matters. TimerSetup creates tmr, the direct ItemChecks call runs the
            // checks at once instead of after the first full interval, and only then does Start
            // begin the ticking.
            TimerSetup();
            ItemChecks(this, null);
            this.tmr.Start();
        }

        //
        //----
        //.....** TimerStop **
        //----
        public void TimerStop()
        {
            // tmr stays null until TimerStart has run once, so stopping an item that was never
            // started does nothing.
            if (tmr != null)
            {
                this.tmr.Stop();
            }
        }

        //
        //----
        //.....** ItemChecks **
        //----
        void ItemChecks(object objSender, EventArgs e)
        {
            // The weekly schedule is checked on every tick; when it returns false, no check runs
            // during this tick.
            bool scheduled = SchedulerCheckTime();

            // Three conditions must all hold: the item is active, it has a non-zero interval, and
            // the scheduler allows the current hour.
            if (this.itemActive == 1 && this.itemInterval > 0 && scheduled)
            {

                // Each active check gets its own new thread, so the checks of one item run side by
                // side and report by assigning ItemErrCode from those threads. Nothing here waits
                // for them to finish.
                if (this.ItemPingActive == 1)
                {
                    Thread newThread = new Thread(() => this.PingCheck(false));
                    newThread.Start();
                }

                if (this.ItemSQLActive == 1)
                {
                    Thread newThread = new Thread(new ThreadStart(this.SQLCheck));
                    newThread.Start();
                }

                if (this.TxtCheckActive == 1)
                {
                    Thread newThread = new Thread(() => this.TxtCheck(false));
                    newThread.Start();
                }

                if (this.ServiceCheckActive == 1)
                {
                    Thread newThread = new Thread(new ThreadStart(this.ServiceCheck));
                    newThread.Start();
                }

                if (this.FTPActive == 1)
                {
                    Thread newThread = new Thread(() => this.FTPCheck(false));
                    newThread.Start();
                }

                if (this.SearchFileActive == 1)
                {
                    Thread newThread = new Thread(() => this.LoadFilesFromSearchDir(false));
                    newThread.Start();
                }

                if (this.SpaceCheckActive == 1)
                {
                    Thread newThread = new Thread(() => this.SpaceCheck(false));
                    newThread.Start();
                }


                if (this.ProcessCheckActive == 1)
                {
                    Thread newThread = new Thread(() => this.ProcessCheck());
                    newThread.Start();
                }

                if (this.EventCheckActive == 1)
                {
                    Thread newThread = new Thread(() => this.EventCheck());
                    newThread.Start();
                }

                if (this.ItemMultiSQLActive == 1)
                {
                    Thread newThread = new Thread(new ThreadStart(this.MultiSQLCheck));
                    newThread.Start();
                }

                if (this.vMWareActive == 1)
                {
                    Thread newThread = new Thread(new ThreadStart(this.VMWareCheck));
                    newThread.Start();
                }

                // resultTxt is a captured local, so the text that TestWebResponse returns through
                // ref is discarded. On this path only the ItemErrCode it sets has an effect.
                if (this.webActive == 1)
                {
                    string resultTxt = "";

                    Thread newThread = new Thread(new ThreadStart(() => this.TestWebResponse(ref resultTxt, false)));
                    newThread.Start();
                }

                // The time is stamped as soon as the threads have started, before any of their
                // results arrive.
                this.itemLastCheck = DateTime.Now.ToString();
                this.OnDataChecked();
            }
        }

        //
        //----
        //.....** SaveObjectData **
        //----
        public bool SaveObjectData(bool inew, bool appRunning)
        {

            // Saves the item and returns true on success. The entered passwords are kept in pwd,
            // each non-empty one is replaced by its SaltPWDDo form for the database write, and all
            // nine are put back at the end, whether or not the save succeeded.
            bool isOk = false;
            // The positions in this array must match the restore assignments at the end of the
            // method: index 0 space check, 1 FTP, and so on up to 8 event log.
            string[] pwd = { spaceCheckPWD, fTPPassword, itemSQLPwd, itemMultiSQLPwd1, itemMultiSQLPwd2, vMWarePWD, servicePWD, processPWD, eventPWD };
            
            // The first three are set through property setters and so raise change notifications;
            // the other six are written straight to their fields.
            if (spaceCheckPWD.Length > 0) { this.SpaceCheckPWD = this.SaltPWDDo(spaceCheckPWD); }
            if (fTPPassword.Length > 0) { this.FTPPassword = this.SaltPWDDo(fTPPassword); }
            if (itemSQLPwd.Length > 0) { this.ItemSQLPwd = this.SaltPWDDo(itemSQLPwd); }
            if (itemMultiSQLPwd1.Length > 0) { this.itemMultiSQLPwd1 = this.SaltPWDDo(itemMultiSQLPwd1); }
            if (itemMultiSQLPwd2.Length > 0) { this.itemMultiSQLPwd2 = this.SaltPWDDo(itemMultiSQLPwd2); }
            if (vMWarePWD.Length > 0) { this.vMWarePWD = this.SaltPWDDo(vMWarePWD); }
            if (servicePWD.Length > 0) { this.servicePWD = this.SaltPWDDo(servicePWD); }
            if (processPWD.Length > 0) { this.processPWD = this.SaltPWDDo(processPWD); }
            if (eventPWD.Length > 0) { this.eventPWD = this.SaltPWDDo(eventPWD); }

            // A new item is inserted only when no stored row has the same name; otherwise the user
            // sees the name error and false is returned.
            if (inew == true)
            {
                SQLiteDataReader sdr = dbq.GetItem(this.itemName);
                // HasRows is enough here: for a new item, any row with this name is a clash.
                if (sdr != null && sdr.HasRows == true)
                {
                    noti.ShowText("Error", "This Name is already used by another item", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    dbq.InsertItem(this);
                    isOk = true;
                }
                // The name lookup reader is closed on both branches once the decision has been
                // made.
                if (sdr != null) { sdr.Close(); }
            }
            else
            {
                // For an existing item, a row with the same name counts as a clash only when its
                // ID differs from iID, so saving under the unchanged name succeeds.
                SQLiteDataReader sdr = dbq.GetItem(this.itemName);
                if (sdr != null && sdr.HasRows == true && sdr.Read() && Convert.ToInt32(sdr["ID"]) != this.iID)
                {
                    noti.ShowText("Error", "This Name is already used by another item", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // The update is a delete followed by an insert inside the "itemsave"
                    // transaction. If either step returns false, the transaction is rolled back
                    // and the old row stays in place.
                    dbq.BeginTransaction("itemsave");
                    if (dbq.DeleteItem(this) && dbq.InsertItem(this))
                    {
                        dbq.CommitTransaction("itemsave");
                        // While the monitor is running, the item is reloaded from the stored row
                        // by name and its timer is rebuilt. A changed interval therefore takes
                        // effect at once, and the checks also run immediately.
                        if (appRunning == true)
                        {
                            this.UpdateItemObject(this.itemName);
                            this.TimerStop();
                            this.TimerStart();
                        }
                        isOk = true;
                    }
                    else
                    {
                        dbq.RollbackTransaction("itemsave");
                    }
                }
                if (sdr != null) { sdr.Close(); }
            }

            //--Passwörter im Objekt wieder unverschlüsselt
            spaceCheckPWD = pwd[0]; fTPPassword = pwd[1]; itemSQLPwd = pwd[2]; itemMultiSQLPwd1 = pwd[3]; itemMultiSQLPwd2 = pwd[4];
            // The reload above ran the stored passwords through SaltPWDGet. These assignments
            // replace them with the values that were entered before the save, in every case.
            vMWarePWD = pwd[5]; servicePWD = pwd[6]; processPWD = pwd[7]; eventPWD = pwd[8];
            return isOk;
        }

        //
        //----
        //.....** UpdateItemObject **
        //----
        private void UpdateItemObject(string itemName)
        {
            // Reads the row for itemName back into the fields through ReadSDR. When the reader is
            // null or empty, the object is left as it is.
            SQLiteDataReader sdr = dbq.GetItem(itemName);
            if (sdr != null)
            {
                if (sdr.Read())
                {
                    ReadSDR(sdr);
                }
            }
        }

        //
        //----
        //.....** ReplacePattern **
        //----
        private void ReplacePattern()
        {
            // Each of the four texts receives the same four tokens. Example: the subject "$Name
            // down: $Error", with name Web1 and error message "Time Out", becomes "Web1 down: Time
            // Out". The $Error value is itemErrMsg at the moment of the call.
            if (patternTxt == null) { patternTxt = new string[] { emailSubject, emailBody, alertLogTxt, itemURL }; }
            this.emailSubject = this.emailSubject.Replace("$Name", this.itemName);
            this.emailSubject = this.emailSubject.Replace("$Host", this.itemHost);
            this.emailSubject = this.emailSubject.Replace("$Desc", this.itemDesc);
            this.emailSubject = this.emailSubject.Replace("$Error", this.itemErrMsg);
            //
            this.emailBody = this.emailBody.Replace("$Name", this.itemName);
            this.emailBody = this.emailBody.Replace("$Host", this.itemHost);
            this.emailBody = this.emailBody.Replace("$Desc", this.itemDesc);
            this.emailBody = this.emailBody.Replace("$Error", this.itemErrMsg);
            //
            this.alertLogTxt = this.alertLogTxt.Replace("$Name", this.itemName);
            this.alertLogTxt = this.alertLogTxt.Replace("$Host", this.itemHost);
            this.alertLogTxt = this.alertLogTxt.Replace("$Desc", this.itemDesc);
            this.alertLogTxt = this.alertLogTxt.Replace("$Error", this.itemErrMsg);
            //
            this.itemURL = this.itemURL.Replace("$Name", this.itemName);
            this.itemURL = this.itemURL.Replace("$Host", this.itemHost);
            this.itemURL = this.itemURL.Replace("$Desc", this.itemDesc);
            this.itemURL = this.itemURL.Replace("$Error", this.itemErrMsg);
        }

        //
        //----
        //.....** RestorePattern **
        //----
        private void RestorePattern()
        {
            // Puts the templates back and clears patternTxt; without a preceding ReplacePattern it
            // does nothing. Every method that substitutes tokens ends with this call; otherwise
            // the filled-in text would become the template for the next alert.
            if (patternTxt != null)
            {
                emailSubject = patternTxt[0];
                emailBody = patternTxt[1];
                alertLogTxt = patternTxt[2];
                itemURL = patternTxt[3];
                patternTxt = null;
            }
        }

        //
        //----
        //.....** GetAttribStr **
        //----
        public string GetAttribStr(int attribute)
        {
            // Turns the searchFileAttribute numbering into a label for mail text. 0 and any
            // unknown value give an empty string.
            string txt = "";
            switch (attribute)
            {
                case 1:
                    txt = "A - Archive";
                    break;
                case 2:
                    txt = "H - Hidden";
                    break;
                case 3:
                    txt = "R - Read-only";
                    break;
                case 4:
                    txt = "S - System";
                    break;
            }
            return txt;
        }

        //
        //----
        //.....** CallURL **
        //----
        private void CallURL()
        {
            // Tokens are filled into itemURL first, so the URL can carry the item's name, host,
            // description and current error message.
            this.ReplacePattern();
            try
            {

                // In browser mode the URL is the only argument passed to the default browser.
                // Otherwise a web request is sent and its response is closed unread, which is
                // enough to reach a remote endpoint.
                if (itemURLOpenInBrowser == 1)
                {
                    Process process = new Process();
                    process.StartInfo.FileName = this.GetDefaultBrowserPath();
                    process.StartInfo.Arguments = this.itemURL;
                    process.Start();
                }
                else
                {
                    // WebRequest.Create chooses the request type from the URL scheme. GetResponse
                    // waits for the server, so CallURL blocks the thread that assigned ItemErrCode
                    // until the request completes or fails.
                    WebRequest request = WebRequest.Create(this.itemURL);
                    request.GetResponse().Close();
                }
            }
            catch (Exception err)
            {
                noti.ShowText("Error", "Error in CallURL-Method\n\n\n" + err.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog("Error in CallURL-Method: " + err.Message, this, MethodBase.GetCurrentMethod().Name.ToString());
            }
            // Runs after the catch as well, so a failed call still puts the URL template back.
            this.RestorePattern();

        }

        //
        //----
        //.....** GetDefaultBrowserPath **
        //----
        private string GetDefaultBrowserPath()
        {
            // Reads the default value of HKEY_CLASSES_ROOT\HTTP\shell\open\command and returns the
            // text between its first two double quotes. The value must begin with a quoted program
            // path; for such a value, element 1 of the split on the quote character is that path
            // without quotes.
            string key = @"HTTP\shell\open\command";
            using (RegistryKey registryKey =Registry.ClassesRoot.OpenSubKey(key, false))
            {
                // GetValue(null, null) reads the key's default value. Element 0 of the split is
                // the empty text before the first quote.
                return ((string)registryKey.GetValue(null, null)).Split('"')[1];
            }
        }

        //
        //----
        //.....** CallFileURL **
        //----
        private void CallFileURL()
        {
            try
            {
                // Starts ItemFileURL through the shell, so it may name a program, a batch file or
                // a document that opens in its associated program.
                System.Diagnostics.Process.Start(ItemFileURL);
            }
            catch (Exception err)
            {
                noti.ShowText("Error", "Error in CallFileURL-Method\n\n\n" + err.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);

                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog("Error in CallFileURL-Method: " + err.Message, this, MethodBase.GetCurrentMethod().Name.ToString() + ", FileURL=" + itemFileURL);
            }

        }

        //
        //----
        //.....** PingCheck **
        //----
        public void PingCheck(bool test)
        {
            // Sends PingSend pings to ItemHost one after another and grades the outcome. In test
            // mode it only shows a message box. Otherwise it assigns ItemErrCode, which runs
            // alerts and logging: 6 no reply, 5 fewer than PingRespond replies, 4 average above
            // PingTime, 40 success, 2 an exception.
            Ping ping = new System.Net.NetworkInformation.Ping();
            int limit = this.PingSend;
            // The counters are reset for every run. pingsSucc is also read later by LogEvent case
            // 5.
            this.pingsSucc = 0;
            this.pingAvg = 0;
            Int64 sum = 0;

            // An inactive item is pinged only when the test flag is set.
            if (this.ItemActive == 1 || test == true)
            {
                try
                {
                    // The code is reset through the field, so the reset itself raises no alert.
                    itemErrCode = 0;
                    //----
                    //.....** Mehrfach Ping **
                    //----
                    for (int i = 1; i <= limit; i++)
                    {
                        // Ping.Send blocks until each reply or timeout. With three pings the run
                        // lasts at most about three timeouts, which is why ItemChecks starts it on
                        // its own thread.
                        PingReply pingReply = ping.Send(this.ItemHost);
                        if (pingReply.Status == IPStatus.Success) { this.pingsSucc++; }

                        // sum adds the round trip of every reply, successful or not, and is later
                        // divided only by the success count.
                        sum = sum + pingReply.RoundtripTime;
                    }
                    //
                    //----
                    //.....** Prüfen der Rückgabewerte **
                    //----
                    if (this.pingsSucc < this.PingRespond)
                    {
                        if (this.pingsSucc == 0)
                        {
                            if (test == true)
                            {
                                noti.ShowText("Ping Result", "No respons from host", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                this.ItemErrCode = 6; //--Fehler 6: Keine Antwort vom Ping
                            }

                        }
                        else
                        {
                            if (test == true)
                            {
                                noti.ShowText("Ping Result", "Too little response" + "\n\n" + "Only " + this.pingsSucc + " out of " + this.PingRespond + " pings succeeded", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                this.ItemErrCode = 5; //--Fehler 5
                            }
                        }
                    }
                    else //--Pings successful
                    {
                        // Reached only when pingsSucc >= PingRespond. Example: round trips of 10,
                        // 12 and 14 ms over 3 successes give 36 / 3 = 12 ms. With PingTime 10 that
                        // is code 4; with PingTime 0 there is no time limit and the result is code
                        // 40.
                        pingAvg = sum / pingsSucc;
                        if (this.pingAvg > this.PingTime && this.PingTime > 0)
                        {
                            if (test == true)
                            {
                                noti.ShowText("Ping Result", "Ping average responstime too high" + "\n\n" + "Average per Ping: " + pingAvg + "\nMax. response time: " + this.PingTime, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                this.ItemErrCode = 4; //--Fehler 4
                            }
                        }
                        else
                        {
                            if (test == true)
                            {
                                noti.ShowText("Ping Result", "Ping successful", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                // Code 40 is the success code that trigger 0 acts on in the
                                // setter's ping block.
                                this.ItemErrCode = 40; //--Ping Successful
                            }
                        }
                    }
                }
                //
                //----
                //.....** Catch Header **
                //----
                catch (PingException pinex)
                {
                    // PingException carries the underlying host or socket error in InnerException,
                    // and that message is what the user and the log see.
                    if (test == true)
                    {
                        noti.ShowText("Ping Result", "Ping Exception" + "\n\n" + pinex.InnerException.Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        // The message is set before the code, so the setter's mail for code 2,
                        // which sends itemErrMsg as its body, carries this text.
                        this.ItemErrMsg = (pinex.InnerException.Message + "  -  Name: " + this.ItemName + ", Host: " + this.ItemHost);
                        this.ItemErrCode = 2;
                    }
                }
                catch (Exception err)
                {
                    if(test == true)
                    {
                        noti.ShowText("Ping Result", "Ping Exception" + "\n\n" + err.Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        // Unlike the PingException path, other exceptions are also written to the
                        // system log together with the host.
                        this.ItemErrMsg = (err.Message + "  -  Name: " + this.ItemName + ", Host: " + this.ItemHost);
                        this.ItemErrCode = 2;

                        SystemLog_ sysLog = SystemLog_.GetInstance();
                        sysLog.WriteSysLog(err.Message, this, MethodBase.GetCurrentMethod().Name.ToString() + ", ItemHost=" + itemHost);

                    }
                }
            }
        }


        //
        //----
        //.....** ServiceCheck **
        //----
        private void ServiceCheck()
        {
            // Checks each service named in ServicesSelected on itemHost. For each entry it finds
            // the internal service name behind the display name, reads the status, and sets
            // ItemErrCode to 19 when the status is Running and to 15 otherwise, so alerts and
            // logging run once per service. Nothing happens when the selection is empty.
            if (this.ServicesSelected != "")
            {
                // The remote calls run inside the impersonation. UnImpersonate runs after the try
                // and catch, and only when Impersonate reported success.
                Impersonation impersonate = Impersonation.GetInstance();
                ServiceController sc = new ServiceController();

                // Example: "Svc A;Svc B" gives two display names, checked in that order; the last
                // one checked decides the code that is stored.
                string[] services = this.ServicesSelected.Split(";".ToCharArray());
                string status = "";
                this.serviceName = "";
                bool impersonated = false;
                try
                {
                    impersonated = impersonate.Impersonate(this.serviceUser, this.servicePWD, this.serviceDomain);
                    foreach (string service in services)
                    {
                        // The host's service list is fetched again for every selected entry.
                        ServiceController[] scServices = ServiceController.GetServices(this.itemHost);//--übergebener Host
                        string sName = "";
                        foreach (ServiceController scService in scServices)
                        {
                            // Display names are compared exactly and case-sensitively. The first
                            // match supplies the internal service name that ServiceController
                            // needs.
                            if (service == scService.DisplayName.ToString())
                            {
                                sName = scService.ServiceName.ToString();
                                break;
                            }
                        }

                        // When no display name matches, sName stays empty.
                        sc.ServiceName = sName; //--z. Bsp. Display-Name: Nachrichtendienst, Service-Name: Messenger
                        sc.MachineName = itemHost;

                        // Reading Status queries the service on MachineName; the status text is
                        // compared with the enum name "Running".
                        status = sc.Status.ToString();
                        // Set before ItemErrCode, so the setter's log and mail text name this
                        // service.
                        this.serviceName = service;
                        if (status != "Running") { this.ItemErrCode = 15; } else { this.ItemErrCode = 19; }
                    }
                }
                catch (Exception err)
                {
                    noti.ShowText("Error", "Error in ServiceCheck-Method\n\n\n" + err.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    SystemLog_ sysLog = SystemLog_.GetInstance();
                    sysLog.WriteSysLog("Error in ServiceCheck-Method: " + err.Message, this, MethodBase.GetCurrentMethod().Name.ToString() + ", Host=" + itemHost);
                }
                if (impersonated) { impersonate.UnImpersonate(); }
                // Cleared after the loop, so later log or mail text cannot name a service from
                // this run.
                this.serviceName = "";
            }
        }
        //
        //----
        //.....** GetServiceStringList **
        //----
        private DataTable GetServiceStringList()
        {
            // Builds a two-column table of status and display name for every service on itemHost;
            // ServiceList returns it for display.
            Impersonation impersonate = Impersonation.GetInstance();
            DataTable dt = new DataTable();
            ServiceController[] scServices = null;
            dt.Columns.Add("State", System.Type.GetType("System.String"));
            dt.Columns.Add("Name", System.Type.GetType("System.String"));

            // Impersonation is used only when both a service user and a password are set;
            // otherwise the current account queries the host.
            if (this.serviceUser != "" && this.servicePWD != "")
            {
                impersonate.Impersonate(this.serviceUser, this.servicePWD, this.serviceDomain);
                scServices = ServiceController.GetServices(this.itemHost);//--übergebener Host
                impersonate.UnImpersonate();
            }
            else
            {
                scServices = ServiceController.GetServices(this.itemHost);//--übergebener Host
            }

            // The rows follow the order in which GetServices returns the services.
            foreach (ServiceController scService in scServices)
            {
                DataRow row = dt.NewRow();
                row["State"] = scService.Status.ToString();
                row["Name"] = scService.DisplayName.ToString();
                dt.Rows.Add(row);
            }

            return dt;
        }

        //
        //----
        //.....** SchedulerCheckTime **
        //----
        private bool SchedulerCheckTime()
        {
            // Returns true when checks may run now, and always true when the scheduler is off.
            // When it is on, the flag at index day * 24 + hour is tested, with Monday counted as
            // day 0. Example: Wednesday 14:00 reads index 48 + 14 = 62. SchedulerSettings must
            // hold all 168 entries for every index to exist.
            bool isOk = false;
            DateTime date = DateTime.Now;
            int hour = date.Hour;
            //--globale Variable
            string[] aSettings = this.SchedulerSettings.Split(";".ToCharArray());

            if (this.schedulerActive == 1)
            {
                // The switch uses the English names of the DayOfWeek enum, which do not depend on
                // culture, to start the week on Monday instead of Sunday.
                switch (date.DayOfWeek.ToString())
                {
                    case "Monday":
                        if (aSettings[hour] == "1") { isOk = true; }
                        break;
                    case "Tuesday":
                        if (aSettings[hour + 24] == "1") { isOk = true; }
                        break;
                    case "Wednesday":
                        if (aSettings[hour + 48] == "1") { isOk = true; }
                        break;
                    case "Thursday":
                        if (aSettings[hour + 72] == "1") { isOk = true; }
                        break;
                    case "Friday":
                        if (aSettings[hour + 96] == "1") { isOk = true; }
                        break;
                    case "Saturday":
                        if (aSettings[hour + 120] == "1") { isOk = true; }
                        break;
                    case "Sunday":
                        if (aSettings[hour + 144] == "1") { isOk = true; }
                        break;
                }
            }
            else
            {
                isOk = true;
            }
            return isOk;
        }

        //
        //----
        //.....** SQLCheck **
        //----
        public void SQLCheck()
        {
            // Runs the single-query SQL check by handing this item to the singleton checker for
            // itemDataBase. Nothing runs when the query is empty or itemDataBase is outside 0 to
            // 3. The code is reset through the field first, so the reset raises no alert.
            if (itemSQLQuery.Length > 0)
            {
                this.itemErrCode = 0;
                if (itemDataBase == 0)  //--MSSQL Query
                {
                    SQLMSSQLCheck sqlMSSQL = SQLMSSQLCheck.GetInstance();
                    sqlMSSQL.Check(this);
                }

                if (itemDataBase == 1)  //--Oracle Query
                {
                    SQLOraCheck sqlOra = SQLOraCheck.GetInstance();
                    sqlOra.Check(this);
                }

                if (this.ItemDataBase == 2)  //--SQLite Query
                {
                    SQLSQLiteCheck sqlSQLite = SQLSQLiteCheck.GetInstance();
                    sqlSQLite.Check(this);
                }
                if (this.ItemDataBase == 3)  //--MySQL Query
                {
                    SQLMySQLCheck sqlMySQL = SQLMySQLCheck.GetInstance();
                    sqlMySQL.Check(this);
                }
            }
        }

        //
        //----
        //.....** CreateMSSQLResultFile **
        //----
        public void CreateMSSQLResultFile(SqlDataReader sdr, string filePath, string filePathAttachment)
        {
            // Writes the reader's result to filePath as ';'-separated text and then moves the file
            // to filePathAttachment. The first line lists the column names and every row follows;
            // each value, including the last, ends with ';'. Example: columns Id and Name with one
            // row 7, abc give "Id;Name;" and "7;abc;".
            string str = "";
            StreamWriter sw = null;
            try
            {
                //--Create StreamWriter
                if (File.Exists(filePath))
                {
                    // An existing file is appended to, so a file left over from an earlier run
                    // would gain a second header before it is moved.
                    sw = File.AppendText(filePath);
                }
                else
                {
                    sw = File.CreateText(filePath);
                }

                //--Write Header
                for (int i = 0; i < sdr.FieldCount; i++)
                {
                    str = str + sdr.GetName(i) + ";";
                }
                // The header is written before any Read call, using the reader's schema; an empty
                // result therefore still produces a file with just the header line.
                sw.WriteLine(str);
                str = "";

                //--Write Data
                while (sdr.Read())
                {
                    for (int i = 0; i < sdr.FieldCount; i++)
                    {
                        str = str + sdr.GetValue(i) + ";";
                    }
                    sw.WriteLine(str);
                    str = "";
                }
                // The writer is closed before RenameDBFile, because the move needs the file to be
                // released.
                sw.Close();

                //--Rename Dateiname and messages
                this.RenameDBFile(filePath, filePathAttachment);
            }
            catch (Exception err)
            {
                // The writer is closed here too, so a failed write does not keep the file locked
                // for the next run.
                if (sw != null) { sw.Close(); }
                noti.ShowText("StreamWriter Error MSSQL", err.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);

                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog("StreamWriter Error MSSQL: " + err.Message, this, MethodBase.GetCurrentMethod().Name.ToString() + ", AttachmentPath=" + filePathAttachment);
            }

        }

        //
        //----
        //.....** CreateOracleResultFile **
        //----
        public void CreateOracleResultFile(OracleDataReader sdr, string filePath, string filePathAttachment)
        {
            // Same layout and flow as CreateMSSQLResultFile, for an Oracle reader. The loop bound
            // FieldCount - 1, inclusive, covers the same columns.
            string str = "";
            StreamWriter sw = null;
            try
            {
                //--Create StreamWriter
                if (File.Exists(filePath))
                {
                    sw = File.AppendText(filePath);
                }
                else
                {
                    sw = File.CreateText(filePath);
                }

                //--Write Header
                for (int i = 0; i <= sdr.FieldCount - 1; i++)
                {
                    str = str + sdr.GetName(i) + ";";
                }
                sw.WriteLine(str);
                str = "";

                //--Write Data
                while (sdr.Read())
                {
                    for (int i = 0; i <= sdr.FieldCount - 1; i++)
                    {
                        str = str + sdr.GetValue(i) + ";";
                    }
                    sw.WriteLine(str);
                    str = "";
                }
                sw.Close();

                //--Rename Dateiname and messages
                this.RenameDBFile(filePath, filePathAttachment);
            }
            catch (Exception err)
            {
                if (sw != null) { sw.Close(); }
                noti.ShowText("StreamWriter Error Oracle", err.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);

                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog("StreamWriter Error Oracle: " + err.Message, this, MethodBase.GetCurrentMethod().Name.ToString() + ", AttachmentPath=" + filePathAttachment);
            }

        }

        //
        //----
        //.....** CreateSQLiteResultFile **
        //----
        public void CreateSQLiteResultFile(SQLiteDataReader sdr, string filePath, string filePathAttachment)
        {
            // Same layout and flow as CreateMSSQLResultFile, for a SQLite reader; the system log
            // line names the attachment path.
            string str = "";
            StreamWriter sw = null;
            try
            {
                //--Create StreamWriter
                if (File.Exists(filePath))
                {
                    sw = File.AppendText(filePath);
                }
                else
                {
                    sw = File.CreateText(filePath);
                }

                //--Write Header
                for (int i = 0; i <= sdr.FieldCount - 1; i++)
                {
                    str = str + sdr.GetName(i) + ";";
                }
                sw.WriteLine(str);
                str = "";

                //--Write Data
                while (sdr.Read())
                {
                    for (int i = 0; i <= sdr.FieldCount - 1; i++)
                    {
                        str = str + sdr.GetValue(i) + ";";
                    }
                    sw.WriteLine(str);
                    str = "";
                }
                sw.Close();

                //--Rename Dateiname and messages
                this.RenameDBFile(filePath, filePathAttachment);

            }
            catch (Exception err)
            {
                if (sw != null) { sw.Close(); }
                noti.ShowText("StreamWriter Error SQLite", err.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);

                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog("StreamWriter Error SQLite: " + err.Message, this, MethodBase.GetCurrentMethod().Name.ToString() + ", FilePath=" + filePathAttachment);
            }

        }

        //
        //----
        //.....** CreateMySQLResultFile **
        //----
        public void CreateMySQLResultFile(MySqlDataReader sdr, string filePath, string filePathAttachment)
        {
            // Same layout and flow as CreateMSSQLResultFile, for a MySQL reader.
            string str = "";
            StreamWriter sw = null;
            try
            {
                //--Create StreamWriter
                if (File.Exists(filePath))
                {
                    sw = File.AppendText(filePath);
                }
                else
                {
                    sw = File.CreateText(filePath);
                }

                //--Write Header
                for (int i = 0; i < sdr.FieldCount; i++)
                {
                    str = str + sdr.GetName(i) + ";";
                }
                sw.WriteLine(str);
                str = "";

                //--Write Data
                while (sdr.Read())
                {
                    for (int i = 0; i < sdr.FieldCount; i++)
                    {
                        str = str + sdr.GetValue(i) + ";";
                    }
                    sw.WriteLine(str);
                    str = "";
                }
                sw.Close();

                //--Rename Dateiname and messages
                this.RenameDBFile(filePath, filePathAttachment);

            }
            catch (Exception err)
            {
                if (sw != null) { sw.Close(); }
                noti.ShowText("StreamWriter Error MySQL", err.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);

                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog("StreamWriter Error MySQL: " + err.Message, this, MethodBase.GetCurrentMethod().Name.ToString() + ", FilePath=" + filePathAttachment);
            }

        }

        //
        //----
        //.....** RenameDBFile **
        //----
        private void RenameDBFile(string filePath, string filePathAttachment)
        {
            // Replaces any existing attachment file with the file at filePath. When filePath does
            // not exist, nothing happens and the old attachment stays.
            if (File.Exists(filePath))
            {
                if (File.Exists(filePathAttachment))
                {
                    File.Delete(filePathAttachment);
                }

                // An existing target is deleted first, because File.Move will not overwrite a
                // file. After the move the source path is gone, and File.Delete does nothing for a
                // missing file.
                File.Move(filePath, filePathAttachment);
                //--File wird gelöscht damit bei erneuten Überprüfungen das File unter gleichem Namen erstellt wird
                File.Delete(filePath);
            }
        }

        //
        //----
        //.....** SetupDBMail **
        //----
        public void SetupDBMail(string filePathAttachment, string subject, string body)
        {
            //--------------
            //..... Files 
            //--------------

            if (filePathAttachment != "") { this.AttachmentStr = filePathAttachment; }

            //--------------
            //..... E-Mail Body + Subject 
            //--------------
            this.EmailBody = body;
            // Body and subject replace the item's templates through their setters. An empty
            // attachment path leaves the previous AttachmentStr in place.
            this.EmailSubject = subject;
        }

        //
        //----
        //.....** TxtCheck **
        //----
        public void TxtCheck(bool test)
        {
                       
            // Searches the file txtFileSearch for the expression in txtTextSearch, ignoring case.
            // Outside test mode it sets ItemErrCode 11 when the expression is found and 12 when it
            // is not. A missing or unreadable file logs and sets code 13, also in test mode. An
            // exception while reading logs case 14 and sets no code.
            try
            {
                bool bOr = false;
                bool bAnd = false;
                string searchTxt = "";
                //
                
                bool resTxt = false;
                // The search text is upper-cased once here; CheckStringInFile upper-cases each
                // line to match.
                searchTxt = txtTextSearch.ToUpper();

                if (File.Exists(txtFileSearch))
                {
                    if (searchTxt.IndexOf("&&") >= 0) { bAnd = true; }
                    if (searchTxt.IndexOf("||") >= 0) { bOr = true; }

                    // With both operators present only a warning is shown. resTxt stays false, so
                    // a run outside test mode then reports code 12.
                    if (bAnd == true && bOr == true)
                    {
                        noti.ShowText("Check Text", "Enter either \"&&\" or \"||\" expression. Both of them is not supported!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (bAnd == true || bOr == true)
                    {
                        //--Remove Whitespace from searchTxt (Because we don't want to search for Whitespace)
                        searchTxt = searchTxt.Replace(" ", "");
                        // In compound expressions every space has been removed, so no term can
                        // contain one. Example: "disk full && error" becomes "DISKFULL&&ERROR". A
                        // single-term search keeps its spaces.
                        char[] charsToTrim = { ' ' };
                        searchTxt = searchTxt.Trim(charsToTrim);
                    
                        if (bAnd)
                        {
                            // AND stops at the first term that is not found, leaving resTxt false.
                            // Example: "ERROR&&DISK" is true only when both terms occur somewhere
                            // in the file, not necessarily on the same line.
                            foreach (string item in searchTxt.Split(new[] { "&&" }, StringSplitOptions.RemoveEmptyEntries))
                            {
                                if (item.Length > 0)
                                {
                                    resTxt = this.CheckStringInFile(txtFileSearch, item);
                                    if (resTxt == false) { break; }
                                }
                            }
                        }
                        else
                        {
                            // OR stops at the first term that is found, leaving resTxt true. Each
                            // term reads the whole file again.
                            foreach (string item in searchTxt.Split(new[] { "||" }, StringSplitOptions.RemoveEmptyEntries))
                            {
                                if (item.Length > 0)
                                {
                                    resTxt = this.CheckStringInFile(txtFileSearch, item);
                                    if (resTxt == true) { break; }
                                }
                            }
                        }

                    }
                    else
                    {
                        //--String suchen
                        resTxt = this.CheckStringInFile(txtFileSearch, searchTxt);
                    }
                }
                else
                {
                    // Logged here whatever the flags are. The setter then mails code 13
                    // unconditionally and logs it a second time when logErr or logSuc is set.
                    this.LogEvent(13);
                    ItemErrCode = 13;
                    if (test == true)
                    {
                        noti.ShowText("Check Text", "File does not exists or your do not have read permissions", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    return;
                }


                if (test == false)
                {
                    if (resTxt == true) { ItemErrCode = 11; } else { ItemErrCode = 12; }
                }
                else
                {
                    if (resTxt == true) { noti.ShowText("Check Text", "Text in file found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); } else { noti.ShowText("Check Text", "Text in file NOT found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); }
                }
            }
            catch (Exception err)
            {
                // An exception sets no code, so no alert mail goes out; only this log line records
                // it.
                this.LogEvent(14);
                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog(err.Message, this, MethodBase.GetCurrentMethod().Name.ToString() + ", SearchText=" + txtTextSearch);
            }

        }

        //
        //----
        //.....** CheckStringInFile **
        //----
        private bool CheckStringInFile(string file, string txt)
        {
            // Returns true when any line of the file contains txt after the line has been
            // upper-cased, so txt must already be upper case. The whole file is read even after a
            // match, and a term that spans a line break is not found.
            bool res = false;
            string strLine = "";

            // The file is read with the system's default encoding; characters outside it may not
            // compare as the user typed them.
            StreamReader fileReader = new StreamReader(file, Encoding.Default);
            while (fileReader.EndOfStream == false)
            {
                strLine = fileReader.ReadLine();
                strLine = strLine.ToUpper();
                if (strLine.IndexOf(txt) >= 0) { res = true; }
            }

            fileReader.Close();

            return res;
        }
        //
        //----
        //.....** FTPCheck **
        //----
        public string FTPCheck(bool isTest)
        {
            // Lists the root of FTPServer and fills FTPdt with the directories and files whose
            // names contain FTPSearchStr. The raw LIST response is read line by line, and each
            // line is matched against the plain names from GetDirectoryList to find the entry
            // name. Outside test mode it sets ItemErrCode 17 when anything matched, 18 otherwise,
            // and 16 when the listing fails; in test mode it returns a result text, and "notok" on
            // failure.
            string val1 = "";
            string val2 = "";
            string ret = "";

            this.FTPStrList = "";
            string fTPUri = "ftp://" + this.FTPServer;
            string sLine = "";
            string sResult = "";
            bool bFile = false;
            bool bFound = false;

            string fileOrFolder = "";

            StringBuilder ftpResults = new StringBuilder();
            StreamReader ftpReader = null;
            
            try
            {
                FTPProvider_ ftp = FTPProvider_.GetInstance();
                
                // The LIST response is read as text lines; the same FTPProvider_ instance then
                // supplies the plain name list used to pick names out of those lines.
                ftpReader = ftp.GetFtpRequest(fTPUri, this.fTPPassiveMode, ref sResult, "LIST", this);
                List<string> dirList = ftp.GetDirectoryList(fTPUri, this);
                //--create DataTable and -Columns
                fTPdt = new DataTable();
                fTPdt.Columns.Add("Name", System.Type.GetType("System.String"));
                fTPdt.Columns.Add("Type", System.Type.GetType("System.String"));
                fTPdt.Columns.Add("Modifydate", System.Type.GetType("System.String"));
                fTPdt.Columns.Add("Size", System.Type.GetType("System.Int64"));

                while (ftpReader.EndOfStream == false)
                {
                    
                    sLine = ftpReader.ReadLine();
                    DataRow row = fTPdt.NewRow();
                    
                    //--get Last two character of sLine
                    if (sLine.Length >= 1) { val1 = sLine.Substring(sLine.Length - 1, 1); }
                    if (sLine.Length >= 2) { val2 = sLine.Substring(sLine.Length - 2, 2); }
                    if (val1 != "." && val2 != "/." && val2 != "..") { bFile = true; } else { bFile = false; }

                    //--list directories
                    if (sLine.StartsWith("d") == true)
                    {
                        fileOrFolder = "DIR";
                        foreach (string strSearch in dirList)
                        {
                            // The first name from GetDirectoryList that the line ends with becomes
                            // the entry name; the remaining names are not tried.
                            if (sLine.EndsWith(strSearch) == true) //--roter Text
                            {
                                //--Speichern DirName in DataTable
                                row["Name"] = strSearch;

                                if (bFile == true)
                                {
                                    // Containment ignores case, and "*" accepts every entry.
                                    // Example: the search text "log" matches "Logs" and "app.LOG".
                                    if (strSearch.IndexOf(this.FTPSearchStr, StringComparison.OrdinalIgnoreCase) >= 0 || this.FTPSearchStr == "*") 
                                    {
                                        bFound = true;
                                        row["Type"] = fileOrFolder;
                                        fTPdt.Rows.Add(row);
                                    }    
                                }
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Every line that does not start with d is treated as a file, unless it
                        // ends with a dot.
                        if (sLine.EndsWith(".") == false)
                        {
                            fileOrFolder = "FILE";
                            foreach (string strSearch in dirList)
                            {
                                if (sLine.EndsWith(strSearch) == true)//--blauer Text
                                {
                                    //--Speichern FileName und wichtige Größen in DataTable
                                    row["Name"] = strSearch;

                                    if (bFile == true)
                                    {
                                        // Date and size each cost one more server request per
                                        // listed file, and they are fetched before the name filter
                                        // is applied.
                                        row["Modifydate"] = ftp.GetFTPFileDate(fTPUri + "/" + strSearch, this);
                                        row["Size"] = ftp.GetFTPFileSize(fTPUri + "/" + strSearch, this);

                                        if (strSearch.IndexOf(this.FTPSearchStr, StringComparison.OrdinalIgnoreCase) >= 0 || this.FTPSearchStr == "*")
                                        {
                                            bFound = true;
                                            row["Type"] = fileOrFolder;
                                            fTPdt.Rows.Add(row);
                                        }
                                    }

                                    break;
                                }
                            }
                        }
                    }
                }
                // The reader is closed before the result is graded, so the setter's alert work
                // does not run while the listing is still open.
                ftpReader.Close();

                try
                {
                    if (bFound == true)
                    {
                        // Outside test mode the result goes only into ItemErrCode, and the return
                        // value stays empty.
                        if(isTest==false) {ItemErrCode = 17; } else { ret = "Search string found";}
                    }
                    else
                    {
                        if (isTest == false) { ItemErrCode = 18; } else { ret = "Search string not found"; }
                    }
                }
                catch (Exception err)
                {
                    if (isTest == true) { noti.ShowText("FTP Error", "Following Error raised during FTPCheck():\n\n" + err.Message, MessageBoxButtons.OK, MessageBoxIcon.Error); }
                    // If grading itself throws, the run counts as not found, code 18, in both
                    // modes.
                    ItemErrCode = 18;
                    SystemLog_ sysLog = SystemLog_.GetInstance();
                    sysLog.WriteSysLog("FTP Error: " + err.Message, this, MethodBase.GetCurrentMethod().Name.ToString() + ", Uri=" + fTPUri);
                }

            }
            catch (Exception err)
            {
                // The reader is closed on failure as well, so the stream is not left open.
                if (ftpReader != null) { ftpReader.Close(); }
                if (isTest == true) { noti.ShowText("FTP Error", "Following Error raised during FTPCheck():\n\n" + err.Message, MessageBoxButtons.OK, MessageBoxIcon.Error); } else { ItemErrCode = 16; }
                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog("FTP Error: " + err.Message, this, MethodBase.GetCurrentMethod().Name.ToString());
                ret = "notok";
            }
            return ret;
        }

        //----
        //.....** LoadFilesFromSearchDir **
        //----
        public void LoadFilesFromSearchDir(bool isTest)
        {
            // Finds files under searchFileDir, including subdirectories, whose names contain
            // searchFileString, and filters them by attribute and least size. Test runs publish
            // the table in DtSearchFile and the list in SearchFileResult. Other runs write the
            // attachment and set ItemErrCode 30 when anything matched and 31 when nothing did. An
            // exception outside test mode logs and mails code 32 directly, without setting a code.
            string[] files;

            //
            //----
            //.....** Datatable for GridView with columns **
            //----
            //

            DataTable dt = new DataTable();
            dt.Columns.Add("FileName", typeof(string));
            // The size column holds KB as computed below, not bytes.
            dt.Columns.Add("FileSize(KB)", typeof(long));
            dt.Columns.Add("FileDate", typeof(DateTime));
            searchFileNbrFound = 0;

            //
            //----
            //.....** File Checking Loop **
            //----
            //

            if (searchFileSizeKB == "") { searchFileSizeKB = "0"; }

            //search relevant local variables
            long lSize = Convert.ToInt64(searchFileSizeKB);
            // lSize comes from searchFileSizeKB and is converted before the try block, so that
            // value must hold digits. 0 turns the size filter off.
            bool lSearchSize = lSize > 0;
            long fileSize = 0;
            bool lSizeReached = false;
            DateTime lDate;
            bool lFile = false;
            StringBuilder sb = new StringBuilder();

            //file iteration
            try
            {
                // The name pattern wraps the search string in wildcards, so "report" becomes
                // "*report*". The complete file list is built before any filtering, so one
                // unreadable folder fails the whole search.
                files = Directory.GetFiles(searchFileDir, "*" + searchFileString + "*", SearchOption.AllDirectories);
                foreach (string file in files)
                {
                    lFile = false;
                    ZetaLongPaths.ZlpFileInfo f = new ZetaLongPaths.ZlpFileInfo(file);
                    // Integer division by 1000 cuts off the remainder. Example: 2500 bytes gives
                    // 2, so with lSize 3 the file is skipped.
                    fileSize = f.Length / 1000;
                    lDate = f.LastWriteTime;
                    // Recorded before the checks, so an exception names the file that was being
                    // handled.
                    fileErrName = file;

                    // lSizeReached matters only when a size filter is set; without one, every file
                    // passes the size test.
                    if (lSearchSize && fileSize >= lSize) { lSizeReached = true; } else { lSizeReached = false; }
                    //--Check Attributes
                    if (searchFileAttribute > 0)
                    {
                        // Each attribute code requires its one flag, and other flags on the file
                        // do not matter. Example: code 2 accepts a file that is both hidden and
                        // read-only.
                        FileAttributes attributes = File.GetAttributes(file);
                        if ((searchFileAttribute == 1 && attributes.HasFlag(FileAttributes.Archive)) ||
                            (searchFileAttribute == 2 && attributes.HasFlag(FileAttributes.Hidden)) ||
                            (searchFileAttribute == 3 && attributes.HasFlag(FileAttributes.ReadOnly)) ||
                            (searchFileAttribute == 4 && attributes.HasFlag(FileAttributes.System)))
                        {
                            if (lSearchSize)
                            {
                                if (lSizeReached) { lFile = true; }
                            }
                            else
                            {
                                lFile = true;
                            }
                        }
                    }
                    else
                    {
                        if (lSearchSize)
                        {
                            if (lSizeReached) { lFile = true; }
                        }
                        else
                        {
                            lFile = true;
                        }
                    }


                    // Accepted files are added to both the text list and the table, and counted;
                    // LogEvent and the mail text use the count.
                    if (lFile == true)
                    {
                        sb.Append(file);
                        sb.Append("\r\n");
                        dt.Rows.Add(file, fileSize, lDate);
                        searchFileNbrFound = searchFileNbrFound + 1;
                    }
                }

                if (isTest)
                {
                    // Only test runs replace DtSearchFile; scheduled runs leave the last test
                    // table in place.
                    DtSearchFile = dt;
                    SearchFileResult = sb.ToString();
                }
                else
                {
                    SearchFileResult = sb.ToString();
                    if (SearchFileResult.Length > 0)
                    {
                        // The attachment is written before the code is set, so the setter's mail
                        // for code 30 can attach it.
                        this.CreateSearchFileAttachment();
                        this.ItemErrCode = 30;
                    }
                    else
                    {
                        this.ItemErrCode = 31;
                    }
                }

            }
            catch (Exception err)
            {
                if (isTest)
                {
                    noti.ShowText("GetFiles", "Error in Directory.GetFiles\n\n" + fileErrName + "\n\n" + err.Message + "\n\n\n" + err.InnerException, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Test mode still publishes the paths collected before the failure.
                    SearchFileResult = sb.ToString();
                }
                else
                {
                    this.LogEvent(32);
                    // Called directly instead of through ItemErrCode, so the mail goes out
                    // whatever alertMail and alertTrigger are set to.
                    this.SendEMailAlert(32);

                    SystemLog_ sysLog = SystemLog_.GetInstance();
                    sysLog.WriteSysLog(err.Message, this, MethodBase.GetCurrentMethod().Name.ToString() + ", SearchString=" + searchFileString);
                }

            }
        }
        //
        //----
        //.....** CreateSearchFileAttachment **
        //----
        private void CreateSearchFileAttachment()
        {
            //--Datei erstellen
            StreamWriter sw;
            // Writes one path per line to a temporary file named after IID, then renames it to the
            // item name with .csv and records that name as the mail attachment.
            string filePath = "SearchFile" + this.IID + ".csv";
            string filePathAttachment = this.ItemName + ".csv";
            // Example: "a\r\nb\r\n" becomes "a;b;", which splits into a, b and an empty entry, so
            // the file ends with an empty line.
            string stringSR = searchFileResult.Replace("\r\n", ";");
            string[] stringSRArray = stringSR.Split(new Char[] { ';' });

            // A leftover temporary file is removed first, so each attachment holds only this run's
            // paths.
            if (File.Exists(filePath)) { File.Delete(filePath); }
            sw = File.CreateText(filePath);

            foreach (string s in stringSRArray)
            {
                sw.WriteLine(s);
            }

            sw.Close();
            RenameDBFile(filePath, filePathAttachment);
            if (filePathAttachment != "") { AttachmentStr = filePathAttachment; }
        }

        //
        //----
        //.....** GetStorage **
        //----
        public void GetStorage(ref double totalSpace, ref double freeSpace)
        {
            // Reads the size and free space of the configured drive on spaceCheckURL through WMI
            // and returns them in GB. With spaceCheckDrive 0 every disk matches, and the last one
            // listed supplies the values. When no disk matches, a warning is shown and both
            // outputs stay 0.
            bool lDrive = false;
            ManagementScope scope = new ManagementScope();
            totalSpace = 0;
            freeSpace = 0;
            try
            {
                // The WMI namespace path has the form \\host\root\cimv2, so spaceCheckURL must
                // hold a host name or address, not a URL with a scheme.
                scope = new ManagementScope(@"\\" + this.spaceCheckURL + @"\root\cimv2");
                // Credentials are set only when a user name is given; otherwise the connection
                // uses the current account.
                if (this.spaceCheckUser.Length > 0)
                {
                    scope.Options.Username = SpaceCheckUser;
                    scope.Options.Password = SpaceCheckPWD;
                    scope.Options.Authentication = AuthenticationLevel.Default;
                }
                scope.Connect();
                SelectQuery query = new SelectQuery("Select * from Win32_LogicalDisk");
                ManagementObjectSearcher search = new ManagementObjectSearcher(scope, query);
                ManagementObjectCollection queryResult = search.Get();

                foreach (ManagementObject disk in queryResult)
                {
                    // Compares the configured letter with the first character of the WMI Name.
                    // Example: "D:" gives D.
                    if (this.spaceCheckDrive == 0 || this.spaceCheckDriveLetter.ToUpper() == disk["Name"].ToString().ToUpper().Substring(0, 1))
                    {
                        lDrive = true;
                        // Bytes are divided by 1024^3, and that int product, 1073741824, stays
                        // within Int32. Example: 536870912000 bytes gives 500 GB.
                        spaceCheckDiskSize = Convert.ToDouble(disk["Size"]) / (1024 * 1024 * 1024);
                        spaceCheckFreeSpace = Convert.ToDouble(disk["FreeSpace"]) / (1024 * 1024 * 1024);

                        spaceCheckDiskSize = Math.Round(spaceCheckDiskSize, 2);
                        spaceCheckFreeSpace = Math.Round(spaceCheckFreeSpace, 2);
                    }
                }
            }
            catch (Exception err)
            {
                noti.ShowText("Error", "Connection to dirve not possible" + "\n\n" + err.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);

                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog(err.Message, this, MethodBase.GetCurrentMethod().Name.ToString() + ", CheckURL=" + spaceCheckURL);
            }
            // A failed connection also leaves lDrive false, so the user sees both the connection
            // error and the drive warning.
            if (!lDrive)
            {
                noti.ShowText("Error", "Drive vor item \"" + ItemName + "\" not found"+"\nItem will not be listed\nPlease check with test-button on item itself", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                totalSpace = spaceCheckDiskSize;
                freeSpace = spaceCheckFreeSpace;
            }
        }

        //
        //----
        //.....** SpaceCheck **
        //----
        public void SpaceCheck(bool isTest)
        {
            // Uses the same WMI lookup as GetStorage, but also builds a readable report in
            // SpaceCheckResult. Outside test mode it sets ItemErrCode 51 when free space is at or
            // above the limit and 52 when it is below. With all drives selected, every disk is
            // reported and sets the code in turn, so the last disk's code remains. No matching
            // disk gives "Drive not found" and code 53, also in test mode.
            string result = "";
            int percent = 0;
            bool bDrive = false;

            ManagementScope scope = new ManagementScope();
            try
            {
                scope = new ManagementScope(@"\\" + this.spaceCheckURL + @"\root\cimv2");
                if (this.spaceCheckUser.Length > 0)
                {
                    scope.Options.Username = SpaceCheckUser;
                    scope.Options.Password = SpaceCheckPWD;
                    scope.Options.Authentication = AuthenticationLevel.Default;
                }
                scope.Connect();
                SelectQuery query = new SelectQuery("Select * from Win32_LogicalDisk");
                ManagementObjectSearcher search = new ManagementObjectSearcher(scope, query);
                ManagementObjectCollection queryResult = search.Get();

                foreach (ManagementObject disk in queryResult)
                {
                    // The same letter rule as in GetStorage; with index 0 the letter is "All
                    // drives" and is not compared.
                    if (this.spaceCheckDrive == 0 || this.spaceCheckDriveLetter.ToUpper() == disk["Name"].ToString().ToUpper().Substring(0, 1))
                    {
                        bDrive = true;
                        spaceCheckDiskSize = Convert.ToDouble(disk["Size"]) / (1024 * 1024 * 1024);
                        spaceCheckFreeSpace = Convert.ToDouble(disk["FreeSpace"]) / (1024 * 1024 * 1024);

                        spaceCheckDiskSize = Math.Round(spaceCheckDiskSize, 2);
                        spaceCheckFreeSpace = Math.Round(spaceCheckFreeSpace, 2);

                        //----
                        //.....** Using the percent **
                        //----
                        if (spaceCheckUnit == 1)
                        {

                            // Percent of free space, rounded to a whole number. Example: 75 GB
                            // free of 500 GB gives 15; with a limit of 20 the report starts with
                            // the BELOW line.
                            percent = Convert.ToInt32((100.0 / spaceCheckDiskSize) * spaceCheckFreeSpace);
                            if (spaceCheckLowerLimit > percent) { result +="Free disk space is BELOW limit!\r\n"; }
                            result += "Disk Name:\t " + disk["Name"] + "\r\n";
                            result += "Disk Size(GB):\t " + spaceCheckDiskSize.ToString() + "\r\n";
                            result += "Free Space(GB):\t " + spaceCheckFreeSpace.ToString() + "\r\n";
                            result += "Free Space(%):\t " + percent.ToString() + "\r\n";
                            result += "Disk SystemName:\t " + disk["SystemName"] + "\r\n\r\n";
                        }
                        //----
                        //.....** Using the GB **
                        //----
                        else
                        {
                            if (spaceCheckFreeSpace < spaceCheckLowerLimit) { result += "Free disk space is BELOW limit!\r\n"; }
                            result += "Disk Name:\t " + disk["Name"] + "\r\n";
                            result += "Disk Size(GB):\t " + spaceCheckDiskSize.ToString() + "\r\n";
                            result += "Free Space(GB):\t " + spaceCheckFreeSpace.ToString() + "\r\n";
                            result += "Disk SystemName:\t " + disk["SystemName"] + "\r\n\r\n";
                        }

                        //----
                        //.....** Reine Ergebnisprüfung für nicht Test **
                        //----
                        if (isTest == false)
                        {
                            // The comparison is done again here only to choose the code; the
                            // report text above is built the same way in both modes.
                            if (spaceCheckUnit == 1)
                            {
                                percent = Convert.ToInt32((100.0 / spaceCheckDiskSize) * spaceCheckFreeSpace);
                                if (percent < spaceCheckLowerLimit) { ItemErrCode = 52; } else { ItemErrCode = 51; }
                            }
                            else
                            {
                                // In GB mode the rounded free GB value is compared with the
                                // whole-number limit. Example: 19.6 GB with a limit of 20 gives
                                // code 52.
                                if (spaceCheckFreeSpace < spaceCheckLowerLimit) { ItemErrCode = 52; } else { ItemErrCode = 51; }
                            }
                        }

                    }
                }
                // An empty report can only occur when no disk matched, so both conditions lead to
                // the same code.
                if (bDrive == false || result.Length == 0) { result = "Drive not found"; ItemErrCode = 53; }
                SpaceCheckResult = result;
            }
            catch (Exception err)
            {
                if (isTest)
                {
                    noti.ShowText("Error", "Connection to drive not possible" + "\n\n" + err.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // A connection failure only writes log case 50 and sets no code, so no alert
                    // mail goes out for it.
                    this.LogEvent(50);
                    SystemLog_ sysLog = SystemLog_.GetInstance();
                    sysLog.WriteSysLog(err.Message, this, MethodBase.GetCurrentMethod().Name.ToString() + ", SpaceCheckURL=" + spaceCheckURL);
                }
            }
        }

        //
        //----
        //.....** ProcessCheck **
        //----
        public void ProcessCheck()
        {
            try
            {
                ManagementScope scope = new ManagementScope();

                if (this.processUser.Length > 0 && this.processPWD.Length > 0 && this.processDomain.Length > 0)
                {
                    // The plain password is copied character by character into a SecureString, the
                    // form ConnectionOptions.SecurePassword accepts.
                    SecureString securePassword = new SecureString();
                    foreach (char c in processPWD)
                    {
                        securePassword.AppendChar(c);
                    }

                    ConnectionOptions options = new ConnectionOptions();
                    options.Username = processDomain + @"\" + processUser;
                    options.SecurePassword = securePassword;
                    scope = new ManagementScope(
                    String.Format(@"\\{0}\root\cimv2", this.itemHost), options);
                }
                else
                {
                    scope = new ManagementScope(string.Format(@"\\{0}\root\cimv2", this.itemHost));
                }
                // Only the columns needed for matching and listing are requested.
                SelectQuery query = new SelectQuery("SELECT Name,Caption,ProcessId,ExecutablePath FROM Win32_Process");
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
                ManagementObjectCollection queryCollection = searcher.Get();

                if (this.ProcessSelected != "")
                {
                    // Reset through the field, so a 0 after the loop means that no process
                    // matched.
                    this.itemErrCode = 0;
                    foreach (ManagementObject mo in queryCollection)
                    {
                        if (mo["ExecutablePath"] != null)
                        {
                            // Processes without an executable path are skipped. Every match
                            // assigns the code again, so two running instances of the same program
                            // raise alerts twice.
                            if (this.ProcessSelected.ToLower() == mo["ExecutablePath"].ToString().ToLower()) { ItemErrCode = 60; }
                        }
                    }
                    if (itemErrCode == 0) { ItemErrCode = 61; }
                }
            }
            catch (Exception err)
            {
                noti.ShowText("Error", "Error in ProcessCheck-Method\n\n\n" + err.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog("Error in ProcessCheck-Method: " + err.Message, this, MethodBase.GetCurrentMethod().Name.ToString() + ", Host=" + itemHost);
            }
        }

        //
        //----
        //.....** GetProcessStringList **
        //----
        private string GetProcessStringList()
        {
            // Returns the names of the processes on itemHost, joined by commas; the last
            // character, the trailing comma, is cut off. ProcessList returns this text.
            string ret = "";
            foreach (Process proc in Process.GetProcesses(this.itemHost))
            {
                ret = ret + proc.ProcessName + ",";
            }
            ret = ret.Substring(0, ret.Length - 1);

            return ret;
        }

        //
        //----
        //.....** GetDetailProcInfo **
        //----
        public DataTable GetDetailProcInfo()
        {
            // Builds a table of the processes on itemHost that report an executable path, with the
            // same credential rule as ProcessCheck, then passes it through
            // RemoveDuplicateRowsFromDt keyed on Path.
            ManagementScope scope = new ManagementScope();
            DataTable dt = new DataTable();

            dt.Columns.Add("Name", System.Type.GetType("System.String"));
            dt.Columns.Add("ProcessId", System.Type.GetType("System.Int32"));
            dt.Columns.Add("Caption", System.Type.GetType("System.String"));
            dt.Columns.Add("Path", System.Type.GetType("System.String"));

            if (this.processUser.Length > 0 && this.processPWD.Length > 0 && this.processDomain.Length > 0)
            {
                SecureString securePassword = new SecureString();
                foreach (char c in processPWD)
                {
                    securePassword.AppendChar(c);
                }

                ConnectionOptions options = new ConnectionOptions();
                options.Username = processDomain + @"\" + processUser;
                options.SecurePassword = securePassword;
                scope = new ManagementScope(
                String.Format(@"\\{0}\root\cimv2", this.itemHost), options);
            }
            else
            {
                scope = new ManagementScope(string.Format(@"\\{0}\root\cimv2", this.itemHost));
            }
            SelectQuery query = new SelectQuery("SELECT Name,Caption,ProcessId,ExecutablePath FROM Win32_Process");
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
            ManagementObjectCollection queryCollection = searcher.Get();

            foreach (ManagementObject mo in queryCollection)
            {
                if (mo["ExecutablePath"] != null) { dt.Rows.Add(this.CreateDataRowProc(mo, dt.NewRow())); }
            }
            dt = RemoveDuplicateRowsFromDt(dt, "Path");

            return dt;
        }

        //
        //----
        //.....** CreateDataRowProc **
        //----
        private DataRow CreateDataRowProc(ManagementObject mo, DataRow row)
        {
            // Name, caption and path are lower-cased, which matches the case-insensitive
            // comparison with ProcessSelected in ProcessCheck.
            row["Name"] = mo["Name"].ToString().ToLower();
            row["ProcessId"] = Convert.ToInt32(mo["ProcessId"]);
            if (mo["Caption"] != null) { row["Caption"] = mo["Caption"].ToString().ToLower(); }

            row["Path"] = mo["ExecutablePath"].ToString().ToLower();
            return row;

        }
        //
        //----
        //.....** EventCheck **
        //----
        public void EventCheck()
        {
            // Counts the entries on itemHost that are recent enough, mention EventSearchText in
            // their source or message, and have an enabled type. The System log is read when
            // eventCheckSystem is 1, the Application log otherwise. A count above 0 sets
            // ItemErrCode 70 and a count of 0 sets 71; an exception logs case 72 without setting a
            // code.
            EventLog log;
            int nbrEvents = 0;
            int nbrError = 0;
            DateTime limit;

            try
            {
                // The limit is today minus eventCheckAge days, plus one day. Example: age 3 gives
                // today minus 2, so the last three calendar days count; age 1 gives today only;
                // age 0 gives tomorrow, which no entry reaches.
                limit = System.DateTime.Today.AddDays(-eventCheckAge);
                limit = limit.AddDays(1);
                if (eventCheckSystem == 1) { log = new EventLog("System", itemHost); } else { log = new EventLog("Application", itemHost); }
                EventLogEntryCollection logs = log.Entries;
                nbrEvents = logs.Count;

                // Walks from the newest entry backwards through the whole log, without stopping
                // early at the first old entry.
                for (int i = nbrEvents - 1; i >= 0; i--)
                {
                    EventLogEntry entry = logs[i];
                    if (entry.TimeGenerated.Date >= limit.Date)
                    {
                        // An empty EventSearchText is found at index 0 of any string, so then
                        // every recent entry passes this test.
                        if (entry.Source.IndexOf(EventSearchText, StringComparison.CurrentCultureIgnoreCase) >= 0 || entry.Message.IndexOf(EventSearchText, StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            // One entry can add at most one to the count, because it has only one
                            // type.
                            if (eventCheckError == 1 && entry.EntryType == EventLogEntryType.Error) { nbrError = nbrError + 1; }
                            if (eventCheckWarning == 1 && entry.EntryType == EventLogEntryType.Warning) { nbrError = nbrError + 1; }
                            if (eventCheckInformation == 1 && entry.EntryType == EventLogEntryType.Information) { nbrError = nbrError + 1; }
                        }
                    }
                }
                if (nbrError > 0) { ItemErrCode = 70; } else { ItemErrCode = 71; } //--Found:Not Found

            }
            catch (Exception err)
            {
                this.LogEvent(72);

                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog(err.Message, this, MethodBase.GetCurrentMethod().Name.ToString() + ", Host=" + itemHost);
            }

        }

        //
        //----
        //.....** MultiSQLCheck **
        //----
        public void MultiSQLCheck()
        {
            // Runs a two-step query. The help query (fields ending in 1) runs on its database, the
            // values of the column named inside the {: :} placeholder of the main query (fields
            // ending in 2) are joined into a quoted list and put in place of the placeholder, and
            // the main query then runs through the same checkers as SQLCheck. Both queries must be
            // non-empty.
            string strSQL1 = this.ItemMultiSQLQuery1;
            string strSQL2 = this.ItemMultiSQLQuery2;
            // strHelpSQL becomes the column name found between startChar and endChar; the spaces
            // around it are trimmed below.
            string strHelpSQL = Base.GetBetweenStr(strSQL2, startChar, endChar);
            
            if (strSQL1.Length > 0 && strSQL2.Length > 0)
            {
                // Reset through the field, so the reset raises no alert.
                this.itemErrCode = 0;
                char[] charsToTrim = { ' ' };
                strHelpSQL = strHelpSQL.Trim(charsToTrim);

                // ItemMulti1 marks the help-query phase while this item is passed to dbq;
                // CheckMainQuery switches the marking to ItemMulti2.
                ItemMulti1 = 1;

                //----
                //.....** @help-SQL **
                //----
                if (itemMultiDataBase1 == 0)  //--MSSQL Query
                {
                    // The connection is closed right after the help query, inside the same branch;
                    // when opening fails, the main query does not run.
                    if (dbq.MSSQLOpenCon(this, true))
                    {
                        DataSet ds = dbq.MSSQLSendQueryDataSet(this);
                        if (ds != null)
                        {
                            this.CreateSQLstring(ds, strHelpSQL, false);
                            this.CheckMainQuery(ItemMultiSQLQuery2);
                            // Puts the template with its placeholder back, because CreateSQLstring
                            // wrote the filled-in query into the property for the main run.
                            ItemMultiSQLQuery2 = strSQL2;
                        }
                        dbq.MSSQLCloseCon();
                    }
                }

                if (itemMultiDataBase1 == 1)  //--Oracle Query
                {
                    if (dbq.OracleOpenCon(this, true))
                    {
                        DataSet ds = dbq.OracleSendQueryDataSet(this);
                        if (ds != null)
                        {
                            CreateSQLstring(ds, strHelpSQL, false);
                            CheckMainQuery(ItemMultiSQLQuery2);
                            this.ItemMultiSQLQuery2 = strSQL2;
                        }
                        dbq.OracleCloseCon();
                    }
                }

                if (itemMultiDataBase1 == 2)  //--SQLite Query
                {
                    if (dbq.SQLiteOpenCon(this))
                    {
                        DataSet ds = dbq.SQLiteSendQueryDataSet(this);
                        if (ds != null)
                        {
                            this.CreateSQLstring(ds, strHelpSQL, false);
                            this.CheckMainQuery(ItemMultiSQLQuery2);
                            this.ItemMultiSQLQuery2 = strSQL2;
                        }
                        dbq.SQLiteCloseCon();
                    }
                }

                if (itemMultiDataBase1 == 3)  //--MySQL Query
                {
                    if (dbq.MySQLOpenCon(this, true))
                    {
                        DataSet ds = dbq.MySQLSendQueryDataSet(this);
                        if (ds != null)
                        {
                            this.CreateSQLstring(ds, strHelpSQL, false);
                            this.CheckMainQuery(ItemMultiSQLQuery2);
                            this.ItemMultiSQLQuery2 = strSQL2;
                        }
                        dbq.MySQLCloseCon();
                    }
                }
            }
        }

        //
        //----
        //.....** CheckMainQuery **
        //----
        private void CheckMainQuery(string qry)
        {
            // Switches the phase flags to the main query and hands this item to the singleton
            // checker for itemMultiDataBase2, using the same numbering as SQLCheck. The
            // substituted query reaches the checker through ItemMultiSQLQuery2.
            ItemMulti1 = 0;
            ItemMulti2 = 1;

            if (itemMultiDataBase2 == 0)  //--MSSQL Query
            {
                SQLMSSQLCheck sqlMSSQL = SQLMSSQLCheck.GetInstance();
                sqlMSSQL.Check(this);
            }

            if (itemMultiDataBase2 == 1)  //--Oracle Query
            {
                SQLOraCheck sqlOra = SQLOraCheck.GetInstance();
                sqlOra.Check(this);
            }

            if (itemMultiDataBase2 == 2)  //--SQLite Query
            {
                SQLSQLiteCheck sqlSQLite = SQLSQLiteCheck.GetInstance();
                sqlSQLite.Check(this);
            }

            if (itemMultiDataBase2 == 3)  //--MySQL Query
            {
                SQLMySQLCheck sqlMySQL = SQLMySQLCheck.GetInstance();
                sqlMySQL.Check(this);
            }

        }

        //
        //----
        //.....** CreateSQLstring **
        //----
        private void CreateSQLstring(DataSet ds, string colName, bool preview)
        {
            //Initial Value of SQL-String
            string sqlStr = "'";

            // Turns column colName of the first result table into a comma-separated list of quoted
            // literals and writes it over the placeholder in ItemMultiSQLQuery2, doubling any
            // single quotes in the values. Example: values 1 and O'Neil build "'1','O''Neil','",
            // and cutting the last two characters leaves "'1','O''Neil'". With no rows the
            // placeholder stays as it is; a missing column shows a warning.
            if (ds.Tables[0].Rows.Count >= 1)
            {
                // The column must be present in the help query's result; otherwise only the
                // warning is shown, and the main query still runs with the placeholder in it.
                if (ds.Tables[0].Columns.Contains(colName))
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        sqlStr = sqlStr + row[colName].ToString().Replace("'", "''") + "','";
                    }

                    if (sqlStr.Length > 1)
                    {
                        sqlStr = sqlStr.Substring(0, sqlStr.Length - 2);
                        // Every occurrence of the placeholder is replaced, so the same column may
                        // be used more than once in the main query.
                        ItemMultiSQLQuery2 = ItemMultiSQLQuery2.Replace(startChar + colName + endChar, sqlStr);
                    }
                }
                else
                {
                    noti.ShowText("Information", "Column " + colName + " does not exist within resultset from help-query!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        //
        //----
        //.....** VMWareCheck **
        //----
        private void VMWareCheck()
        {
            // Gets the datastore rows for this item from VMWareProvider_, keeps those whose first
            // column contains a name from VMWareSelectedDS, and evaluates them with
            // VMWareCheckDataStore outside test mode. Nothing is evaluated when the provider
            // returns no rows.
            DataTable dtVMWDS = null; //DataTable dataStore VMWare
            VMWareProvider_ vmw = VMWareProvider_.GetInstance();
            DataTable dtVMWDataStoreSelected = new DataTable(); //Selected dataStore
            
            
            dtVMWDS = vmw.GetDataStoreInfo(this);
            // Clone copies only the columns, so the selected rows can be added with the same
            // layout.
            dtVMWDataStoreSelected = dtVMWDS.Clone();
            if (dtVMWDS.Rows.Count > 0)
            {
                string[] colArr = VMWareSelectedDS.Split(";".ToCharArray());
                foreach (DataRow row in dtVMWDS.Rows)
                {
                    // Containment, not equality: the entry "ds1" also selects "ds10", and an empty
                    // entry, such as a trailing ';' leaves, selects every row.
                    if (colArr.Any(row[0].ToString().Contains))
                    {
                        dtVMWDataStoreSelected.Rows.Add(row.ItemArray);
                    }
                }

                this.VMWareCheckDataStore(dtVMWDataStoreSelected, false);
            }
        }

        //
        //----
        //.....** VMWareCheckDataStore **
        //----
        public void VMWareCheckDataStore(DataTable dtStorage, bool isTest = false)
        {
            // Compares the free space of each selected datastore row with vMWareLowerLimit: in GB
            // when vMWareLimitUnit is 0, otherwise as a percentage of column 1. Test mode writes
            // VMWareTestResult. Other runs record the datastore name and set ItemErrCode 100 when
            // at or above the limit and 101 when below, once per row.
            bool limitOk = false;
            double percFree = 0;
            string[] colArr;

            try
            {
                foreach (DataRow row in dtStorage.Rows)
                {
                    // The same name filter as in VMWareCheck is applied again, which also covers
                    // tables passed in unfiltered by other callers.
                    colArr = vMWareSelectedDS.Split(";".ToCharArray());
                    if (colArr.Any(row[0].ToString().Contains))
                    {
                        
                        // Converted to int, so the values are whole units. Column 2 is treated as
                        // free space and column 1 as available space.
                        vMWareDSfreeSpace = Convert.ToInt32(row[2]);
                        vMWareDSavailableSpace = Convert.ToInt32(row[1]);
                        if (vMWareLimitUnit == 0)
                        {
                            if (vMWareDSfreeSpace < vMWareLowerLimit) { limitOk = false; } else { limitOk = true; }
                        }
                        else
                        {
                            // Example: 40 free of 200 available gives 20 percent; with a limit of
                            // 25 that is below the limit, so the code is 101.
                            percFree = ((double)vMWareDSfreeSpace / vMWareDSavailableSpace) * 100.0;
                            if (percFree < vMWareLowerLimit) { limitOk = false; } else { limitOk = true; }
                        }

                        if (limitOk)
                        {
                            // The datastore name is stored before the code, so the setter's log
                            // and mail text show this datastore.
                            if (isTest) { vMWareTestResult = "Limits okay"; } else { this.vMWareDSName = row[0].ToString(); ItemErrCode = 100; }
                        }
                        else
                        {
                            if (isTest) { vMWareTestResult = "Free space is below limit!"; } else { this.vMWareDSName = row[0].ToString(); ItemErrCode = 101; }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                noti.ShowText("Error", "Error in VMWareCheckDataStore()\n\n" + err.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog(err.Message, this, MethodBase.GetCurrentMethod().Name.ToString());
            }
        }

        //
        //----
        //.....** TestWebResponse **
        //----
        public void TestWebResponse(ref string resultTxt, bool testBtn)
        {
            // Requests webURL with GET and the current user's credentials. On status 200 the body
            // is read and cut down to the lines containing webSearchTxt, or kept whole when that
            // text is empty or "*"; newlines become \r\n for display. Outside test mode a
            // non-empty result sets ItemErrCode 110 and an empty one 111; request errors set 112
            // with the message in ItemErrMsg. With testBtn the outcome only goes to resultTxt.
            HttpWebRequest oreq;
            HttpWebResponse ores = null;
            string pageStream = "";
            resultTxt = "";

            try
            {
                oreq = (HttpWebRequest)HttpWebRequest.Create(webURL);
                oreq.Method = "GET";
                oreq.Credentials = CredentialCache.DefaultCredentials;
                ores = (HttpWebResponse)oreq.GetResponse();
                // GetResponse throws WebException for error statuses, so the else branch only sees
                // other non-error statuses, such as 204.
                if (ores.StatusCode == HttpStatusCode.OK)
                {
                    Stream blob = ores.GetResponseStream();
                    StreamReader sr = new StreamReader(blob);
                    pageStream = sr.ReadToEnd();
                    sr.Close();
                    blob.Close();
                    //--Search Strings in pageStream
                    char[] charsToTrim = { ' ' };
                    // The trimmed text is written back to the field, so the next run and the
                    // settings view see it trimmed.
                    webSearchTxt = this.webSearchTxt.Trim(charsToTrim);
                    if (this.webSearchTxt == "" || this.webSearchTxt == "*")
                    {
                        resultTxt = pageStream.Replace("\n", "\r\n");
                    }
                    else
                    {
                        resultTxt = this.SearchStringInStream(pageStream, webSearchTxt);
                        resultTxt = resultTxt.Replace("\n", "\r\n");
                    }

                    if (testBtn == false)
                    {
                        // Success means at least one matching line, or a non-empty page when no
                        // search text is set.
                        if (resultTxt.Length > 0) { ItemErrCode = 110; } else { ItemErrCode = 111; }
                    }

                }
                else
                {
                    if (testBtn == false) { this.ItemErrCode = 111; } else { resultTxt = "Test NOT successful\r\nStaus: " + ores.StatusDescription.ToString(); }
                }

                // Closing the response releases the connection, so repeated runs do not run out of
                // connections to the host.
                ores.Close();
            }
            catch (WebException ex)
            {
                // ItemErrMsg is set before the code, so the setter's mail for code 112 includes
                // the exception text.
                if (testBtn) { resultTxt = "Error occured" + "\r\n" + ex.Message; } else { this.ItemErrMsg = "Error occured" + "\n\n" + ex.Message; this.ItemErrCode = 112; }
            }
            catch (UriFormatException ex)
            {
                if (testBtn) { resultTxt = "URI error occured" + "\r\n" + ex.Message; } else { this.ItemErrMsg = "URI error occured" + "\n\n" + ex.Message; this.ItemErrCode = 112; }
            }
            catch (InvalidOperationException ex)
            {
                if (testBtn) { resultTxt = "URI error occured" + "\r\n" + ex.Message; } else { this.ItemErrMsg = "URI error occured" + "\n\n" + ex.Message; this.ItemErrCode = 112; }
            }
            
        }

        //
        //----
        //.....** SearchStringInStream **
        //----
        private string SearchStringInStream(string stream, string searchTxt)
        {
            // Keeps every line of stream that contains searchTxt, compared case-sensitively, and
            // ends each kept line with \n. Returns an empty string when no line matches.
            string res= "";
            string[] searchArray = stream.Split(new[] { "\n" }, StringSplitOptions.None);
            foreach (string item in searchArray)
            {
                if (item.IndexOf(searchTxt) >= 0) { res = res + item + "\n"; }
            }

            return res;
        }

        //
        //----
        //.....** NetworkGetItems **
        //----
        public string NetworkGetItems()
        {
            // select the search scope
            string roPath = "WinNT:";

            // perform the query
            string retVal = "";
            // Walks the WinNT provider two levels deep: the first-level entries and, under each,
            // the children whose schema class is Computer. The result is "first-level name /
            // computer name;" for every computer, with a ';' after the last one too.
            DirectoryEntry root = new DirectoryEntry(roPath);
            foreach (DirectoryEntry sub1 in root.Children)
            {
                foreach (DirectoryEntry sub2 in sub1.Children)
                {
                    if (sub2.SchemaClassName == "Computer")
                    {
                        retVal += sub1.Name + " / " + sub2.Name + ";";
                    }
                }
            }
            return retVal;

        }

        
        

        //
        //----
        //.....** LogEvent **
        //----
        private void LogEvent(int errCode)
        {
            // Writes a log line for errCode through Log_. The text is alertLogTxt with its tokens
            // filled in when the item has one, otherwise a default text for the code. Failure
            // codes log only when logErr is 1 and success codes only when logSuc is 1; codes 7,
            // 13, 14, 16, 32, 50 and 53, and unknown codes, always log.
            Log_ log = Log_.GetInstance();
            string strLog = "";
            // The tokens are filled in here and the template is restored at the end, so the stored
            // text keeps its tokens.
            this.ReplacePattern();
            if (this.alertLogTxt.Length > 0) { strLog = alertLogTxt; }

            //----
            //.....** Switch Start **
            //----
            switch (errCode)
            {
                case 1:
                    {
                        if (this.logErr == 1)
                        {
                            if (strLog == "") { strLog = "Ping failed"; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 2:
                    {
                        if (this.logErr == 1)
                        {
                            if (strLog == "") { strLog = "Ping Exception raised"; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 3:
                    {
                        if (this.logErr == 1)
                        {
                            if (strLog == "") { strLog = "Ping Exception raised"; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 4:
                    {
                        if (this.logErr == 1)
                        {
                            if (strLog == "") { strLog = "Ping time-out"; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 5:
                    {
                        if (this.logErr == 1)
                        {
                            // Uses pingsSucc and PingRespond from the last PingCheck run, giving
                            // text such as "Only 2 out of 3 pings succeeded".
                            if (strLog == "") { strLog = "Too little ping response to Host " + this.itemHost + ". Only " + this.pingsSucc + " out of " + this.PingRespond + " pings succeeded"; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 6:
                    {
                        if (this.logErr == 1)
                        {
                            if (strLog == "") { strLog = "Ping no response"; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 40:    //--Ping successful
                    {
                        if (this.logSuc == 1)
                        {
                            if (strLog == "") { strLog = "Ping successful"; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 7:
                    {
                        log.LogMessageToDB("MSSQL connection exception raised", this.ItemName, this.itemHost);
                        break;
                    }
                case 8:
                    {
                        if (this.logSuc == 1)
                        {
                            if (strLog == "") { strLog = "SQL result set not empty"; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 9:
                    {
                        if (this.logErr == 1)
                        {

                            if (strLog == "") { strLog = "SQL result set empty"; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 11:    //--String found
                    {
                        if (this.logSuc == 1)
                        {
                            if (strLog == "") { strLog = "FOUND: Text \"" + txtTextSearch + "\" in file " + txtFileSearch; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 12:    //--String not found
                    {
                        if (this.logErr == 1)
                        {
                            if (strLog == "") { strLog = "NOT FOUND: Text \"" + txtTextSearch + "\" in file " + txtFileSearch; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 13:    //--File does not exists
                    {
                        log.LogMessageToDB("ERROR - File: " + txtFileSearch + " does not exist", this.ItemName, this.itemHost);
                        break;
                    }
                case 14:    //-File in Use - No Read-Permission
                    {
                        log.LogMessageToDB("ERROR - File \"" + txtFileSearch + "\" is in Use and cannot be read", this.ItemName, this.itemHost);
                        break;
                    }
                case 15:    //--Service not running ServiceCheck()
                    {
                        if (this.logErr == 1)
                        {
                            if (strLog == "") { strLog = "NOT RUNNING Service: " + serviceName; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 16:    //--FTP-Connection error FTPCheck()
                    {
                        log.LogMessageToDB("FTP Connection to " + this.FTPServer + " not successful", this.ItemName, this.itemHost);
                        break;
                    }
                case 17:    //--FTP-Search String found FTPCheck()
                    {
                        if (this.logSuc == 1)
                        {
                            if (strLog == "") { strLog = "FOUND: String \"" + this.FTPSearchStr + "\" on FTP-Host: " + this.FTPServer; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 18:    //--FTP-Search String not found FTPCheck()
                    {
                        if (this.logErr == 1)
                        {
                            if (strLog == "") { strLog = "NOT FOUND: String \"" + this.FTPSearchStr + "\" on FTP-Host: " + this.FTPServer; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 19:    //Running Service ServiceCheck()
                    {
                        if (this.logSuc == 1)
                        {
                            if (strLog == "") { strLog = "RUNNING Service: " + serviceName; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 30:    //-SearchFile found
                    {
                        if (this.logSuc == 1)
                        {
                            if (strLog == "") { strLog = this.searchFileNbrFound.ToString() + " Files FOUND - SearchStr: " + this.searchFileString; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 31:    //-SearchFile not found
                    {
                        if (this.logErr == 1)
                        {
                            if (strLog == "") { strLog = "File NOT FOUND - SearchStr: " + this.searchFileString; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 32:    //-Exception during SearchFile
                    {
                        log.LogMessageToDB("Exception during Search-File! Use \"Test Search\" Button to check Error." + fileErrName, this.ItemName, this.itemHost);
                        break;
                    }
                case 50:    //-Exception during SpaceCheck()
                    {
                        log.LogMessageToDB("Exception during Space-Check!\n\nUse \"Test Button\" to check Error", this.ItemName, this.itemHost);
                        break;
                    }
                case 51:    //-Free Space Report - Free Space > Lower Limit
                    {
                        if (this.logSuc == 1)
                        {
                            string spaceLimit = "";
                            if (spaceCheckUnit == 0) { spaceLimit = "GB"; } else { spaceLimit = "%"; }
                            // Sizes are always written in GB, while the limit's unit follows
                            // spaceCheckUnit, so the limit may be a percentage.
                            if (strLog == "") { strLog = "Host: " + spaceCheckURL + " ; Disk size: " + spaceCheckDiskSize + " GB ; Free disk space: " + spaceCheckFreeSpace + " GB ; Limit: " + spaceCheckLowerLimit + " " + spaceLimit+" ; Free disk space above/equal limit"; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                            // The statistics row rounds size and free space to whole GB with
                            // Convert.ToInt32.
                            log.LogMessageToStatLogDB(this.ItemName, this.itemHost, Convert.ToInt32(spaceCheckDiskSize), Convert.ToInt32(spaceCheckFreeSpace));
                        }
                        break;
                    }
                case 52:    // Space Report - Free Space < Lower Limit
                    {
                        if (this.logErr == 1)
                        {
                            string spaceLimit = "";
                            if (spaceCheckUnit == 0) { spaceLimit = "GB"; } else { spaceLimit = "%"; }
                            if (strLog == "") { strLog = "Host: " + spaceCheckURL + " ; Disk Size: " + spaceCheckDiskSize + " GB ; Free disk space: " + spaceCheckFreeSpace + " GB ; Limit: " + spaceCheckLowerLimit + " " + spaceLimit + " ; Free disk space BELOW limit"; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        // The below-limit statistics row is written even when logErr is off,
                        // unlike the success case above, which needs logSuc.
                        log.LogMessageToStatLogDB(this.ItemName, this.itemHost, Convert.ToInt32(spaceCheckDiskSize), Convert.ToInt32(spaceCheckFreeSpace));
                        break;
                    }
                case 53:    //--Drive not found SpaceCheck()
                    {
                        log.LogMessageToDB("Drive " + this.spaceCheckDriveLetter + " not found on Host: " + this.spaceCheckURL, this.ItemName, this.itemHost);
                        break;
                    }
                case 60:    // Process still running
                    {
                        if (this.logSuc == 1)
                        {
                            if (strLog == "") { strLog = "RUNNING process: " + processSelected; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 61:    // Process stopped
                    {
                        if (this.logSuc == 1)
                        {
                            if (strLog == "") { strLog = "NOT RUNNING process: " + processSelected; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 70:    // Event found
                    {
                        if (this.logSuc == 1)
                        {
                            if (strLog == "") { strLog = "Event specified in item " + this.itemName + "on host " + this.itemHost + " found"; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 71:    //Event not found
                    {
                        if (this.logErr == 1)
                        {
                            if (strLog == "") { strLog = "Event specified in item " + this.itemName + "on host " + this.itemHost + " NOT found"; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 72:    //Exception raised
                    {
                        if (this.logErr == 1)
                        {
                            // This case always replaces any custom log text.
                            strLog = "Exception in item " + this.itemName + "while testing raised!";
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 100:    //VMWare DS 
                    {
                        if (this.logSuc == 1)
                        {
                            if (strLog == "")
                            {
                                string strLimit="";
                                if (vMWareLimitUnit == 0) { strLimit = "GB"; } else { strLimit = "%"; }
                                strLog = "VMWare disk space >= lower limit - Host: " + this.itemHost + " - Datastore: " + vMWareDSName + " - Available: " + vMWareDSavailableSpace.ToString() + " GB - Free: " + vMWareDSfreeSpace.ToString() + " GB - Limit: " + vMWareLowerLimit.ToString() + " " + strLimit;
                            }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 101:    //VMWare DS
                    {
                        if (this.logErr == 1)
                        {
                            if (strLog == "")
                            {
                                string strLimit = "";
                                if (vMWareLimitUnit == 0) { strLimit = "GB"; } else { strLimit = "%"; }
                                strLog = "VMWare disk space < lower limit - Host: " + this.itemHost + " - Datastore: " + vMWareDSName + " - Available: " + vMWareDSavailableSpace.ToString() + " GB - Free: " + vMWareDSfreeSpace.ToString() + " GB - Limit: " + vMWareLowerLimit.ToString() + " " + strLimit;
                            }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 110:    //-Web check successful
                    {
                        if (this.logSuc == 1)
                        {
                            if (strLog == "") { strLog = "Web check for URL " + this.WebURL + " successful"; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 111:    //-Web check NOT successful
                    {
                        if (this.logErr == 1)
                        {
                            if (strLog == "") { strLog = "Web check for URL " + this.WebURL + " NOT successful"; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                case 112:    // Web check Error/Exception occured
                    {
                        if (this.logErr == 1)
                        {
                            if (strLog == "") { strLog = "Erorr/Exception for URL " + this.WebURL + " raised"; }
                            log.LogMessageToDB(strLog, this.ItemName, this.itemHost);
                        }
                        break;
                    }
                default:    //-Default Meldung Event
                    {
                        // Codes without their own case, such as 10, end up here with a generic
                        // text.
                        log.LogMessageToDB("An error code (code: " + errCode + ")occured for which no log-case is specified", this.ItemName, this.itemHost);
                        break;
                    }
            } //--End of Switch
            // Runs after every case, including those that wrote nothing, so the templates are
            // always restored.
            this.RestorePattern();
        }

        //
        //----
        //.....** SendEMailAlert **
        //----
        private void SendEMailAlert(Int16 errCode)
        {
            // Sends the mail for errCode to itemEmail through Mail_. Most cases fill the tokens
            // into subject and body and add fixed text about the check; codes 8, 30 and 70 attach
            // attachmentStr. With alertTrigger 2 several codes also get the old and new status
            // text. Unknown codes send a generic message with empty recipient and attachment
            // arguments.
            Mail_ mail = Mail_.GetInstance();
            SMTP_ smtp = SMTP_.GetInstance();
            string strAddOn = "";
            //
            // Header-Werte überprüfen
            //
            if (this.emailSubject == "") { this.emailSubject = smtp.Subject; }
            if (this.emailBody == "") { this.emailBody = smtp.Message; }
            
            if (this.alertTrigger == 2)
            {
                // The status texts come from dbq.GetErrCodeText for the stored code and for the
                // new code.
                strAddOn = "\n\nOld Status: " + dbq.GetErrCodeText(this.itemErrCodeSaved);
                strAddOn = strAddOn + "\nNew Status:  " + dbq.GetErrCodeText(errCode);
            }

            switch (errCode)
            {
                case 1:
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, this.emailBody + strAddOn, this.itemEmail, "");
                        break;
                    }
                case 2:
                    {
                        this.ReplacePattern();
                        // Ping exceptions are mailed with a fixed subject and the error message as
                        // the body, instead of the templates.
                        mail.SendMail("Moses Ping Exception", itemErrMsg, this.itemEmail, "");
                        break;
                    }
                case 3:
                    {
                        this.ReplacePattern();
                        mail.SendMail("Moses Ping Exception", itemErrMsg, this.itemEmail, "");
                        break;
                    }
                case 4:
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, this.emailBody + strAddOn, this.itemEmail, "");
                        break;
                    }
                case 5:
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, this.emailBody + strAddOn, this.itemEmail, "");
                        break;
                    }
                case 6:
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, this.emailBody + strAddOn, this.itemEmail, "");
                        break;
                    }
                case 40:    //--Ping successful
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, this.emailBody + strAddOn, this.itemEmail, "");
                        break;
                    }
                case 7:
                    {
                        this.ReplacePattern();
                        mail.SendMail("Connection to MSSQL failed", itemErrMsg, this.itemEmail, "");
                        break;
                    }
                case 8:
                    {
                        this.ReplacePattern();
                        // The attachment is whatever AttachmentStr holds at this moment, for
                        // example the result file set through SetupDBMail.
                        mail.SendMail(this.emailSubject, this.emailBody, this.itemEmail, this.attachmentStr);
                        break;
                    }
                case 9:
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, this.emailBody, this.itemEmail, "");
                        break;
                    }
                case 11:    //--String found
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, "FOUND: Text \"" + this.txtTextSearch + "\" in file " + this.txtFileSearch + "\n\n" + this.emailBody, this.itemEmail, "");
                        break;
                    }
                case 12:    //--String not found
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, "NOT FOUND: Text \"" + this.txtTextSearch + "\" in file " + this.txtFileSearch + "\n\n" + this.emailBody, this.itemEmail, "");
                        break;
                    }
                case 13:    //--File does not exist
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, "File not found or no permission: " + this.txtFileSearch + "\n\n" + this.emailBody, this.itemEmail, "");
                        break;
                    }
                case 15:    //Service not running
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, "Service \"" + serviceName + "\" on " + itemHost + " is NOT running" + "\n\n" + this.emailBody + strAddOn, this.itemEmail, "");
                        break;
                    }
                case 16:    //--FTP-Connection error FTPCheck()
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, emailBody, this.itemEmail, "");
                        break;
                    }
                case 17:    //--FTP-Search String found FTPCheck()
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, "FOUND: String \"" + this.FTPSearchStr + "\" on FTP-Host: " + this.FTPServer + "\n\n" + this.emailBody, this.itemEmail, "");
                        break;
                    }
                case 18:    //--FTP-Search String not found FTPCheck()
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, "NOT FOUND: String \"" + this.FTPSearchStr + "\" on FTP-Host: " + this.FTPServer + "\n\n" + this.emailBody, this.itemEmail, "");
                        break;
                    }
                case 19:    //Running Service ServiceCheck()
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, "Service \"" + serviceName + "\" on " + itemHost + " is running" + "\n\n" + this.emailBody + strAddOn, this.itemEmail, "");
                        break;
                    }
                case 30:    //SearchForFile-Method, attach/not attach file
                    {
                        this.ReplacePattern();
                        // The attachment is the CSV written by CreateSearchFileAttachment just
                        // before code 30 was set.
                        mail.SendMail(this.emailSubject, searchFileNbrFound.ToString() + " Files FOUND" + "\n\nSearch String: " + this.SearchFileString + "\nDirectory: " +this.SearchFileDir + "\nAttribute: " +this.GetAttribStr(SearchFileAttribute) + "\nFile size >= " +this.SearchFileSizeKB + " KB" + "\n\n" + this.emailBody, this.itemEmail, attachmentStr);
                        break;
                    }
                case 31:    //SearchForFile-Method, file not found
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, "File NOT FOUND" + "\n\nSearch String: " + this.SearchFileString + "\nDirectory: " +this.SearchFileDir + "\nAttribute: " +this.SearchFileAttribute + "\n\n" + this.emailBody, this.itemEmail, "");
                        break;
                    }
                case 32:    //SearchForFile Error message
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, "File Search Exception occured! Use test-button to check your search criteria" + "\n\n" + fileErrName + "\n\n" + this.emailBody, this.itemEmail, "");
                        break;
                    }
                case 51:    //Free Space Report - Free Space > Lower Limit
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, "Free Space Report:" + "\nHost: " + this.spaceCheckURL + "\nDrive: " + this.spaceCheckDriveLetter + "\nDisk size: " + this.spaceCheckDiskSize.ToString() + " GB" + "\nFree space: " + this.spaceCheckFreeSpace.ToString() + " GB" + "\nLimit: " + this.spaceCheckLowerLimit + " " + this.spaceCheckUnitChar + "\n\n" + this.emailBody, this.itemEmail, "");
                        break;
                    }
                case 52:    //Space Report - Free Space < Lower Limit
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, "Free Space Report:" + "\nHost: " + this.spaceCheckURL + "\nDrive: " + this.spaceCheckDriveLetter + "\nDisk size: " + this.spaceCheckDiskSize.ToString() + " GB" + "\nFree space: " + this.spaceCheckFreeSpace.ToString() + " GB" + "\nLimit: " + this.spaceCheckLowerLimit + " " + this.spaceCheckUnitChar + "\n\n" + this.emailBody, this.itemEmail, "");
                        break;
                    }
                case 53:    //Space Report - Drive not found
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, "Free Space Report:" + "\nDrive  " + this.spaceCheckDriveLetter + " not found on Host: " + this.spaceCheckURL + "\n\n" + this.emailBody, this.itemEmail, "");
                        break;
                    }
                case 60:    //--Process still running
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, "Process \"" + this.processSelected + "\" on " + this.itemHost + " is running\n\n" + this.emailBody + strAddOn, this.itemEmail, "");
                        break;
                    }
                case 61:    //--Process stopped
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, "Process \"" + this.processSelected + "\" on " + this.itemHost + " is NOT running\n\n" + this.emailBody + strAddOn, this.itemEmail, "");
                        break;
                    }
                case 70:    //--Event found
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, "Event specified in item " + this.itemName + "on host " + this.itemHost + " found" + "\n\n" + emailBody, this.itemEmail, this.attachmentStr);
                        break;
                    }
                case 71:    //--Event not found
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, "Event specified in item " + this.itemName + "on host " + this.itemHost + " NOT found" + "\n\n" + emailBody, this.itemEmail, "");
                        break;
                    }
                case 72:    //--Exception raised
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, "Exeption raise while testing in item " + this.itemName + "\n\n" + emailBody, this.itemEmail, "");
                        break;
                    }
                case 100:    //--VMWare DS
                    {
                        this.ReplacePattern();
                        string strLimit = "";
                        if (vMWareLimitUnit == 0) { strLimit = "GB"; } else { strLimit = "%"; }
                        mail.SendMail(this.emailSubject, "VMWare disk space >= lower limit " + "\n\nHost: " + this.itemHost + "\nDatastore: " + vMWareDSName + "\nAvailable: " + vMWareDSavailableSpace.ToString() + " GB" + "\nFree: " + vMWareDSfreeSpace.ToString() + " GB" + "\nLimit: " + vMWareLowerLimit.ToString() + " " + strLimit + "\n\n" + emailBody, this.itemEmail, "");
                        break;
                    }
                case 101:    //--VMWare DS
                    {
                        this.ReplacePattern();
                        string strLimit = "";
                        if (vMWareLimitUnit == 0) { strLimit = "GB"; } else { strLimit = "%"; }
                        mail.SendMail(this.emailSubject, "VMWare disk space < lower limit " + "\n\nHost: " + this.itemHost + "\nDatastore: " + vMWareDSName + "\nAvailable: " + vMWareDSavailableSpace.ToString() + " GB" + "\nFree: " + vMWareDSfreeSpace.ToString() + " GB" + "\nLimit: " + vMWareLowerLimit.ToString() + " " + strLimit + "\n\n" + emailBody, this.itemEmail, "");
                        break;
                    }
                case 110:    //--Web check successful
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, "Web check for URL " + this.WebURL + " successful" + "\n\n" + emailBody + "\n\n" + strAddOn, this.itemEmail, "");
                        break;
                    }
                case 111:    //--Web check NOT successful
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, "Web check for URL " + this.WebURL + " NOT successful" + "\n\n" + itemErrMsg + "\n\n" + emailBody + "\n\n" + strAddOn, this.itemEmail, "");
                        break;
                    }
                case 112:    //--Web check Error/Exception occured
                    {
                        this.ReplacePattern();
                        mail.SendMail(this.emailSubject, "Erorr/Exception for URL " + this.WebURL + " raised" + "\n\n" + itemErrMsg + "\n\n" + emailBody, this.itemEmail, "");
                        break;
                    }
                default:
                    {
                        mail.SendMail("Moses default Message", "An error code (code: " + errCode + ")occured for which no email-alert message is specified", "", "");
                        break;
                    }
            }
            // Restores after every case, so the next alert starts again from the templates with
            // their tokens.
            this.RestorePattern();
        }

        //
        //----
        //.....** Dublicate **
        //----
        public void Dublicate()
        {
            // Appends two spaces and the current local date and time text to the name, then saves
            // the object as a new item, so the name differs from the original. The object itself
            // keeps the new name.
            this.itemName = itemName + "  " + DateTime.Now.ToString();
            this.SaveObjectData(true, false);
        }

        //
        //----
        //.....** Eigenschaften Item_ **
        //----
        //################

        public short ItemErrCode
        {
            get { return itemErrCode; }
            set
            {
                // The central reaction to a check result. The stored previous code is read first;
                // when none is stored (0), the new value is used, so the first result never counts
                // as a change. Known codes get a fixed itemErrMsg, the block of each active check
                // type decides about mail, URL call, file start and logging, and finally a
                // non-zero code is stored as the new previous code.
                itemErrCode = value;
                // Reads the last stored code from the database on every assignment, including
                // assignments made from the check threads.
                itemErrCodeSaved = dbq.GetErrCodeSaved(this);
                if (itemErrCodeSaved == 0) { itemErrCodeSaved = value; }

                //--ItemErrCode Values - ItemErrMsg Values
                if (value == 3) { itemErrMsg = "Unknown Host"; }
                if (value == 4) { itemErrMsg = "Time Out"; }
                if (value == 5) { itemErrMsg = "Too little responses"; }
                if (value == 6) { itemErrMsg = "No respons"; }
                if (value == 7) { itemErrMsg = "MSSQL connection failed"; }
                if (value == 8) { itemErrMsg = "SQL result set not empty"; }
                if (value == 9) { itemErrMsg = "SQL result set empty"; }
                if (value == 10) { itemErrMsg = "Oracle check"; }
                if (value == 16) { itemErrMsg = "Connection not possible"; }
                if (value == 18) { itemErrMsg = "String not found"; }
                if (value == 51) { itemErrMsg = "Free Space above/equal lower limit"; }
                if (value == 52) { itemErrMsg = "Free Space BELOW lower limit"; }
                if (value == 53) { itemErrMsg = "Drive not found"; }

                //
                //----
                //.....** Ping-Alarmierung **
                //----
                if (itemPingActive == 1)
                {
                    // Ping: trigger 0 acts on 40, trigger 1 on codes 1 to 6, trigger 2 on any
                    // change. Example: stored 40 and new 6 with trigger 2 runs every enabled
                    // action; a repeated 6 runs none.
                    if (alertTrigger == 0) //--Immer
                    {
                        if (alertMail == 1 && itemErrCode == 40) { SendEMailAlert(value); }
                        if (alertWeb == 1 && itemErrCode == 40) { CallURL(); }
                        if (alertFile == 1 && itemErrCode == 40) { CallFileURL(); }
                    }
                    else if (alertTrigger == 1) //--Triggern Down
                    {
                        if (alertMail == 1 && (itemErrCode >= 1 && itemErrCode <= 6)) { SendEMailAlert(value); }
                        if (alertWeb == 1 && (itemErrCode >= 1 && itemErrCode <= 6)) { CallURL(); }
                        if (alertFile == 1 && (itemErrCode >= 1 && itemErrCode <= 6)) { CallFileURL(); }
                    }
                    else if (alertTrigger == 2) //--Triggern Status
                    {
                        if (itemErrCode != itemErrCodeSaved)
                        {
                            if (alertMail == 1) { SendEMailAlert(value); }
                            if (alertWeb == 1) { CallURL(); }
                            if (alertFile == 1) { CallFileURL(); }
                        }
                    }
                    // Logging runs whenever either log flag is on; LogEvent then decides per code.
                    // The blocks are chosen by which checks are active, not by which check
                    // produced the code, so with several checks active each block sees every code.
                    if (logErr == 1 || logSuc == 1) { LogEvent(value); }
                }

                //
                //----
                //.....** SQL-Alarmierung **
                //----
                if (itemSQLActive == 1 || itemMultiSQLActive == 1)
                {
                    // SQL and two-step SQL: 8 is the code for trigger 0, and 9 the code for any
                    // other trigger.
                    if (alertTrigger == 0) //--Immer
                    {
                        if (alertMail == 1 && itemErrCode == 8) { SendEMailAlert(value); }
                        if (alertFile == 1 && itemErrCode == 8) { CallFileURL(); }
                        if (alertWeb == 1 && itemErrCode == 8) { CallURL(); }
                    }
                    else
                    {
                        if (alertMail == 1 && itemErrCode == 9) { SendEMailAlert(value); }
                        if (alertFile == 1 && itemErrCode == 9) { CallFileURL(); }
                        if (alertWeb == 1 && itemErrCode == 9) { CallURL(); }
                    }
                    if (logErr == 1 || logSuc == 1) { LogEvent(value); }
                }

                //
                //----
                //.....** Text-in-Datei **
                //----
                if (txtCheckActive == 1)
                {
                    if (alertTrigger == 0) //--Immer
                    {
                        if (alertMail == 1 && itemErrCode == 11) { SendEMailAlert(value); }
                        if (alertFile == 1 && itemErrCode == 11) { CallFileURL(); }
                        if (alertWeb == 1 && itemErrCode == 11) { CallURL(); }
                    }
                    else
                    {
                        if (alertMail == 1 && itemErrCode == 12) { SendEMailAlert(value); }
                        if (alertFile == 1 && itemErrCode == 12) { CallFileURL(); }
                        if (alertWeb == 1 && itemErrCode == 12) { CallURL(); }
                    }
                    // A missing file is mailed whatever alertMail and alertTrigger are set to.
                    if (itemErrCode == 13) { SendEMailAlert(value); }
                    if (logErr == 1 || logSuc == 1) { LogEvent(value); }
                }

                //
                //----
                //.....** Service-Alarmierung **
                //----
                if (serviceCheckActive == 1)
                {
                    // Service: trigger 0 acts on 19 (running), trigger 1 on 15 (not running),
                    // trigger 2 on any change.
                    if (alertTrigger == 0 && itemErrCode == 19) //--Immer + Running-Service
                    {
                        if (alertMail == 1) { SendEMailAlert(value); }
                        if (alertFile == 1) { CallFileURL(); }
                        if (alertWeb == 1) { CallURL(); }
                    }
                    else if (alertTrigger == 1 && itemErrCode == 15) //--Triggern + Stopped-Service
                    {
                        if (alertMail == 1) { SendEMailAlert(value); }
                        if (alertFile == 1) { CallFileURL(); }
                        if (alertWeb == 1) { CallURL(); }
                    }
                    else if (alertTrigger == 2)  //--ErrCode gelesen und ItemErrCode haben sich geändert.
                    {
                        if (itemErrCode != itemErrCodeSaved)
                        {
                            if (alertMail == 1) { SendEMailAlert(value); }
                            if (alertFile == 1) { CallFileURL(); }
                            if (alertWeb == 1) { CallURL(); }
                        }
                    }
                    if (logErr == 1 || logSuc == 1) { LogEvent(value); }
                }

                //
                //----
                //.....** Process-Alarmierung **
                //----
                if (processCheckActive == 1)
                {
                    // Process: trigger 0 acts on 60 (running), trigger 1 on 61 (not running),
                    // trigger 2 on any change.
                    if (alertTrigger == 0 && itemErrCode == 60) //--Immer + Running-Process
                    {
                        if (alertMail == 1) { SendEMailAlert(value); }
                        if (alertFile == 1) { CallFileURL(); }
                        if (alertWeb == 1) { CallURL(); }
                    }
                    else if (alertTrigger == 1 && itemErrCode == 61) //--Triggern + Stopped-Process
                    {
                        if (alertMail == 1) { SendEMailAlert(value); }
                        if (alertFile == 1) { CallFileURL(); }
                        if (alertWeb == 1) { CallURL(); }
                    }
                    else if (alertTrigger == 2)  //--ErrCode gelesen und ItemErrCode haben sich geändert.
                    {
                        if (itemErrCode != itemErrCodeSaved)
                        {
                            if (alertMail == 1) { SendEMailAlert(value); }
                            if (alertFile == 1) { CallFileURL(); }
                            if (alertWeb == 1) { CallURL(); }
                        }
                    }
                    if (logErr == 1 || logSuc == 1) { LogEvent(value); }
                }

                //
                //----
                //.....** FTP-Alarmierung **
                //----
                if (fTPActive == 1)
                {
                    // FTP: trigger 0 acts on 17; any other trigger acts on 18, and on the
                    // connection error 16.
                    if (alertTrigger == 0)  //--Immer
                    {
                        if (alertMail == 1 && itemErrCode == 17) { SendEMailAlert(value); }
                        if (alertFile == 1 && itemErrCode == 17) { CallFileURL(); }
                        if (alertWeb == 1 && itemErrCode == 17) { CallURL(); }
                    }
                    else
                    {
                        if (alertMail == 1 && (itemErrCode == 16 || itemErrCode == 18)) { SendEMailAlert(value); }
                        if (alertFile == 1 && (itemErrCode == 16 || itemErrCode == 18)) { CallFileURL(); }
                        if (alertWeb == 1 && (itemErrCode == 16 || itemErrCode == 18)) { CallURL(); }
                    }
                    if (logErr == 1 || logSuc == 1) { LogEvent(value); }
                }

                //
                //----
                //.....** SearchFile-Alarmierung **
                //----
                if (searchFileActive == 1)
                {
                    // File search: 30 means files were found and 31 means none were.
                    if (alertTrigger == 0) //--Immer
                    {
                        if (alertMail == 1 && itemErrCode == 30) { SendEMailAlert(value); }
                        if (alertFile == 1 && itemErrCode == 30) { CallFileURL(); }
                        if (alertWeb == 1 && itemErrCode == 30) { CallURL(); }
                    }
                    else
                    {
                        if (alertMail == 1 && itemErrCode == 31) { SendEMailAlert(value); }
                        if (alertFile == 1 && itemErrCode == 31) { CallFileURL(); }
                        if (alertWeb == 1 && itemErrCode == 31) { CallURL(); }
                    }
                    if (logErr == 1 || logSuc == 1) { LogEvent(value); }
                }

                //----
                //.....** SpaceCheck-Alarmierung **
                //----
                if (spaceCheckActive == 1)
                {
                    // Disk space: 51 means at or above the limit and 52 below it.
                    if (alertTrigger == 0) //--Immer
                    {
                        if (alertMail == 1 && itemErrCode == 51) { SendEMailAlert(value); }
                        if (alertFile == 1 && itemErrCode == 51) { CallFileURL(); }
                        if (alertWeb == 1 && itemErrCode == 51) { CallURL(); }
                    }
                    else
                    {
                        if (alertMail == 1 && itemErrCode == 52) { SendEMailAlert(value); }
                        if (alertFile == 1 && itemErrCode == 52) { CallFileURL(); }
                        if (alertWeb == 1 && itemErrCode == 52) { CallURL(); }
                    }
                    if (logErr == 1 || logSuc == 1) { LogEvent(value); }
                    // Code 53 is logged and mailed whatever the flags are, on top of the
                    // flag-driven LogEvent above.
                    if (ItemErrCode == 53)
                    {
                        this.LogEvent(value);
                        this.SendEMailAlert(value);
                    }
                }

                //----
                //.....** EventCheck-Alarmierung **
                //----
                if (eventCheckActive == 1)
                {
                    if (alertTrigger == 0) //--Immer
                    {
                        if (alertMail == 1 && itemErrCode == 70) { SendEMailAlert(value); }
                        if (alertFile == 1 && itemErrCode == 70) { CallFileURL(); }
                        if (alertWeb == 1 && itemErrCode == 70) { CallURL(); }
                    }
                    else
                    {
                        if (alertMail == 1 && itemErrCode == 71) { SendEMailAlert(value); }
                        if (alertFile == 1 && itemErrCode == 71) { CallFileURL(); }
                        if (alertWeb == 1 && itemErrCode == 71) { CallURL(); }
                    }
                    if (logErr == 1 || logSuc == 1) { LogEvent(value); }
                    // Code 72 is mailed whatever alertMail is set to.
                    if (ItemErrCode == 72) { SendEMailAlert(value); }
                }

                //
                //----
                //.....** VMWare-Alarmierung **
                //----
                if (vMWareActive == 1)
                {
                    // Datastore: 100 means at or above the limit and 101 below it.
                    if (alertTrigger == 0) //--Immer
                    {
                        if (alertMail == 1 && itemErrCode == 100) { SendEMailAlert(value); }
                        if (alertFile == 1 && itemErrCode == 100) { CallFileURL(); }
                        if (alertWeb == 1 && itemErrCode == 100) { CallURL(); }
                    }
                    else
                    {
                        if (alertMail == 1 && itemErrCode == 101) { SendEMailAlert(value); }
                        if (alertFile == 1 && itemErrCode == 101) { CallFileURL(); }
                        if (alertWeb == 1 && itemErrCode == 101) { CallURL(); }
                    }
                    if (logErr == 1 || logSuc == 1) { LogEvent(value); }
                }

                //
                //----
                //.....** Web-Alarmierung **
                //----
                if (webActive == 1)
                {
                    // Web: trigger 0 acts on 110, trigger 1 on 111 or 112, trigger 2 on any
                    // change.
                    if (alertTrigger == 0) //--Immer
                    {
                        if (alertMail == 1 && itemErrCode == 110) { SendEMailAlert(value); }
                        if (alertWeb == 1 && itemErrCode == 110) { CallURL(); }
                        if (alertFile == 1 && itemErrCode == 110) { CallFileURL(); }
                    }
                    else if (alertTrigger == 1) //--Nur, wenn Falsche Antwort  oder Exception
                    {
                        if (alertMail == 1 && (itemErrCode == 111 || itemErrCode == 112)) { SendEMailAlert(value); }
                        if (alertWeb == 1 && (itemErrCode == 111 || itemErrCode == 112)) { CallURL(); }
                        if (alertFile == 1 && (itemErrCode == 111 || itemErrCode == 112)) { CallFileURL(); }
                    }
                    else if (alertTrigger == 2) //--Bei Änderung 
                    {
                        if (itemErrCode != itemErrCodeSaved)
                        {
                            if (alertMail == 1) { SendEMailAlert(value); }
                            if (alertWeb == 1) { CallURL(); }
                            if (alertFile == 1) { CallFileURL(); }
                        }
                    }
                    if (logErr == 1 || logSuc == 1) { LogEvent(value); }
                }

                //
                //----
                //.....** Save ItemErrCode in DB for Triggervalue **
                //----
                if (itemErrCode != 0) { dbq.UpdateItemErrCodeSaved(this); }
            }
        }

        //
        //----
        //.....** IID **
        //----
        public long IID
        {
            // iID exposed as long; it changes only when ReadSDR reads a row.
            get { return iID; }
        }
        //
        //----
        //.....** Tmr **
        //----
        public System.Windows.Forms.Timer Tmr
        {
            // null until TimerStart has run once.
            get { return tmr; }
        }
        //
        //----
        //.....** itemName **
        //----
        public string ItemName 
        { 
            get { return this.itemName; }
            set
            {
                if (itemName != value)
                {
                    itemName = value;
                    NotifyPropertyChanged("ItemName");
                }
            }
        }

        //
        //----
        //.....** itemType **
        //----
        public int ItemType 
        { 
            get { return this.itemType; }
            set 
            {
                if (itemType != value)
                {
                    itemType = value;
                    NotifyPropertyChanged("ItemType");
                }
            }
        }

        //
        //----
        //.....** itemDesc **
        //----
        public string ItemDesc 
        { 
            get { return this.itemDesc; }
            set 
            {
                if (itemDesc != value)
                {
                    itemDesc = value;
                    NotifyPropertyChanged("ItemDesc");
                }
            }
        }

        //
        //----
        //.....** itemEmail **
        //----
        public string ItemEmail 
        { 
            get { return this.itemEmail; }
            set 
            {
                if (itemEmail != value)
                {
                    itemEmail = value;
                    NotifyPropertyChanged("ItemEmail");
                }
            }
        }

        //
        //----
        //.....** itemHost **
        //----
        public string ItemHost
        {
            get { return this.itemHost; }
            set
            {
                // A new host clears servicesSelected through the field, so no ServicesSelected
                // notification is raised; services chosen for the old host do not carry over.
                if (itemHost != value)
                {
                    itemHost = value;

                    //--Delete ServiceSelection for new host
                    servicesSelected = "";

                    NotifyPropertyChanged("ItemHost");
                }
            }
        }

        //
        //----
        //.....** itemInterval **
        //----
        public int ItemInterval 
        { 
            get { return this.itemInterval; }
            set 
            {
                if (itemInterval != value)
                {
                    itemInterval = value;
                    NotifyPropertyChanged("ItemInterval");
                }
            }
        }

        //
        //----
        //.....** itemTimeUnit **
        //----
        public int ItemTimeUnit
        {
            get { return this.itemTimeUnit; }
            set
            {
                if (itemTimeUnit != value)
                {
                    itemTimeUnit = value;
                    NotifyPropertyChanged("ItemTimeUnit");
                }
            }
        }

        //
        //----
        //.....** itemLastCheck **
        //----
        public string ItemLastCheck 
        { 
            get { return this.itemLastCheck; }
            set 
            {
                if (itemLastCheck != value)
                {
                    itemLastCheck = value;
                    NotifyPropertyChanged("ItemLastCheck");
                }
            }
        }

        //
        //----
        //.....** itemMore **
        //----
        public string ItemMore 
        { 
            get { return this.itemMore; }
            set 
            {
                if (itemMore != value)
                {
                    itemMore = value;
                    NotifyPropertyChanged("ItemMore");
                }
            }
        }

        //
        //----
        //.....** LogErr **
        //----
        public int LogErr
        {
            get { return this.logErr; }
            set
            {
                if (logErr != value)
                {
                    logErr = value;
                    NotifyPropertyChanged("LogErr");
                }
            }
        }

        //
        //----
        //.....** LogSuc **
        //----
        public int LogSuc
        {
            get { return this.logSuc; }
            set
            {
                if (logSuc != value)
                {
                    logSuc = value;
                    NotifyPropertyChanged("LogSuc");
                }
            }
        }

        //
        //----
        //.....** LogUseOwn **
        //----
        public int LogUseOwn
        {
            get { return this.logUseOwn; }
            set
            {
                if (logUseOwn != value)
                {
                    logUseOwn = value;
                    NotifyPropertyChanged("LogUseOwn");
                }
            }
        }

        //
        //----
        //.....** AlertMail **
        //----
        public int AlertMail
        {
            get { return this.alertMail; }
            set
            {
                if (alertMail != value)
                {
                    alertMail = value;
                    NotifyPropertyChanged("AlertMail");
                }
            }
        }

        //
        //----
        //.....** AlertFile **
        //----
        public int AlertFile
        {
            get { return this.alertFile; }
            set
            {
                if (alertFile != value)
                {
                    alertFile = value;
                    NotifyPropertyChanged("AlertFile");
                }
            }
        }

        //
        //----
        //.....** AlertWeb **
        //----
        public int AlertWeb
        {
            get { return this.alertWeb; }
            set
            {
                if (alertWeb != value)
                {
                    alertWeb = value;
                    NotifyPropertyChanged("AlertWeb");
                }
            }
        }

        //
        //----
        //.....** AlertTrigger **
        //----
        public int AlertTrigger
        {
            get { return this.alertTrigger; }
            set
            {
                if (alertTrigger != value)
                {
                    alertTrigger = value;
                    NotifyPropertyChanged("AlertTrigger");
                }
            }
        }

        //
        //----
        //.....** itemPingActive **
        //----
        public int ItemPingActive
        {
            get { return this.itemPingActive; }
            set
            {
                if (itemPingActive != value)
                {
                    itemPingActive = value;
                    NotifyPropertyChanged("ItemPingActive");
                }
            }
        }

        //
        //----
        //.....** PingSend **
        //----
        public int PingSend
        {
            get { return this.pingSend; }
            set
            {
                if (pingSend != value)
                {
                    pingSend = value;
                    NotifyPropertyChanged("PingSend");
                }
            }
        }

        //
        //----
        //.....** PingRespond **
        //----
        public int PingRespond
        {
            get { return this.pingRespond; }
            set
            {
                if (pingRespond != value)
                {
                    pingRespond = value;
                    NotifyPropertyChanged("PingRespond");
                }
            }
        }

        //
        //----
        //.....** PingTime **
        //----
        public int PingTime
        {
            get { return this.pingTime; }
            set
            {
                if (pingTime != value)
                {
                    pingTime = value;
                    NotifyPropertyChanged("PingTime");
                }
            }
        }

        //
        //----
        //.....** itemActive **
        //----
        public int ItemActive
        {
            get { return this.itemActive; }
            set
            {
                if (itemActive != value)
                {
                    itemActive = value;
                    NotifyPropertyChanged("ItemActive");
                }
            }
        }

        //
        //----
        //.....** ServiceList **
        //----
        public DataTable ServiceList
        {
            // Queries itemHost on every read, so each binding or refresh repeats the remote call.
            get { return GetServiceStringList(); }
        }

        //
        //----
        //.....** ServicesSelected **
        //----
        public string ServicesSelected
        {
            get { return this.servicesSelected; }
            set 
            {
                if (servicesSelected != value)
                {
                    servicesSelected = value;
                    NotifyPropertyChanged("ServicesSelected");
                }
            }
        }

        //
        //----
        //.....** ServiceCheckActive **
        //----
        public int ServiceCheckActive
        {
            get { return this.serviceCheckActive; }
            set
            {
                if (serviceCheckActive != value)
                {
                    serviceCheckActive = value;
                    NotifyPropertyChanged("ServiceCheckActive");
                }
            }
        }

        //
        //----
        //.....** ServiceUser **
        //----
        public string ServiceUser
        {
            get { return this.serviceUser; }
            set
            {
                if (serviceUser != value)
                {
                    serviceUser = value;
                    NotifyPropertyChanged("ServiceUser");
                }
            }
        }

        //
        //----
        //.....** ServicePWD **
        //----
        public string ServicePWD
        {
            get { return this.servicePWD; }
            set
            {
                // Holds the value as entered while the object is in memory; SaveObjectData
                // converts it only for the database write and then restores it.
                if (servicePWD != value)
                {
                    servicePWD = value;
                    NotifyPropertyChanged("ServicePWD");
                }
            }
        }


        //
        //----
        //.....** ServiceDomain **
        //----
        public string ServiceDomain
        {
            get { return this.serviceDomain; }
            set
            {
                if (serviceDomain != value)
                {
                    serviceDomain = value;
                    NotifyPropertyChanged("ServiceDomain");
                }
            }
        }

        //
        //----
        //.....** SchedulerActive **
        //----
        public int SchedulerActive
        {
            get { return this.schedulerActive; }
            set
            {
                if (schedulerActive != value)
                {
                    schedulerActive = value;
                    NotifyPropertyChanged("SchedulerActive");
                }
            }
        }

        //
        //----
        //.....** SchedulerSettings **
        //----
        public string SchedulerSettings
        {
            get { return this.schedulerSettings; }
            set
            {
                if (schedulerSettings != value)
                {
                    schedulerSettings = value;
                    NotifyPropertyChanged("SchedulerSettings");
                }
            }
        }

        //
        //----
        //.....** ItemErrMsg **
        //----
        public string ItemErrMsg
        {
            get { return this.itemErrMsg; }
            set
            {
                if (itemErrMsg != value)
                {
                    itemErrMsg = value;
                    NotifyPropertyChanged("ItemErrMsg");
                }
            }
        }

        //
        //----
        //.....** EmailSubject **
        //----
        public string EmailSubject
        {
            get { return this.emailSubject; }
            set
            {
                if (emailSubject != value)
                {
                    emailSubject = value;
                    NotifyPropertyChanged("EmailSubject");
                }
            }
        }

        //
        //----
        //.....** EmailBody **
        //----
        public string EmailBody
        {
            get { return this.emailBody; }
            set
            {
                if (emailBody != value)
                {
                    emailBody = value;
                    NotifyPropertyChanged("EmailBody");
                }
            }
        }

        //
        //----
        //.....** AlertLogTxt **
        //----
        public string AlertLogTxt
        {
            get { return this.alertLogTxt; }
            set
            {
                if (alertLogTxt != value)
                {
                    alertLogTxt = value;
                    NotifyPropertyChanged("AlertLogTxt");
                }
            }
        }

        

        //
        //----
        //.....** itemURL **
        //----
        public string ItemURL
        {
            get { return this.itemURL; }
            set
            {
                if (itemURL != value)
                {
                    itemURL = value;
                    NotifyPropertyChanged("ItemURL");
                }
            }
        }

        //
        //----
        //.....** ItemFileURL **
        //----
        public string ItemFileURL
        {
            get { return this.itemFileURL; }
            set
            {
                if (itemFileURL != value)
                {
                    itemFileURL = value;
                    NotifyPropertyChanged("ItemFileURL");
                }
            }
        }

        //
        //----
        //.....** ItemURLOpenInBrowser **
        //----
        public int ItemURLOpenInBrowser
        {
            get { return this.itemURLOpenInBrowser; }
            set
            {
                if (itemURLOpenInBrowser != value)
                {
                    itemURLOpenInBrowser = value;
                    NotifyPropertyChanged("ItemURLOpenInBrowser");
                }
            }
        }

        //
        //----
        //.....** ItemSQLPort **
        //----
        public Int32 ItemSQLPort
        {
            get { return this.itemSQLPort; }
            set
            {
                if (itemSQLPort != value)
                {
                    itemSQLPort = value;
                    NotifyPropertyChanged("ItemSQLPort");
                }
            }
        }

        //
        //----
        //.....** ItemDataBase **
        //----
        public int ItemDataBase
        {
            get { return this.itemDataBase; }
            set
            {
                if (itemDataBase != value)
                {
                    itemDataBase = value;
                    NotifyPropertyChanged("ItemDataBase");
                }
            }
        }

        //
        //----
        //.....** ItemSQLQuery **
        //----
        public string ItemSQLQuery
        {
            get { return this.itemSQLQuery; }
            set
            {
                if (itemSQLQuery != value)
                {
                    itemSQLQuery = value;
                    NotifyPropertyChanged("ItemSQLQuery");
                }
            }
        }

        //
        //----
        //.....** ItemSQLActive **
        //----
        public int ItemSQLActive
        {
            get { return this.itemSQLActive; }
            set
            {
                if (itemSQLActive != value)
                {
                    itemSQLActive = value;
                    NotifyPropertyChanged("ItemSQLActive");
                }
            }
        }

        //
        //----
        //.....** ItemSQLUser **
        //----
        public string ItemSQLUser
        {
            get { return this.itemSQLUser; }
            set
            {
                if (itemSQLUser != value)
                {
                    itemSQLUser = value;
                    NotifyPropertyChanged("ItemSQLUser");
                }
            }
        }

        //
        //----
        //.....** ItemSQLPwd **
        //----
        public string ItemSQLPwd
        {
            get { return this.itemSQLPwd; }
            set
            {
                if (itemSQLPwd != value)
                {
                    itemSQLPwd = value;
                    NotifyPropertyChanged("ItemSQLPwd");
                }
            }
        }

        //
        //----
        //.....** ItemSQLServerName **
        //----
        public string ItemSQLServerName
        {
            get { return this.itemSQLServerName; }
            set
            {
                if (itemSQLServerName != value)
                {
                    itemSQLServerName = value;
                    NotifyPropertyChanged("ItemSQLServerName");
                }
            }
        }

        //
        //----
        //.....** ItemSQLDBName **
        //----
        public string ItemSQLDBName
        {
            get { return this.itemSQLDBName; }
            set
            {
                if (itemSQLDBName != value)
                {
                    itemSQLDBName = value;
                    NotifyPropertyChanged("ItemSQLDBName");
                }
            }
        }

        //
        //----
        //.....** ItemSQLiteFile **
        //----
        public string ItemSQLiteFile
        {
            get { return this.itemSQLiteFile; }
            set
            {
                if (itemSQLiteFile != value)
                {
                    itemSQLiteFile = value;
                    NotifyPropertyChanged("ItemSQLiteFile");
                }
            }
        }

        //
        //----
        //.....** AttachmentStr **
        //----
        public string AttachmentStr
        {
            get { return this.attachmentStr; }
            set
            {
                if (attachmentStr != value)
                {
                    attachmentStr = value;
                    NotifyPropertyChanged("AttachmentStr");
                }
            }
        }
        //
        //----
        //.....** TxtCheckActive **
        //----
        public int TxtCheckActive
        {
            get { return this.txtCheckActive; }
            set
            {
                if (txtCheckActive != value)
                {
                    txtCheckActive = value;
                    NotifyPropertyChanged("TxtCheckActive");
                }
            }
        }

        //
        //----
        //.....** TxtFileSearch **
        //----
        public string TxtFileSearch
        {
            get { return this.txtFileSearch; }
            set
            {
                if (txtFileSearch != value)
                {
                    txtFileSearch = value;
                    NotifyPropertyChanged("TxtFileSearch");
                }
            }
        }

        //
        //----
        //.....** TxtTextSearch **
        //----
        public string TxtTextSearch
        {
            get { return this.txtTextSearch; }
            set
            {
                if (txtTextSearch != value)
                {
                    txtTextSearch = value;
                    NotifyPropertyChanged("TxtTextSearch");
                }
            }
        }

        //
        //----
        //.....** FTPActive **
        //----
        public int FTPActive
        {
            get { return this.fTPActive; }
            set
            {
                if (fTPActive != value)
                {
                    fTPActive = value;
                    NotifyPropertyChanged("FTPActive");
                }
            }
        }


        //
        //----
        //.....** FTPServer **
        //----
        public string FTPServer
        {
            get { return this.fTPServer; }
            set
            {
                if (fTPServer != value)
                {
                    fTPServer = value;
                    NotifyPropertyChanged("FTPServer");
                }
            }
        }

        //
        //----
        //.....** FTPPort **
        //----
        public int FTPPort
        {
            get { return this.fTPPort; }
            set
            {
                if (fTPPort != value)
                {
                    fTPPort = value;
                    NotifyPropertyChanged("FTPPort");
                }
            }
        }


        //
        //----
        //.....** FTPUser **
        //----
        public string FTPUser
        {
            get { return this.fTPUser; }
            set
            {
                if (fTPUser != value)
                {
                    fTPUser = value;
                    NotifyPropertyChanged("FTPUser");
                }
            }
        }

        //
        //----
        //.....** FTPPassword **
        //----
        public string FTPPassword
        {
            get { return this.fTPPassword; }
            set
            {
                if (fTPPassword != value)
                {
                    fTPPassword = value;
                    NotifyPropertyChanged("FTPPassword");
                }
            }
        }

        //
        //----
        //.....** FTPSearchStr **
        //----
        public string FTPSearchStr
        {
            get { return this.fTPSearchStr; }
            set
            {
                if (fTPSearchStr != value)
                {
                    fTPSearchStr = value;
                    NotifyPropertyChanged("FTPSearchStr");
                }
            }
        }

        //
        //----
        //.....** FTPPassiveMode **
        //----
        public int FTPPassiveMode
        {
            get { return this.fTPPassiveMode; }
            set
            {
                if (fTPPassiveMode != value)
                {
                    fTPPassiveMode = value;
                    NotifyPropertyChanged("FTPPassiveMode");
                }
            }
        }

        //
        //----
        //.....** FTPStrList **
        //----
        public string FTPStrList
        {
            get { return this.fTPStrList; }
            set
            {
                if (fTPStrList != value)
                {
                    fTPStrList = value;
                    NotifyPropertyChanged("FTPStrList");
                }
            }
        }

        //
        //----
        //.....** FTPdt **
        //----
        public DataTable FTPdt
        {
            // Read-only view of the table built by the last FTPCheck run; null before the first
            // run.
            get { return this.fTPdt; }
        }

        //
        //----
        //.....** searchFileActive **
        //----
        public int SearchFileActive
        {
            get { return this.searchFileActive; }
            set
            {
                if (searchFileActive != value)
                {
                    searchFileActive = value;
                    NotifyPropertyChanged("SearchFileActive");
                }
            }
        }

        //
        //----
        //.....** searchFileDir **
        //----
        public string SearchFileDir
        {
            get { return this.searchFileDir; }
            set
            {
                if (searchFileDir != value)
                {
                    searchFileDir = value;
                    NotifyPropertyChanged("SearchFileDir");
                }
            }
        }

        //
        //----
        //.....** searchFileString **
        //----
        public string SearchFileString
        {
            get { return this.searchFileString; }
            set
            {
                if (searchFileString != value)
                {
                    searchFileString = value;
                    NotifyPropertyChanged("SearchFileString");
                }
            }
        }

        //
        //----
        //.....** searchFileResult **
        //----
        public string SearchFileResult
        {
            get { return this.searchFileResult; }
            set
            {
                if (searchFileResult != value)
                {
                    searchFileResult = value;
                    NotifyPropertyChanged("SearchFileResult");
                }
            }
        }

        //
        //----
        //.....** searchFileAttribute **
        //----
        public int SearchFileAttribute
        {
            get { return this.searchFileAttribute; }
            set
            {
                if (searchFileAttribute != value)
                {
                    searchFileAttribute = value;
                    NotifyPropertyChanged("SearchFileAttribute");
                }
            }
        }

        //
        //----
        //.....** searchFileNbrFound **
        //----
        public int SearchFileNbrFound
        {
            get { return this.searchFileNbrFound; }
            set
            {
                if (searchFileNbrFound != value)
                {
                    searchFileNbrFound = value;
                    NotifyPropertyChanged("SearchFileNbrFound");
                }
            }
        }

        //
        //----
        //.....** DtSearchFile **
        //----
        public DataTable DtSearchFile
        {
            get { return this.dtSearchFile; }
            set
            {
                // Only test runs of LoadFilesFromSearchDir replace this table.
                if (dtSearchFile != value)
                {
                    dtSearchFile = value;
                    NotifyPropertyChanged("DtSearchFile");
                }
            }
        }

        //
        //----
        //.....** SearchFileSizeKB **
        //----
        public string SearchFileSizeKB
        {
            get { return this.searchFileSizeKB; }
            set
            {
                if (searchFileSizeKB != value)
                {
                    searchFileSizeKB = value;
                    NotifyPropertyChanged("SearchFileSizeKB");
                }
            }
        }

        //
        //####### **Space-Checker** ########
        //----
        //.....** spaceCheckURL **
        //----
        public string SpaceCheckURL
        {
            get { return this.spaceCheckURL; }
            set
            {
                if (spaceCheckURL != value)
                {
                    spaceCheckURL = value;
                    NotifyPropertyChanged("SpaceCheckURL");
                }
            }
        }

        //
        //----
        //.....** spaceCheckResult **
        //----
        public string SpaceCheckResult
        {
            get { return this.spaceCheckResult; }
            set
            {
                if (spaceCheckResult != value)
                {
                    spaceCheckResult = value;
                    NotifyPropertyChanged("SpaceCheckResult");
                }
            }
        }

        //
        //----
        //.....** spaceCheckActive **
        //----
        public int SpaceCheckActive
        {
            get { return this.spaceCheckActive; }
            set
            {
                if (spaceCheckActive != value)
                {
                    spaceCheckActive = value;
                    NotifyPropertyChanged("SpaceCheckActive");
                }
            }
        }

        //
        //----
        //.....** spaceCheckShowStat **
        //----
        public int SpaceCheckShowStat
        {
            get { return this.spaceCheckShowStat; }
            set
            {
                if (spaceCheckShowStat != value)
                {
                    spaceCheckShowStat = value;
                    NotifyPropertyChanged("SpaceCheckShowStat");
                }
            }
        }

        //
        //----
        //.....** spaceCheckUnit **
        //-.....(0=GB, 1=%)
        //----
        public int SpaceCheckUnit
        {
            get { return this.spaceCheckUnit; }
            set
            {
                // Unlike the other setters, this one stores and notifies even when the value is
                // unchanged. Values other than 0 and 1 leave spaceCheckUnitChar as it was.
                spaceCheckUnit = value;
                switch (value)
                {
                    case 0:
                        {
                            SpaceCheckUnitChar = "GB";
                            break;
                        }
                    case 1:
                        {
                            SpaceCheckUnitChar = "%";
                            break;
                        }
                }
                NotifyPropertyChanged("SpaceCheckUnit");
            }
        }

        //
        //----
        //.....** spaceCheckUnitChar **
        //----
        public string SpaceCheckUnitChar
        {
            get { return this.spaceCheckUnitChar; }
            set
            {
                if (spaceCheckUnitChar != value)
                {
                    spaceCheckUnitChar = value;
                    NotifyPropertyChanged("SpaceCheckUnitChar");
                }
            }
        }

        //
        //----
        //.....** spaceCheckDrive **
        //----
        public int SpaceCheckDrive
        {
            get { return this.spaceCheckDrive; }
            set
            {
                if (spaceCheckDrive != value)
                {
                    // The drive letter follows the index: 0 gives "All drives", then 1 gives A
                    // through 26 giving Z; for example 4 gives D. Values outside 0 to 26 leave the
                    // letter unchanged.
                    spaceCheckDrive = value;
                    switch (value)
                    {
                        case 0:
                            {
                                SpaceCheckDriveLetter = "All drives";
                                break;
                            }
                        case 1:
                            {
                                SpaceCheckDriveLetter = "A";
                                break;
                            }
                        case 2:
                            {
                                SpaceCheckDriveLetter = "B";
                                break;
                            }
                        case 3:
                            {
                                SpaceCheckDriveLetter = "C";
                                break;
                            }
                        case 4:
                            {
                                SpaceCheckDriveLetter = "D";
                                break;
                            }
                        case 5:
                            {
                                SpaceCheckDriveLetter = "E";
                                break;
                            }
                        case 6:
                            {
                                SpaceCheckDriveLetter = "F";
                                break;
                            }
                        case 7:
                            {
                                SpaceCheckDriveLetter = "G";
                                break;
                            }
                        case 8:
                            {
                                SpaceCheckDriveLetter = "H";
                                break;
                            }
                        case 9:
                            {
                                SpaceCheckDriveLetter = "I";
                                break;
                            }
                        case 10:
                            {
                                SpaceCheckDriveLetter = "J";
                                break;
                            }
                        case 11:
                            {
                                SpaceCheckDriveLetter = "K";
                                break;
                            }
                        case 12:
                            {
                                SpaceCheckDriveLetter = "L";
                                break;
                            }
                        case 13:
                            {
                                SpaceCheckDriveLetter = "M";
                                break;
                            }
                        case 14:
                            {
                                SpaceCheckDriveLetter = "N";
                                break;
                            }
                        case 15:
                            {
                                SpaceCheckDriveLetter = "O";
                                break;
                            }
                        case 16:
                            {
                                SpaceCheckDriveLetter = "P";
                                break;
                            }
                        case 17:
                            {
                                SpaceCheckDriveLetter = "Q";
                                break;
                            }
                        case 18:
                            {
                                SpaceCheckDriveLetter = "R";
                                break;
                            }
                        case 19:
                            {
                                SpaceCheckDriveLetter = "S";
                                break;
                            }
                        case 20:
                            {
                                SpaceCheckDriveLetter = "T";
                                break;
                            }
                        case 21:
                            {
                                SpaceCheckDriveLetter = "U";
                                break;
                            }
                        case 22:
                            {
                                SpaceCheckDriveLetter = "V";
                                break;
                            }
                        case 23:
                            {
                                SpaceCheckDriveLetter = "W";
                                break;
                            }
                        case 24:
                            {
                                SpaceCheckDriveLetter = "X";
                                break;
                            }
                        case 25:
                            {
                                SpaceCheckDriveLetter = "Y";
                                break;
                            }
                        case 26:
                            {
                                SpaceCheckDriveLetter = "Z";
                                break;
                            }
                    }
                    NotifyPropertyChanged("SpaceCheckDrive");

                }
            }
        }

        //
        //----
        //.....** spaceCheckDriveLetter **
        //----
        public string SpaceCheckDriveLetter
        {
            get
            {
                // The getter recomputes the letter from spaceCheckDrive on every read. For indexes
                // 0 to 26, a value set through the setter is therefore replaced at the next read.
                switch (this.spaceCheckDrive)
                {
                    case 0:
                        {
                            spaceCheckDriveLetter = "All drives";
                            break;
                        }
                    case 1:
                        {
                            spaceCheckDriveLetter = "A";
                            break;
                        }
                    case 2:
                        {
                            spaceCheckDriveLetter = "B";
                            break;
                        }
                    case 3:
                        {
                            spaceCheckDriveLetter = "C";
                            break;
                        }
                    case 4:
                        {
                            spaceCheckDriveLetter = "D";
                            break;
                        }
                    case 5:
                        {
                            spaceCheckDriveLetter = "E";
                            break;
                        }
                    case 6:
                        {
                            spaceCheckDriveLetter = "F";
                            break;
                        }
                    case 7:
                        {
                            spaceCheckDriveLetter = "G";
                            break;
                        }
                    case 8:
                        {
                            spaceCheckDriveLetter = "H";
                            break;
                        }
                    case 9:
                        {
                            spaceCheckDriveLetter = "I";
                            break;
                        }
                    case 10:
                        {
                            spaceCheckDriveLetter = "J";
                            break;
                        }
                    case 11:
                        {
                            spaceCheckDriveLetter = "K";
                            break;
                        }
                    case 12:
                        {
                            spaceCheckDriveLetter = "L";
                            break;
                        }
                    case 13:
                        {
                            spaceCheckDriveLetter = "M";
                            break;
                        }
                    case 14:
                        {
                            spaceCheckDriveLetter = "N";
                            break;
                        }
                    case 15:
                        {
                            spaceCheckDriveLetter = "O";
                            break;
                        }
                    case 16:
                        {
                            spaceCheckDriveLetter = "P";
                            break;
                        }
                    case 17:
                        {
                            spaceCheckDriveLetter = "Q";
                            break;
                        }
                    case 18:
                        {
                            spaceCheckDriveLetter = "R";
                            break;
                        }
                    case 19:
                        {
                            spaceCheckDriveLetter = "S";
                            break;
                        }
                    case 20:
                        {
                            spaceCheckDriveLetter = "T";
                            break;
                        }
                    case 21:
                        {
                            spaceCheckDriveLetter = "U";
                            break;
                        }
                    case 22:
                        {
                            spaceCheckDriveLetter = "V";
                            break;
                        }
                    case 23:
                        {
                            spaceCheckDriveLetter = "W";
                            break;
                        }
                    case 24:
                        {
                            spaceCheckDriveLetter = "X";
                            break;
                        }
                    case 25:
                        {
                            spaceCheckDriveLetter = "Y";
                            break;
                        }
                    case 26:
                        {
                            spaceCheckDriveLetter = "Z";
                            break;
                        }
                }
                return this.spaceCheckDriveLetter;
            }
            set
            {
                if (spaceCheckDriveLetter != value)
                {
                    spaceCheckDriveLetter = value;
                    NotifyPropertyChanged("SpaceCheckDriveLetter");
                }
            }
        }

        //
        //----
        //.....** spaceCheckUser **
        //----
        public string SpaceCheckUser
        {
            get { return this.spaceCheckUser; }
            set
            {
                if (spaceCheckUser != value)
                {
                    spaceCheckUser = value;
                    NotifyPropertyChanged("SpaceCheckUser");
                }
            }
        }

        //
        //----
        //.....** spaceCheckPWD **
        //----
        public string SpaceCheckPWD
        {
            get { return this.spaceCheckPWD; }
            set
            {
                if (spaceCheckPWD != value)
                {
                    spaceCheckPWD = value;
                    NotifyPropertyChanged("SpaceCheckPWD");
                }
            }
        }

        //
        //----
        //.....** spaceCheckLowerLimit **
        //----
        public int SpaceCheckLowerLimit
        {
            get { return this.spaceCheckLowerLimit; }
            set
            {
                if (spaceCheckLowerLimit != value)
                {
                    spaceCheckLowerLimit = value;
                    NotifyPropertyChanged("SpaceCheckLowerLimit");
                }
            }
        }

        //
        //----
        //.....** processCheckActive **
        //----
        public int ProcessCheckActive
        {
            get { return this.processCheckActive; }
            set
            {
                if (processCheckActive != value)
                {
                    processCheckActive = value;
                    NotifyPropertyChanged("ProcessCheckActive");
                }
            }
        }

        //
        //----
        //.....** processSelected **
        //----
        public string ProcessSelected
        {
            get { return this.processSelected; }
            set
            {
                if (processSelected != value)
                {
                    processSelected = value;
                    NotifyPropertyChanged("ProcessSelected");
                }
            }
        }

        //
        //----
        //.....** processUser **
        //----
        public string ProcessUser
        {
            get { return this.processUser; }
            set
            {
                if (processUser != value)
                {
                    processUser = value;
                    NotifyPropertyChanged("ProcessUser");
                }
            }
        }

        //
        //----
        //.....** processPWD **
        //----
        public string ProcessPWD
        {
            get { return this.processPWD; }
            set
            {
                if (processPWD != value)
                {
                    processPWD = value;
                    NotifyPropertyChanged("ProcessPWD");
                }
            }
        }

        //
        //----
        //.....** processDomain **
        //----
        public string ProcessDomain
        {
            get { return this.processDomain; }
            set
            {
                if (processDomain != value)
                {
                    processDomain = value;
                    NotifyPropertyChanged("ProcessDomain");
                }
            }
        }



        //
        //----
        //.....** ProcessList **
        //----
        public string ProcessList
        {
            // Lists the processes on itemHost afresh on every read.
            get { return GetProcessStringList(); }
        }

        //
        //----
        //.....** eventCheckActive **
        //----
        public int EventCheckActive
        {
            get { return this.eventCheckActive; }
            set
            {
                if (eventCheckActive != value)
                {
                    eventCheckActive = value;
                    NotifyPropertyChanged("EventCheckActive");
                }
            }
        }

        //
        //----
        //.....** eventCheckSystem **
        //----
        public int EventCheckSystem
        {
            get { return this.eventCheckSystem; }
            set
            {
                if (eventCheckSystem != value)
                {
                    eventCheckSystem = value;
                    NotifyPropertyChanged("EventCheckSystem");
                }
            }
        }

        //
        //----
        //.....** eventCheckApplication **
        //----
        public int EventCheckApplication
        {
            get { return this.eventCheckApplication; }
            set
            {
                if (eventCheckApplication != value)
                {
                    eventCheckApplication = value;
                    NotifyPropertyChanged("EventCheckApplication");
                }
            }
        }

        //
        //----
        //.....** eventCheckError **
        //----
        public int EventCheckError
        {
            get { return this.eventCheckError; }
            set
            {
                if (eventCheckError != value)
                {
                    eventCheckError = value;
                    NotifyPropertyChanged("EventCheckError");
                }
            }
        }

        //
        //----
        //.....** eventCheckWarning **
        //----
        public int EventCheckWarning
        {
            get { return this.eventCheckWarning; }
            set
            {
                if (eventCheckWarning != value)
                {
                    eventCheckWarning = value;
                    NotifyPropertyChanged("EventCheckWarning");
                }
            }
        }

        //
        //----
        //.....** eventCheckInformation **
        //----
        public int EventCheckInformation
        {
            get { return this.eventCheckInformation; }
            set
            {
                if (eventCheckInformation != value)
                {
                    eventCheckInformation = value;
                    NotifyPropertyChanged("EventCheckInformation");
                }
            }
        }

        //
        //----
        //.....** eventCheckAge **
        //----
        public int EventCheckAge
        {
            get { return this.eventCheckAge; }
            set
            {
                if (eventCheckAge != value)
                {
                    eventCheckAge = value;
                    NotifyPropertyChanged("EventCheckAge");
                }
            }
        }

        //
        //----
        //.....** eventSearchText **
        //----
        public string EventSearchText
        {
            get { return this.eventSearchText; }
            set
            {
                if (eventSearchText != value)
                {
                    eventSearchText = value;
                    NotifyPropertyChanged("EventSearchText");
                }
            }
        }

        //
        //----
        //.....** eventUser **
        //----
        public string EventUser
        {
            get { return this.eventUser; }
            set
            {
                if (eventUser != value)
                {
                    eventUser = value;
                    NotifyPropertyChanged("EventUser");
                }
            }
        }

        //
        //----
        //.....** eventPWD **
        //----
        public string EventPWD
        {
            get { return this.eventPWD; }
            set
            {
                if (eventPWD != value)
                {
                    eventPWD = value;
                    NotifyPropertyChanged("EventPWD");
                }
            }
        }

        //
        //----
        //.....** eventDomain **
        //----
        public string EventDomain
        {
            get { return this.eventDomain; }
            set
            {
                if (eventDomain != value)
                {
                    eventDomain = value;
                    NotifyPropertyChanged("EventDomain");
                }
            }
        }

        //
        //----
        //.....** itemMultiSQLActive **
        //----
        public int ItemMultiSQLActive
        {
            get { return this.itemMultiSQLActive; }
            set
            {
                if (itemMultiSQLActive != value)
                {
                    itemMultiSQLActive = value;
                    NotifyPropertyChanged("ItemMultiSQLActive");
                }
            }
        }

        //
        //----
        //.....** itemMulti1 **
        //----
        public int ItemMulti1
        {
            get { return this.itemMulti1; }
            set
            {
                if (itemMulti1 != value)
                {
                    itemMulti1 = value;
                    NotifyPropertyChanged("ItemMulti1");
                }
            }
        }

        //
        //----
        //.....** ItemMultiSQLPort1 **
        //----
        public Int32 ItemMultiSQLPort1
        {
            get { return this.itemMultiSQLPort1; }
            set
            {
                if (itemMultiSQLPort1 != value)
                {
                    itemMultiSQLPort1 = value;
                    NotifyPropertyChanged("ItemMultiSQLPort1");
                }
            }
        }

        //
        //----
        //.....** ItemMultiDataBase1 **
        //----
        public int ItemMultiDataBase1
        {
            get { return this.itemMultiDataBase1; }
            set
            {
                if (itemMultiDataBase1 != value)
                {
                    itemMultiDataBase1 = value;
                    NotifyPropertyChanged("ItemMultiDataBase1");
                }
            }
        }

        //
        //----
        //.....** ItemMultiSQLQuery1 **
        //----
        public string ItemMultiSQLQuery1
        {
            get { return this.itemMultiSQLQuery1; }
            set
            {
                if (itemMultiSQLQuery1 != value)
                {
                    itemMultiSQLQuery1 = value;
                    NotifyPropertyChanged("ItemMultiSQLQuery1");
                }
            }
        }

        //
        //----
        //.....** ItemMultiSQLUser1 **
        //----
        public string ItemMultiSQLUser1
        {
            get { return this.itemMultiSQLUser1; }
            set
            {
                if (itemMultiSQLUser1 != value)
                {
                    itemMultiSQLUser1 = value;
                    NotifyPropertyChanged("ItemMultiSQLUser1");
                }
            }
        }

        //
        //----
        //.....** ItemMultiSQLPwd1 **
        //----
        public string ItemMultiSQLPwd1
        {
            get { return this.itemMultiSQLPwd1; }
            set
            {
                if (itemMultiSQLPwd1 != value)
                {
                    itemMultiSQLPwd1 = value;
                    NotifyPropertyChanged("ItemMultiSQLPwd1");
                }
            }
        }

        //
        //----
        //.....** ItemMultiSQLServerName1 **
        //----
        public string ItemMultiSQLServerName1
        {
            get { return this.itemMultiSQLServerName1; }
            set
            {
                if (itemMultiSQLServerName1 != value)
                {
                    itemMultiSQLServerName1 = value;
                    NotifyPropertyChanged("ItemMultiSQLServerName1");
                }
            }
        }

        //
        //----
        //.....** ItemMultiSQLDBName1 **
        //----
        public string ItemMultiSQLDBName1
        {
            get { return this.itemMultiSQLDBName1; }
            set
            {
                if (itemMultiSQLDBName1 != value)
                {
                    itemMultiSQLDBName1 = value;
                    NotifyPropertyChanged("ItemMultiSQLDBName1");
                }
            }
        }

        //
        //----
        //.....** ItemMultiSQLiteFile1 **
        //----
        public string ItemMultiSQLiteFile1
        {
            get { return this.itemMultiSQLiteFile1; }
            set
            {
                if (itemMultiSQLiteFile1 != value)
                {
                    itemMultiSQLiteFile1 = value;
                    NotifyPropertyChanged("ItemMultiSQLiteFile1");
                }
            }
        }

        //
        //----
        //.....** ItemMulti2 **
        //----
        public int ItemMulti2
        {
            get { return this.itemMulti2; }
            set
            {
                if (itemMulti2 != value)
                {
                    itemMulti2 = value;
                    NotifyPropertyChanged("ItemMulti2");
                }
            }
        }

        //
        //----
        //.....** ItemMultiSQLPort2 **
        //----
        public Int32 ItemMultiSQLPort2
        {
            get { return this.itemMultiSQLPort2; }
            set
            {
                if (itemMultiSQLPort2 != value)
                {
                    itemMultiSQLPort2 = value;
                    NotifyPropertyChanged("ItemMultiSQLPort2");
                }
            }
        }

        //
        //----
        //.....** ItemMultiDataBase2 **
        //----
        public int ItemMultiDataBase2
        {
            get { return this.itemMultiDataBase2; }
            set
            {
                if (itemMultiDataBase2 != value)
                {
                    itemMultiDataBase2 = value;
                    NotifyPropertyChanged("ItemMultiDataBase2");
                }
            }
        }

        //
        //----
        //.....** ItemMultiSQLQuery2 **
        //----
        public string ItemMultiSQLQuery2
        {
            get { return this.itemMultiSQLQuery2; }
            set
            {
                // During MultiSQLCheck this property holds the filled-in query until the template
                // is written back.
                if (itemMultiSQLQuery2 != value)
                {
                    itemMultiSQLQuery2 = value;
                    NotifyPropertyChanged("ItemMultiSQLQuery2");
                }
            }
        }

        //
        //----
        //.....** ItemMultiSQLUser2 **
        //----
        public string ItemMultiSQLUser2
        {
            get { return this.itemMultiSQLUser2; }
            set
            {
                if (itemMultiSQLUser2 != value)
                {
                    itemMultiSQLUser2 = value;
                    NotifyPropertyChanged("ItemMultiSQLUser2");
                }
            }
        }

        //
        //----
        //.....** ItemMultiSQLPwd2 **
        //----
        public string ItemMultiSQLPwd2
        {
            get { return this.itemMultiSQLPwd2; }
            set
            {
                if (itemMultiSQLPwd2 != value)
                {
                    itemMultiSQLPwd2 = value;
                    NotifyPropertyChanged("ItemMultiSQLPwd2");
                }
            }
        }

        //
        //----
        //.....** ItemMultiSQLServerName2 **
        //----
        public string ItemMultiSQLServerName2
        {
            get { return this.itemMultiSQLServerName2; }
            set
            {
                if (itemMultiSQLServerName2 != value)
                {
                    itemMultiSQLServerName2 = value;
                    NotifyPropertyChanged("ItemMultiSQLServerName2");
                }
            }
        }

        //
        //----
        //.....** ItemMultiSQLDBName2 **
        //----
        public string ItemMultiSQLDBName2
        {
            get { return this.itemMultiSQLDBName2; }
            set
            {
                if (itemMultiSQLDBName2 != value)
                {
                    itemMultiSQLDBName2 = value;
                    NotifyPropertyChanged("ItemMultiSQLDBName2");
                }
            }
        }

        //
        //----
        //.....** ItemMultiSQLiteFile2 **
        //----
        public string ItemMultiSQLiteFile2
        {
            get { return this.itemMultiSQLiteFile2; }
            set
            {
                if (itemMultiSQLiteFile2 != value)
                {
                    itemMultiSQLiteFile2 = value;
                    NotifyPropertyChanged("ItemMultiSQLiteFile2");
                }
            }
        }
        //
        //##########.
        //##########|
        //--- For later use (Gui)
        //----
        //.....** networkFilterName **
        //----
        public string NetworkFilterName
        {
            get { return this.networkFilterName; }
            set
            {
                if (networkFilterName != value)
                {
                    networkFilterName = value;
                    NotifyPropertyChanged("NetworkFilterName");
                }
            }
        }

        //
        //----
        //.....** networkFilterDomain **
        //----
        public string NetworkFilterDomain
        {
            get { return this.networkFilterDomain; }
            set
            {
                if (networkFilterDomain != value)
                {
                    networkFilterDomain = value;
                    NotifyPropertyChanged("NetworkFilterDomain");
                }
            }
        }
        //##########.
        //##########|
        //----
        //.....** vMWareActive **
        //----
        public int VMWareActive
        {
            get { return this.vMWareActive; }
            set
            {
                if (vMWareActive != value)
                {
                    vMWareActive = value;
                    NotifyPropertyChanged("VMWareActive");
                }
            }
        }

        //
        //----
        //.....** vMWareUser **
        //----
        public string VMWareUser
        {
            get { return this.vMWareUser; }
            set
            {
                if (vMWareUser != value)
                {
                    vMWareUser = value;
                    NotifyPropertyChanged("VMWareUser");
                }
            }
        }

        //
        //----
        //.....** vMWarePWD **
        //----
        public string VMWarePWD
        {
            get { return this.vMWarePWD; }
            set
            {
                if (vMWarePWD != value)
                {
                    vMWarePWD = value;
                    NotifyPropertyChanged("VMWarePWD");
                }
            }
        }

        //
        //----
        //.....** vMWareLimitUnit **
        //----
        public int VMWareLimitUnit
        {
            get { return this.vMWareLimitUnit; }
            set
            {
                if (vMWareLimitUnit != value)
                {
                    vMWareLimitUnit = value;
                    NotifyPropertyChanged("VMWareLimitUnit");
                }
            }
        }

        //
        //----
        //.....** vMWareLowerLimit **
        //----
        public int VMWareLowerLimit
        {
            get { return this.vMWareLowerLimit; }
            set
            {
                if (vMWareLowerLimit != value)
                {
                    vMWareLowerLimit = value;
                    NotifyPropertyChanged("VMWareLowerLimit");
                }
            }
        }

        //
        //----
        //.....** vMWareSelectedDS **
        //----
        public string VMWareSelectedDS
        {
            get { return this.vMWareSelectedDS; }
            set
            {
                if (vMWareSelectedDS != value)
                {
                    vMWareSelectedDS = value;
                    NotifyPropertyChanged("VMWareSelectedDS");
                }
            }
        }

        //
        //----
        //.....** vMWareTestResult **
        //----
        public string VMWareTestResult
        {
            get { return this.vMWareTestResult; }
            set
            {
                if (vMWareTestResult != value)
                {
                    vMWareTestResult = value;
                    NotifyPropertyChanged("VMWareTestResult");
                }
            }
        }

        //
        //----
        //.....** webActive **
        //----
        public int WebActive
        {
            get { return this.webActive; }
            set
            {
                if (webActive != value)
                {
                    webActive = value;
                    NotifyPropertyChanged("WebActive");
                }
            }
        }

        //
        //----
        //.....** webURL **
        //----
        public string WebURL
        {
            get { return this.webURL; }
            set
            {
                if (webURL != value)
                {
                    webURL = value;
                    NotifyPropertyChanged("WebURL");
                }
            }
        }

        //
        //----
        //.....** webResult **
        //----
        public string WebResult
        {
            get { return this.webResult; }
            set
            {
                if (webResult != value)
                {
                    webResult = value;
                    NotifyPropertyChanged("WebResult");
                }
            }
        }

        //
        //----
        //.....** webSearchTxt **
        //----
        public string WebSearchTxt
        {
            get { return this.webSearchTxt; }
            set
            {
                if (webSearchTxt != value)
                {
                    webSearchTxt = value;
                    NotifyPropertyChanged("WebSearchTxt");
                }
            }
        }

        //----
        //.....** #Validierung# **
        //----
        public override string Error
        {
            // Returns the same fixed text whatever the item's state; the per-field checks are in
            // the indexer below.
            get { return "ERROR_1"; }
        }

        //
        //----
        //.....** this[] **
        //----
        public override string this[string columnName]
        {
            get
            {
                // Validation by property name: only ItemName is checked, and an empty string means
                // valid. Example: an empty name yields "Must not be empty".
                string notigkeit = string.Empty;

                if (columnName == "ItemName")
                {
                    if (this.itemName == string.Empty || this.itemName == null)
                    {
                        notigkeit = "Must not be empty";
                    }
                }

                return notigkeit;
            }

        }
    }
}
