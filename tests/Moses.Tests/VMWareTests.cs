/*
 * Tests the VMWare datastore check of Item_ against a vCenter endpoint whose port and credentials
 * come from environment variables and whose datastore root reports this machine's root filesystem.
 * Items are saved through Save, then checked either by their timer, reading ItemErrCode and T_Log,
 * or directly through VMWareProvider_ and VMWareCheckDataStore in test mode.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Moses;
using Xunit;
using static TestEnv;

public class VMWareTests
{
    private const long GB = 1024L * 1024L * 1024L;

    public VMWareTests() { Init(); }

    private static Item_ VMWareItem(string name, int limit, int unit, string pwd = null)
    {
        // The tests need exactly one log line, so the item must log once during the wait and not
        // again before the assertion.
        return Save(new Item_ { ItemName = name, ItemHost = "http://127.0.0.1:" + Env("MOSES_VCENTER_PORT"), VMWareActive = 1,
            VMWareUser = Env("MOSES_VCENTER_USER"), VMWarePWD = pwd ?? Env("MOSES_VCENTER_PWD"), VMWareSelectedDS = "root",
            VMWareLowerLimit = limit, VMWareLimitUnit = unit, ItemInterval = 60, ItemTimeUnit = 0, LogSuc = 1, LogErr = 1 });
    }

    // limit in GB (unit 0) or percent (1) set 1 below or 1 above the root filesystem's free space
    [Theory]
    [InlineData(0, -1, 100)]
    [InlineData(0, 1, 101)]
    [InlineData(1, -1, 100)]
    [InlineData(1, 1, 101)]
    public void StartedItemComparesTheRootDatastoreWithItsLimit(int unit, int offset, int code)
    {
        DriveInfo root = new DriveInfo("/");
        // Long division truncates free and total space to whole GB before the percent is formed:
        // 37.6 GB free of 100.9 GB gives 37 GB, or 100.0 * 37 / 100 = 37 percent.
        double free = unit == 0 ? root.AvailableFreeSpace / GB : 100.0 * (root.AvailableFreeSpace / GB) / (root.TotalSize / GB);
        // A margin of one unit keeps the expected result stable if free space shifts: with 37
        // free, offset -1 gives limit 36 (code 100, ">="), offset +1 gives 38 (code 101, "<"); the
        // lower limit is clamped at 0.
        int limit = offset < 0 ? (int)Math.Max(0, Math.Floor(free) - 1) : (int)Math.Ceiling(free) + 1;
        Item_ item = VMWareItem("vmware " + unit + " " + code, limit, unit);
        item.TimerStart();
        Assert.True(WaitFor(() => Log(item.ItemName).Count > 0));
        item.TimerStop();
        Assert.Equal(code, item.ItemErrCode);
        Assert.StartsWith("VMWare disk space " + (code == 100 ? ">=" : "<") + " lower limit - Host: " + item.ItemHost + " - Datastore: root", Log(item.ItemName).Single());
    }

    [Fact]
    public void TestModeSetsTheResultText()
    {
        Item_ item = VMWareItem("vmware test", 0, 0);
        DataTable stores = VMWareProvider_.GetInstance().GetDataStoreInfo(item);
        // Column 1 holds the total size in whole GB, truncated the same way.
        Assert.Contains(stores.Rows.Cast<DataRow>(), r => r[0].ToString() == "root" && Convert.ToInt64(r[1]) == new DriveInfo("/").TotalSize / GB);
        // Test mode writes its verdict to VMWareTestResult; on this machine limit 0 is met and a
        // million GB is not.
        item.VMWareCheckDataStore(stores, true);
        Assert.Equal("Limits okay", item.VMWareTestResult);
        item.VMWareLowerLimit = 1000000;
        item.VMWareCheckDataStore(stores, true);
        Assert.Equal("Free space is below limit!", item.VMWareTestResult);
    }

    [Fact]
    public void AWrongPasswordAnswersTheErrorBoxAndGivesNoDatastore()
    {
        Item_ item = VMWareItem("vmware wrong pwd", 0, 0, "wrong");
        DataTable stores = null;
        // A wrong password answers one box, still returns an empty table rather than null, and
        // writes the error to SysLog.txt.
        Assert.StartsWith("VMWare Error: Datastores of " + item.ItemHost + " could not be read", Boxes(() => stores = VMWareProvider_.GetInstance().GetDataStoreInfo(item)).Single());
        Assert.Empty(stores.Rows);
        Assert.Contains("VMWare Error: ", SysLog());
    }
}
