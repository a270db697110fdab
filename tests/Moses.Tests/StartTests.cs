/*
 * Exercises the program end to end through its database and settings file: a started Moses.exe
 * upgrading an old-schema database, saving and editing items through Item_, quotes in names and
 * passwords, and the boxes answered for a broken or missing Settings.xml. Results are read back
 * from Moses.db over separate connections with Query, and boxes are caught with Boxes, so each
 * expected box must appear exactly once. Init builds the database only for the first test; later
 * tests share it, so item names differ across tests.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Moses;
using Xunit;
using static TestEnv;

public class StartTests
{
    public StartTests() { Init(); }

    [Fact]
    public void StartUpdatesAnOldDatabaseAndRunsItsPingItem()
    {
        // A private folder keeps the started process away from the shared Moses.db and
        // Settings.xml that the other tests use.
        string dir = Path.Combine(Path.GetTempPath(), "moses-start-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // Copies the program's files but leaves out every file whose name starts with Moses.db and
        // the log, so the process starts from the database built below.
        foreach (string file in Directory.GetFiles(Dir).Where(f => !Path.GetFileName(f).StartsWith("Moses.db") && !f.EndsWith("SysLog.txt")))
            File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
        string db = Path.Combine(dir, "Moses.db");
        Exec(File.ReadAllText(Path.Combine(Dir, "Moses.sql")), db);
        // Turns the fresh schema into an older one: drops twelve item columns, removes error codes
        // 110 and up, marks version 1.03, and adds a loopback ping item with LogSuc set so
        // successful pings reach T_Log.
        Exec(string.Concat("ServiceUser ServicePWD ServiceDomain ProcessUser ProcessPWD ProcessDomain EventUser EventPWD EventDomain WebURL WebActive WebSearchTxt"
                .Split(' ').Select(c => "ALTER TABLE T_Item DROP COLUMN " + c + ";")) +
            "DELETE FROM T_ErrCode WHERE ErrCode >= 110; UPDATE T_General SET VersionNbr='1.03';" +
            "INSERT INTO T_Item (ItemName, ItemHost, ItemPingActive, ItemInterval, ItemTimeUnit, LogSuc) VALUES ('start ping', '127.0.0.1', 1, 1, 0, 1);", db);
        string settings = Path.Combine(dir, "Settings.xml");
        // DoDBUpdate 1 with versions 1.03 and 1.06 is the state the assertions after the run
        // expect to find updated.
        File.WriteAllText(settings, "<Settings><DoDBUpdate>1</DoDBUpdate><CurrentVersionNbr>1.03</CurrentVersionNbr><NewVersionNbr>1.06</NewVersionNbr></Settings>");

        Process moses = Process.Start(new ProcessStartInfo("mono", "Moses.exe") { WorkingDirectory = dir, UseShellExecute = false });
        try
        {
            // Two successful pings, not one, show the item's timer keeps running after the update;
            // the process is killed even when the 60 seconds run out first.
            Assert.True(WaitFor(() => Query("SELECT * FROM T_Log WHERE Desc='Ping successful'", db).Rows.Count >= 2, 60));
        }
        finally
        {
            moses.Kill();
        }
        // The flag is reset, the version raised, codes 110 to 112 restored and all twelve dropped
        // columns added back.
        Assert.Contains("<DoDBUpdate>0</DoDBUpdate>", File.ReadAllText(settings));
        Assert.Equal("1.06", Query("SELECT VersionNbr FROM T_General", db).Rows[0][0]);
        Assert.Equal(3, Query("SELECT * FROM T_ErrCode WHERE ErrCode IN (110, 111, 112)", db).Rows.Count);
        Assert.Equal(12, Query("SELECT * FROM pragma_table_info('T_Item') WHERE name IN ('ServiceUser','ProcessPWD','EventDomain','WebURL','WebActive','WebSearchTxt','ServicePWD','ServiceDomain','ProcessUser','ProcessDomain','EventUser','EventPWD')", db).Rows.Count);
        // Runs only when every assertion passed, so after a failure the folder stays in place.
        Directory.Delete(dir, true);
    }

    [Fact]
    public void SaveObjectDataKeepsPasswordsRefusesATakenNameAndEditsInPlace()
    {
        // A new item is saved with true, as the later edit of an existing one passes false; the
        // stored FTPPassword must differ from the plain text given.
        Assert.True(new Item_ { ItemName = "store item", FTPPassword = "ftp pw", ItemSQLPwd = "sql:pw", ItemMultiSQLPwd2 = "multi", VMWarePWD = "vm" }.SaveObjectData(true, false));
        Assert.NotEqual("ftp pw", Query("SELECT FTPPassword FROM T_Item WHERE ItemName='store item'").Rows[0][0]);
        ItemList_ list = ItemList_.GetInstance();
        list.AddItems();
        Item_ item = list.ItemObjectList.Cast<Item_>().Single(i => i.ItemName == "store item");
        // Loading through ItemList_ gives back all four passwords as plain text, including one
        // that contains a colon.
        Assert.Equal(new[] { "ftp pw", "sql:pw", "multi", "vm" }, new[] { item.FTPPassword, item.ItemSQLPwd, item.ItemMultiSQLPwd2, item.VMWarePWD });

        bool saved = true;
        // A second new item with a taken name answers exactly one error box and returns false.
        Assert.Equal(new[] { "Error: This Name is already used by another item" },
            Boxes(() => saved = new Item_ { ItemName = "store item" }.SaveObjectData(true, false)));
        Assert.False(saved);

        item.ItemDesc = "edited";
        // Saving the loaded item with false updates its row: one row remains, the in-memory
        // password stays plain, and reloading still reads the same password.
        Assert.True(item.SaveObjectData(false, false));
        Assert.Equal("ftp pw", item.FTPPassword);
        DataTable rows = Query("SELECT ItemDesc, FTPPassword FROM T_Item WHERE ItemName='store item'");
        Assert.Equal(1, rows.Rows.Count);
        Assert.Equal("edited", rows.Rows[0][0]);
        Assert.Equal("ftp pw", new Item_("store item").FTPPassword);
    }

    [Fact]
    public void AnItemWithQuotesIsSavedCheckedAndLogged()
    {
        // Quotes in the name, description and password must pass through saving, the ping check
        // and logging without any box.
        Item_ item = new Item_ { ItemName = "bob's ping", ItemHost = "127.0.0.1", ItemDesc = "it's", ItemPingActive = 1, LogSuc = 1, FTPPassword = "pa'ss" };
        Assert.Empty(Boxes(() =>
        {
            Assert.True(item.SaveObjectData(true, false));
            item.PingCheck(false);
        }));
        // Saving leaves the in-memory name as given; the query below doubles the quote as an SQL
        // literal needs.
        Assert.Equal("bob's ping", item.ItemName);
        DataTable rows = Query("SELECT ItemDesc, ItemErrCodeSaved FROM T_Item WHERE ItemName='bob''s ping'");
        Assert.Equal(new object[] { "it's", 40L }, rows.Rows.Cast<DataRow>().Single().ItemArray);
        Assert.Equal("pa'ss", new Item_("bob's ping").FTPPassword);
        // LogGetDataSet with the quoted name finds exactly one log line, the successful ping.
        Assert.Equal("Ping successful", DBQuery.GetInstance().LogGetDataSet("bob's ping").Rows.Cast<DataRow>().Single()["Desc"]);
    }

    [Fact]
    public void ABadOrMissingSettingsFileAnswersOneBoxAndTheStartGoesOn()
    {
        XmlHandler_ xmlH = XmlHandler_.GetInstance();
        // The shared Settings.xml is kept and written back in finally, because the other tests use
        // the same folder.
        string settings = Path.Combine(Dir, "Settings.xml"), kept = File.ReadAllText(settings);
        try
        {
            File.WriteAllText(settings, "<Settings><DoDBUpdate>yes</DoDBUpdate></Settings>");
            // An unreadable DoDBUpdate value answers one box.
            Assert.StartsWith("Error: XML file Error", Boxes(xmlH.SetDBUpdateFlagFromXML).Single());
            File.Delete(settings);
            // With the file deleted, each reader answers one box and the version reader returns an
            // empty string.
            Assert.StartsWith("XML-Error: ERROR initializing InitXMLReader", Boxes(xmlH.SetDBUpdateFlagFromXML).Single());
            string version = null;
            Assert.Single(Boxes(() => version = xmlH.GetCurrentVersionNbrFromXML()));
            Assert.Equal("", version);
        }
        finally
        {
            File.WriteAllText(settings, kept);
        }
        // None of the failed reads left the update flag set.
        Assert.Equal(0, GlobalSettings_.GetInstance().DoDBUpdate);
    }
}
