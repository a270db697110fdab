// Shared set-up of the Moses tests: a fresh Moses.db from Moses.sql in the program's folder, its
// connection opened as Program.Main opens it, T_SMTP pointing at the loopback SMTP server of tests/run,
// and a reader for the message boxes that Notify_ shows.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Moses;
using Xunit;

public static class TestEnv
{
    /// <summary>
    /// Every test class calls Init from its constructor, so this flag makes the set-up run once per
    /// test process.
    /// </summary>
    private static bool ready;

    public static string Dir
    {
        get { return AppDomain.CurrentDomain.BaseDirectory; }
    }

    public static string Env(string name)
    {
        return Environment.GetEnvironmentVariable(name) ?? "";
    }

    public static void Init()
    {
        if (ready) return;
        ready = true;
        // Relative paths, such as the Moses.sql and Settings.xml the program reads, then resolve
        // to the program's folder.
        Directory.SetCurrentDirectory(Dir);
        File.Delete(Path.Combine(Dir, "Moses.db"));
        File.Delete(Path.Combine(Dir, "SysLog.txt"));
        Exec(File.ReadAllText(Path.Combine(Dir, "Moses.sql")), Path.Combine(Dir, "Moses.db"));
        DBQuery dbq = DBQuery.GetInstance();
        Assert.True(dbq.OpenConnection());
        SMTP_ smtp = SMTP_.GetInstance();
        smtp.SMTPServer = "127.0.0.1";
        // Env returns "" when the variable is unset, so int.Parse throws and Init fails without
        // MOSES_SMTP_PORT.
        smtp.Port = int.Parse(Env("MOSES_SMTP_PORT"));
        // The SMTP row is deleted first so that T_SMTP holds only this one row.
        dbq.DeleteSMTP();
        dbq.InsertSMTP(smtp);
    }

    // runs SQL on a database file through a connection of its own, or on Moses.db through Moses' connection
    // (whose readers stay open and keep other writers out)
    public static void Exec(string sql, string dbFile = null)
    {
        if (dbFile == null)
        {
            new SQLiteCommand(sql, DBQuery.GetInstance().Con).ExecuteNonQuery();
            return;
        }
        using (SQLiteConnection con = new SQLiteConnection("Data Source=" + dbFile))
        {
            con.Open();
            new SQLiteCommand(sql, con).ExecuteNonQuery();
        }
    }

    public static DataTable Query(string sql, string dbFile = null)
    {
        using (SQLiteConnection con = new SQLiteConnection("Data Source=" + (dbFile ?? Path.Combine(Dir, "Moses.db"))))
        {
            con.Open();
            DataTable dt = new DataTable();
            new SQLiteDataAdapter(sql, con).Fill(dt);
            return dt;
        }
    }

    // the T_Log lines of one item, oldest first
    public static List<string> Log(string itemName)
    {
        return Query("SELECT Desc FROM T_Log WHERE Name='" + itemName + "' ORDER BY rowid").Rows
            .Cast<DataRow>().Select(r => r[0].ToString()).ToList();
    }

    public static string SysLog()
    {
        string file = Path.Combine(Dir, "SysLog.txt");
        return File.Exists(file) ? File.ReadAllText(file) : "";
    }

    // saves a new item through Item_ and reads it back from T_Item as the program does
    public static Item_ Save(Item_ item)
    {
        Assert.True(item.SaveObjectData(true, false));
        return new Item_(item.ItemName);
    }

    // runs action on this thread; every message box it opens is read ("title: text") and closed
    public static List<string> Boxes(Action action)
    {
        List<string> seen = new List<string>();
        // This reaches the private form class and text field of the WinForms MessageBox by
        // reflection.
        FieldInfo textField = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic)
            .GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
        // The timer ticks through this thread's message loop, which a modal box keeps pumping, so
        // boxes opened inside action get read and closed.
        using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
        {
            timer.Tick += (s, e) =>
            {
                // The list is copied first because Close changes OpenForms during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.GetType() != textField.DeclaringType) continue;
                    seen.Add(form.Text + ": " + textField.GetValue(form));
                    form.Close();
                }
            };
            timer.Start();
            action();
        }
        return seen;
    }

    // pumps the WinForms messages of this thread until done() or the time is up
    public static bool WaitFor(Func<bool> done, int seconds = 20)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!done())
        {
            if (DateTime.Now > end) return false;
            // DoEvents lets WinForms timers on this thread fire while the test waits.
            Application.DoEvents();
            Thread.Sleep(50);
        }
        return true;
    }
}
