/*
 * Runs each kind of check on Item_ against local services and files: ping, text in a file, FTP
 * listing, file search, web content, the event log and services. It also checks the hourly
 * scheduler and the repeating timer. Most tests set fields, run a check with false (silent) or
 * true (answers in a box) and compare ItemErrCode, the logged rows, the boxes or the system log.
 * Helpers such as Save, Log, Boxes, SysLog, Query, Env, Dir and WaitFor come from TestEnv, and the
 * constructor calls its Init first.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using Moses;
using Xunit;
using static TestEnv;

public class ChecksTests
{
    public ChecksTests() { Init(); }

    [Fact]
    public void PingOfThisMachineSucceedsAndLogs()
    {
        Item_ item = Save(new Item_ { ItemName = "ping ok", ItemHost = "127.0.0.1", ItemPingActive = 1, LogSuc = 1 });
        item.PingCheck(false);
        Assert.Equal(40, item.ItemErrCode);
        Assert.Equal(new[] { "Ping successful" }, Log("ping ok"));
        // With true the result is shown in a box rather than only setting the code.
        Assert.Equal(new[] { "Ping Result: Ping successful" }, Boxes(() => item.PingCheck(true)));
    }

    [Fact]
    public void PingOfAnUnknownHostOrWithTooFewRepliesFails()
    {
        Item_ item = Save(new Item_ { ItemName = "ping unknown", ItemHost = "no-such-host.invalid", ItemPingActive = 1, LogErr = 1 });
        item.PingCheck(false);
        Assert.Equal(2, item.ItemErrCode);
        Assert.Contains("ItemHost=no-such-host.invalid", SysLog());

        // One ping is sent but two replies are required, so at most one of two can succeed and the
        // code is 5.
        item = Save(new Item_ { ItemName = "ping few", ItemHost = "127.0.0.1", ItemPingActive = 1, PingSend = 1, PingRespond = 2, LogErr = 1 });
        item.PingCheck(false);
        Assert.Equal(5, item.ItemErrCode);
        Assert.Contains("Only 1 out of 2 pings succeeded", Log("ping few").Single());
    }

    [Fact]
    public void TextInFileFindsWordsWithAndOr()
    {
        string file = Path.Combine(Dir, "txtcheck.txt");
        File.WriteAllText(file, "first line Alpha\nsecond line beta\n");
        Item_ item = Save(new Item_ { ItemName = "txt", TxtCheckActive = 1, TxtFileSearch = file, TxtTextSearch = "alpha", LogSuc = 1, LogErr = 1 });
        item.TxtCheck(false);
        // The match ignores case: "alpha" finds "Alpha".
        Assert.Equal(11, item.ItemErrCode);
        item.TxtTextSearch = "alpha && gamma";
        item.TxtCheck(false);
        // With && every word must occur. "gamma" is absent, so the check fails with 12.
        Assert.Equal(12, item.ItemErrCode);
        item.TxtTextSearch = "alpha && beta";
        item.TxtCheck(false);
        Assert.Equal(11, item.ItemErrCode);
        item.TxtTextSearch = "gamma || beta";
        item.TxtCheck(false);
        Assert.Equal(11, item.ItemErrCode);
        // Index 1 is the second row, the failure, because the first check's success was logged
        // too.
        Assert.Equal("NOT FOUND: Text \"alpha && gamma\" in file " + file, Log("txt")[1]);

        item.TxtTextSearch = "alpha && beta || gamma";
        // Mixing && and || is refused with a box.
        Assert.Contains("Check Text: Enter either \"&&\" or \"||\" expression. Both of them is not supported!", Boxes(() => item.TxtCheck(true)));
    }

    [Fact]
    public void TextInAMissingFileLogsTheMissingFile()
    {
        Item_ item = Save(new Item_ { ItemName = "txt missing", TxtCheckActive = 1, TxtFileSearch = Path.Combine(Dir, "nothere.txt"), TxtTextSearch = "x" });
        item.TxtCheck(false);
        Assert.Contains("ERROR - File: " + Path.Combine(Dir, "nothere.txt") + " does not exist", Log("txt missing"));
        // Error code 13's text in T_ErrCode describes the missing file.
        Assert.Contains("File does not exist", Query("SELECT ErrText FROM T_ErrCode WHERE ErrCode=13").Rows[0][0].ToString());
    }

    [Fact]
    public void FTPCheckListsMatchesAndFailsOnAWrongPassword()
    {
        string dir = Env("MOSES_FTP_DIR");
        File.WriteAllText(Path.Combine(dir, "report_2026.csv"), "a;b\n");
        File.WriteAllText(Path.Combine(dir, "other.txt"), "x");
        Directory.CreateDirectory(Path.Combine(dir, "archive"));
        // Only report_2026.csv contains "report". The other file and the archive folder must not
        // be listed.
        Item_ item = Save(new Item_ { ItemName = "ftp", FTPActive = 1, FTPServer = "127.0.0.1:" + Env("MOSES_FTP_PORT"), FTPUser = Env("MOSES_FTP_USER"),
            FTPPassword = Env("MOSES_FTP_PWD"), FTPSearchStr = "report", FTPPassiveMode = 1, LogSuc = 1, LogErr = 1 });
        item.FTPCheck(false);
        Assert.Equal(17, item.ItemErrCode);
        Assert.Equal("Search string found", item.FTPCheck(true));
        DataRow row = item.FTPdt.Rows.Cast<DataRow>().Single();
        Assert.Equal(new object[] { "report_2026.csv", "FILE", 1L }, new[] { row["Name"], row["Type"], row["Size"] });
        // Only the date part of the listed modify date is compared with the file's UTC write time.
        Assert.Equal(File.GetLastWriteTimeUtc(Path.Combine(dir, "report_2026.csv")).Date, DateTime.Parse(row["Modifydate"].ToString()).Date);

        item.FTPSearchStr = "invoice";
        item.FTPCheck(false);
        Assert.Equal(18, item.ItemErrCode);
        Assert.Equal("Search string not found", item.FTPCheck(true));

        item.FTPPassword = "wrong";
        item.FTPCheck(false);
        Assert.Equal(16, item.ItemErrCode);
        Assert.Equal("FTP Connection to " + item.FTPServer + " not successful", Log("ftp").Last());
    }

    [Fact]
    public void FileSearchNarrowsByNameSizeAndAttribute()
    {
        string root = Path.Combine(Dir, "searchtree");
        Directory.CreateDirectory(Path.Combine(root, "a", "deep"));
        Directory.CreateDirectory(Path.Combine(root, "b"));
        // big is 3000 bytes and small is 1 byte. readme.txt lacks ".log" and is never found.
        string big = Path.Combine(root, "a", "deep", "app.log"), small = Path.Combine(root, "b", "db.log");
        File.WriteAllText(big, new string('x', 3000));
        File.WriteAllText(small, "y");
        File.WriteAllText(Path.Combine(root, "b", "readme.txt"), "z");
        File.SetAttributes(small, FileAttributes.ReadOnly);
        Item_ item = Save(new Item_ { ItemName = "search", SearchFileActive = 1, SearchFileDir = root, SearchFileString = ".log", LogSuc = 1, LogErr = 1 });
        Func<string[]> found = () => { item.LoadFilesFromSearchDir(true); return item.DtSearchFile.Rows.Cast<DataRow>().Select(r => r["FileName"].ToString()).OrderBy(f => f).ToArray(); };

        Assert.Equal(new[] { big, small }, found());
        // 3000 bytes is more than 2 KB and 1 byte is not, so only big remains.
        item.SearchFileSizeKB = "2";
        Assert.Equal(new[] { big }, found());
        item.SearchFileSizeKB = "0";
        // Attribute 3 leaves only small, the file marked ReadOnly.
        item.SearchFileAttribute = 3;
        Assert.Equal(new[] { small }, found());

        item.LoadFilesFromSearchDir(false);
        Assert.Equal(30, item.ItemErrCode);
        // A silent search writes the found names to a CSV named after the item. Code 30 means
        // found and 31 means none.
        Assert.Equal(small, File.ReadAllLines(Path.Combine(Dir, "search.csv"))[0]);
        item.SearchFileString = "nothing";
        item.LoadFilesFromSearchDir(false);
        Assert.Equal(31, item.ItemErrCode);

        item.SearchFileDir = Path.Combine(root, "gone");
        item.LoadFilesFromSearchDir(false);
        // A missing directory is logged as an exception rather than as "none found".
        Assert.StartsWith("Exception during Search-File!", Log("search").Last());
    }

    [Fact]
    public void WebCheckFindsMissesAndFailsOnAClosedPort()
    {
        File.WriteAllText(Path.Combine(Env("MOSES_WEB_ROOT"), "status.html"), "<html>\nstatus: OK\nall good\n</html>\n");
        Item_ item = Save(new Item_ { ItemName = "web", WebActive = 1, WebURL = "http://127.0.0.1:" + Env("MOSES_WEB_PORT") + "/status.html", WebSearchTxt = "status: OK", LogSuc = 1, LogErr = 1 });
        string result = "";
        item.TestWebResponse(ref result, true);
        // With true the matching line is returned with a CRLF ending.
        Assert.Equal("status: OK\r\n", result);
        item.TestWebResponse(ref result, false);
        Assert.Equal(110, item.ItemErrCode);
        item.WebSearchTxt = "status: FAILED";
        item.TestWebResponse(ref result, false);
        Assert.Equal(111, item.ItemErrCode);

        // Binding to port 0 gets a free port. Stopping the listener leaves nothing listening
        // there, so the request fails with 112.
        TcpListener listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        int closedPort = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        item.WebURL = "http://127.0.0.1:" + closedPort + "/";
        item.TestWebResponse(ref result, false);
        Assert.Equal(112, item.ItemErrCode);
        Assert.StartsWith("Error occured\n\n", item.ItemErrMsg);
        Assert.Equal("Erorr/Exception for URL " + item.WebURL + " raised", Log("web").Last());
    }

    [Fact]
    public void EventCheckCountsErrorsAndWarningsOnlyWhenAsked()
    {
        // Writes one error and one warning under a test source in the Application log.
        if (!EventLog.SourceExists("MosesTest")) EventLog.CreateEventSource("MosesTest", "Application");
        EventLog.WriteEntry("MosesTest", "disk failure on volume 7", EventLogEntryType.Error);
        EventLog.WriteEntry("MosesTest", "low memory warning", EventLogEntryType.Warning);
        Item_ item = Save(new Item_ { ItemName = "event", ItemHost = ".", EventCheckActive = 1, EventCheckSystem = 0, EventCheckApplication = 1,
            EventSearchText = "disk failure", EventCheckAge = 1, LogSuc = 1, LogErr = 1 });
        item.EventCheck();
        Assert.Equal(70, item.ItemErrCode);
        item.EventSearchText = "low memory";
        item.EventCheck();
        // The warning is not counted by default, so searching for it gives 71.
        Assert.Equal(71, item.ItemErrCode);
        item.EventCheckWarning = 1;
        item.EventCheck();
        // Once EventCheckWarning is 1, warnings count too and the same search gives 70.
        Assert.Equal(70, item.ItemErrCode);
    }

    [Fact]
    public void AServiceCheckThatCannotReachTheHostAnswersABoxAndWritesSysLog()
    {
        Item_ item = Save(new Item_ { ItemName = "service", ItemHost = "127.0.0.1", ServiceCheckActive = 1, ServicesSelected = "cron", LogErr = 1 });
        // the timer runs ServiceCheck on a thread of its own
        Action serviceCheck = () => typeof(Item_).GetMethod("ServiceCheck", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(item, null);
        Assert.StartsWith("Error: Error in ServiceCheck-Method", Boxes(serviceCheck).Single());
        Assert.Contains("Error in ServiceCheck-Method", SysLog());
        // Assigning the code alone writes the log row asserted next.
        item.ItemErrCode = 15;
        Assert.Equal("NOT RUNNING Service: ", Log("service").Single());
    }

    private static string Schedule(DateTime time)
    {
        // 168 flags, one per hour of the week, with Monday first. (DayOfWeek + 6) % 7 turns Sunday
        // 0 into 6 and Monday 1 into 0. Wednesday 14:00 sets index 2 * 24 + 14 = 62.
        string[] flags = Enumerable.Repeat("0", 168).ToArray();
        flags[((int)time.DayOfWeek + 6) % 7 * 24 + time.Hour] = "1";
        return string.Join(";", flags);
    }

    [Fact]
    public void SchedulerRunsTheChecksOnlyInTheFlaggedHour()
    {
        Item_ item = Save(new Item_ { ItemName = "scheduled now", ItemInterval = 1, ItemTimeUnit = 0, SchedulerActive = 1, SchedulerSettings = Schedule(DateTime.Now) });
        item.TimerStart();
        item.TimerStop();
        // A check that ran within the flagged hour sets ItemLastCheck.
        Assert.NotEqual("", item.ItemLastCheck);

        item = Save(new Item_ { ItemName = "scheduled before", ItemInterval = 1, ItemTimeUnit = 0, SchedulerActive = 1, SchedulerSettings = Schedule(DateTime.Now.AddHours(-1)) });
        item.TimerStart();
        item.TimerStop();
        // Only the previous hour is flagged, so no check runs and ItemLastCheck stays empty.
        Assert.Equal("", item.ItemLastCheck);
    }

    [Fact]
    public void TimerRepeatsTheChecksAtTheItemsOrTheGeneralInterval()
    {
        Item_ item = Save(new Item_ { ItemName = "timer", ItemHost = "127.0.0.1", ItemPingActive = 1, PingSend = 1, PingRespond = 1, LogSuc = 1, ItemInterval = 1, ItemTimeUnit = 0 });
        item.TimerStart();
        string first = item.ItemLastCheck;
        // Three logged successes show the timer repeats rather than running once.
        Assert.True(WaitFor(() => Log("timer").Count >= 3));
        item.TimerStop();
        Assert.NotEqual(first, item.ItemLastCheck);

        General_ general = General_.GetInstance();
        general.Interval = 1;
        general.TimeUnit = 0;
        // With ItemTimeUnit 2 the item repeats at the general Interval and TimeUnit set just
        // above.
        item = Save(new Item_ { ItemName = "timer general", ItemTimeUnit = 2 });
        item.TimerStart();
        first = item.ItemLastCheck;
        Assert.True(WaitFor(() => item.ItemLastCheck != first, 5));
        item.TimerStop();
    }
}
