/*
 * Exercises Item_'s alert paths end to end: mail through a loopback SMTP server whose deliveries
 * land in a maildir, web calls checked against a web server's log, running a script as a file
 * alert, and log rows in the database. It also covers DBQuery calls for logs, general settings,
 * licensing, network, SMTP, form position and item rows. Each test calls TestEnv's Init from the
 * constructor. Helpers such as Save, Boxes, Log, SysLog, Query, Exec, Env, Dir and WaitFor come
 * from TestEnv through the static import.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Moses;
using Xunit;
using static TestEnv;

public class AlertTests
{
    public AlertTests() { Init(); }

    // the mails the loopback SMTP server received whose subject contains the text, as raw text
    private static List<string> Mails(string subject)
    {
        // Reads each delivered mail in the maildir's "new" folder and keeps those whose Subject
        // header contains the text. A subject that is the start of a longer one would also match.
        return Directory.GetFiles(Path.Combine(Env("MOSES_MAILDIR"), "new")).Select(File.ReadAllText)
            .Where(m => m.Contains("Subject: " + subject)).ToList();
    }

    private static Item_ TxtItem(string name, string search)
    {
        // The file holds "service state: OK", so the search "state: OK" succeeds (code 11) and
        // "state: FAILED" fails (code 12).
        string file = Path.Combine(Dir, "alert.txt");
        File.WriteAllText(file, "service state: OK\n");
        return Save(new Item_ { ItemName = name, ItemHost = "host7", ItemDesc = "nightly job", TxtCheckActive = 1, TxtFileSearch = file, TxtTextSearch = search });
    }

    [Fact]
    public void MailAlertGoesToTheItemsAddressWithPatternsReplaced()
    {
        Item_ item = TxtItem("mail txt", "state: OK");
        item.AlertMail = 1;
        item.ItemEmail = "ops@localhost";
        item.EmailSubject = "Alert $Name on $Host";
        item.EmailBody = "Job: $Desc";
        // $Name, $Host and $Desc in the subject and body are replaced with the item's name, host
        // and description.
        item.TxtCheck(false);
        Assert.Equal(11, item.ItemErrCode);
        string mail = Mails("Alert mail txt on host7").Single();
        Assert.Contains("To: ops@localhost", mail);
        Assert.Contains("Job: nightly job", mail);
        // A new host gives a mail with the new subject, so the patterns are filled in again on
        // each check.
        item.ItemHost = "host8";
        item.TxtCheck(false);
        Assert.Single(Mails("Alert mail txt on host8"));
    }


    [Fact]
    public void MailWithoutAddressGoesToTheSMTPRecipientAndSQLResultsAreAttached()
    {
        string db = Path.Combine(Dir, "alertjobs.db");
        File.Delete(db);
        Exec("CREATE TABLE t (name VARCHAR); INSERT INTO t VALUES ('late job');", db);
        // Kind 2 is SQLite. There is no ItemEmail, so the mail goes to the SMTP recipient.
        // AlertTrigger is left unset, and the non-empty result gives code 8.
        Item_ item = Save(new Item_ { ItemName = "sql mail", ItemSQLActive = 1, ItemDataBase = 2, ItemSQLiteFile = db, ItemSQLQuery = "SELECT name FROM t", AlertMail = 1 });
        item.SQLCheck();
        Assert.Equal(8, item.ItemErrCode);
        // The subject pattern "$Name: SQLite Check" becomes "sql mail: SQLite Check".
        string mail = Mails("sql mail: SQLite Check").Single();
        Assert.Contains("To: admin@localhost", mail);
        Assert.Contains("filename=\"sql mail.csv\"", mail);
        // The attachment is the CSV named after the item, in Base64, byte for byte as written in
        // Dir.
        Assert.Contains(Convert.ToBase64String(File.ReadAllBytes(Path.Combine(Dir, "sql mail.csv"))), mail);
    }

    [Fact]
    public void TriggerOnChangeMailsOnlyWhenTheCodeChangesWithOldAndNewStatus()
    {
        // AlertTrigger 2 mails only on a change of code. A first successful ping sends nothing.
        Item_ item = Save(new Item_ { ItemName = "trigger ping", ItemHost = "127.0.0.1", ItemPingActive = 1, PingSend = 1, PingRespond = 1, AlertMail = 1, AlertTrigger = 2 });
        item.PingCheck(false);
        Assert.Empty(Mails("Moses: trigger ping"));
        item.PingRespond = 2;
        // Two failing checks in a row give a single mail, because the second one leaves the code
        // unchanged.
        item.PingCheck(false);
        item.PingCheck(false);
        string mail = Mails("Moses: trigger ping").Single();
        Assert.Contains("Old Status: Ping successful\nNew Status:  Too little ping responses", mail.Replace("\r", ""));
    }

    [Fact]
    public void AnSMTPServerThatIsDownAnswersTheErrorBoxAndWritesSysLog()
    {
        Item_ item = TxtItem("mail down", "state: OK");
        item.AlertMail = 1;
        SMTP_ smtp = SMTP_.GetInstance();
        int port = smtp.Port;
        // Port 1 makes sending fail. The shared SMTP_ singleton's port is restored in finally so
        // later tests can mail.
        smtp.Port = 1;
        try
        {
            Assert.StartsWith("Mail-Error: Error sending e-mail to admin@localhost", Boxes(() => item.TxtCheck(false)).Single());
        }
        finally
        {
            smtp.Port = port;
        }
        Assert.Contains("Error sending e-mail to admin@localhost", SysLog());
    }

    [Fact]
    public void WebAlertCallsTheURLWithTheNameReplaced()
    {
        File.WriteAllText(Path.Combine(Env("MOSES_WEB_ROOT"), "alert.html"), "ok");
        Item_ item = TxtItem("webalert", "state: OK");
        item.AlertWeb = 1;
        item.ItemURL = "http://127.0.0.1:" + Env("MOSES_WEB_PORT") + "/alert.html?item=$Name";
        // on its own thread: an alert call that waits for a free connection must not stop the test
        System.Threading.Tasks.Task.Run(() => { for (int i = 0; i < 3; i++) item.TxtCheck(false); });
        // The trailing space in the pattern ends the request target, so only calls for exactly
        // "item=webalert" are counted.
        Func<int> calls = () => File.ReadAllLines(Env("MOSES_WEB_LOG")).Count(l => l.Contains("GET /alert.html?item=webalert "));
        Assert.True(WaitFor(() => calls() == 3, 10), calls() + " calls");
    }

    [Fact]
    public void FileAlertRunsTheItemsFile()
    {
        string marker = Path.Combine(Dir, "alert-ran.txt"), script = Path.Combine(Dir, "alert.sh");
        File.Delete(marker);
        File.WriteAllText(script, "#!/bin/sh\necho ran > '" + marker + "'\n");
        // The shell script needs execute permission before Moses can start it.
        System.Diagnostics.Process.Start("chmod", "+x '" + script + "'").WaitForExit();
        Item_ item = TxtItem("file alert", "state: FAILED");
        item.AlertFile = 1;
        // With AlertTrigger 1, it is the failed search (code 12) that runs the file.
        item.AlertTrigger = 1;
        item.ItemFileURL = script;
        item.TxtCheck(false);
        Assert.Equal(12, item.ItemErrCode);
        // Polls for up to 10 seconds because the script's completion is not awaited.
        Assert.True(WaitFor(() => File.Exists(marker), 10));
    }

    [Fact]
    public void LogWritesSuccessAndErrorRowsAsAskedAndUsesAlertLogTxt()
    {
        Item_ item = TxtItem("log rows", "state: OK");
        item.LogErr = 1;
        item.TxtCheck(false);
        item.TxtTextSearch = "missing";
        item.TxtCheck(false);
        // Only LogErr is set, so the successful first check writes nothing and only the failure
        // appears.
        Assert.Equal(new[] { "NOT FOUND: Text \"missing\" in file " + item.TxtFileSearch }, Log("log rows"));

        item.LogSuc = 1;
        // AlertLogTxt replaces the default success text, with the same pattern replacement as
        // mails.
        item.AlertLogTxt = "$Name on $Host: $Desc";
        item.TxtTextSearch = "state: OK";
        item.TxtCheck(false);
        Assert.Equal("log rows on host7: nightly job", Log("log rows").Last());
    }

    [Fact]
    public void LogQueriesKeepOwnLogsApartLimitAndDelete()
    {
        DBQuery dbq = DBQuery.GetInstance();
        Save(new Item_ { ItemName = "own log", LogUseOwn = 1 });
        // A recursive CTE inserts rows 1 to 1005. Without the second argument LogGetDataSet
        // returns 1000 rows, and with true it returns all 1005.
        Exec("WITH RECURSIVE c(x) AS (SELECT 1 UNION ALL SELECT x + 1 FROM c WHERE x < 1005) " +
            "INSERT INTO T_Log SELECT '2026-01-01 00:00:00', 'own log', 'h', 'row ' || x FROM c;");
        Log_ log = Log_.GetInstance();
        log.LogMessageToDB("shared row", "shared log", "h");
        Assert.Equal(1000, dbq.LogGetDataSet("own log").Rows.Count);
        Assert.Equal(1005, dbq.LogGetDataSet("own log", true).Rows.Count);
        // The doubled quote stores the name own's log. Logging for it must not raise any box.
        Exec("INSERT INTO T_Item (ItemName, LogUseOwn) VALUES ('own''s log', 1);");
        DataTable shared = null;
        Assert.Empty(Boxes(() =>
        {
            log.LogMessageToDB("own row", "own's log", "h");
            // An empty name with true returns the shared log, which leaves out items that keep
            // their own log.
            shared = dbq.LogGetDataSet("", true);
        }));
        Assert.Contains(shared.Rows.Cast<DataRow>(), r => r["Name"].ToString() == "shared log");
        Assert.DoesNotContain(shared.Rows.Cast<DataRow>(), r => r["Name"].ToString() == "own log" || r["Name"].ToString() == "own's log");

        int refreshed = 0;
        LogRefreshHandler handler = () => refreshed++;
        log.EventLogRefresh += handler;
        // The handler counts EventLogRefresh raises. Exactly one is expected, while the shared
        // rows stay in DtLog.
        dbq.DeleteLog("IN ('own log'");
        log.EventLogRefresh -= handler;
        Assert.Equal(1, refreshed);
        Assert.Empty(Log("own log"));
        Assert.Contains(log.DtLog.Rows.Cast<DataRow>(), r => r["Name"].ToString() == "shared log");

        log.LogMessageToStatLogDB("disk item", "h", 500, 120);
        DataRow stat = dbq.GetItemListFromLogStorage("disk item").Rows.Cast<DataRow>().Single();
        // SQLite hands integers back as long, hence 500L and 120L.
        Assert.Equal(new object[] { 500L, 120L }, new[] { stat["SpaceTotalAvailable"], stat["SpaceFreeAvailable"] });
    }

    [Fact]
    public void SettingsCallsRoundTrip()
    {
        DBQuery dbq = DBQuery.GetInstance();
        General_ general = General_.GetInstance();
        general.BackupPath = "/var/backup";
        dbq.DeleteGeneral(General_.GeneralName);
        dbq.InsertGeneral(general, General_.GeneralName);
        dbq.SaveFilterData(true, "web*");
        DataRow row = dbq.ReadGeneral(General_.GeneralName).Rows.Cast<DataRow>().Single();
        // The bool passed to SaveFilterData is stored as 1L.
        Assert.Equal(new object[] { "/var/backup", 1L, "web*" }, new[] { row["BackupPath"], row["ActiveOnlyFilter"], row["FilterPattern"] });

        Assert.False(dbq.ProgramIsLicensed());
        dbq.SetLicenseFlag();
        Assert.True(dbq.ProgramIsLicensed());

        dbq.DeleteNetwork();
        dbq.InsertNetwork(new Network_ { User = "netuser", Password = "netpw" });
        Assert.Equal("netuser", dbq.ReadNetwork().Rows[0]["User"]);
        Assert.Equal((long)SMTP_.GetInstance().Port, dbq.ReadSMTP().Rows[0]["Port"]);

        Exec("INSERT INTO T_FrmPosition VALUES ('FrmMoses', 0, 0, 0, 0);");
        // SaveMosesFormPos takes width, height, x, y, while LoadMosesFormPos returns x, y, width,
        // height.
        dbq.SaveMosesFormPos(800, 600, 10, 20, "FrmMoses");
        int x = 0, y = 0, w = 0, h = 0;
        dbq.LoadMosesFormPos(ref x, ref y, ref w, ref h, "FrmMoses");
        Assert.Equal(new[] { 10, 20, 800, 600 }, new[] { x, y, w, h });
    }

    [Fact]
    public void ItemRowCallsActivateDuplicateAndDelete()
    {
        DBQuery dbq = DBQuery.GetInstance();
        Item_ item = Save(new Item_ { ItemName = "row calls", ItemDesc = "router", FTPPassword = "ftp secret", ItemSQLPwd = "sql secret" });
        Func<long> active = () => (long)Query("SELECT ItemActive FROM T_Item WHERE ItemName = 'row calls'").Rows[0][0];
        dbq.ItemDeactivate(item);
        Assert.Equal(0, active());
        dbq.ItemActivate(item);
        Assert.Equal(1, active());
        dbq.ItemDeactivateAll();
        Assert.Equal(0L, Query("SELECT MAX(ItemActive) FROM T_Item").Rows[0][0]);
        dbq.ItemActivateAll();
        Assert.Equal(1L, Query("SELECT MIN(ItemActive) FROM T_Item").Rows[0][0]);

        // The copy's name is the original followed by two spaces and more text, which the LIKE
        // pattern finds.
        new Item_("row calls").Dublicate();
        string copyName = (string)Query("SELECT ItemName FROM T_Item WHERE ItemName LIKE 'row calls  %'").Rows.Cast<DataRow>().Single()[0];
        Item_ copy = null;
        Assert.Empty(Boxes(() => copy = new Item_(copyName)));
        // Loading the copy raises no box and keeps the description and both passwords.
        Assert.Equal(new[] { "router", "ftp secret", "sql secret" }, new[] { copy.ItemDesc, copy.FTPPassword, copy.ItemSQLPwd });
        Assert.True(dbq.DeleteItem(item));
        Assert.Empty(Query("SELECT * FROM T_Item WHERE ItemName = 'row calls'").Rows);
    }
}
