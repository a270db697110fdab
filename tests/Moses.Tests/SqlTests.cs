using System;
using System.IO;
using System.Linq;
using Moses;
using MySql.Data.MySqlClient;
using Xunit;
using static TestEnv;

public class SqlTests
{
    private static readonly string sqliteFile = Path.Combine(Dir, "jobs.db");
    private readonly DBQuery dbq = DBQuery.GetInstance();

    public SqlTests()
    {
        Init();
        // The file is deleted first so CREATE TABLE does not fail on a table left by an earlier
        // run.
        File.Delete(sqliteFile);
        Exec("CREATE TABLE jobs (name VARCHAR, server VARCHAR); INSERT INTO jobs VALUES ('backup', 'alpha'), ('report', 'beta');", sqliteFile);
        File.Copy(sqliteFile, Path.Combine(Env("MOSES_MSSQL_DIR"), "jobs.db"), true);
        using (MySqlConnection con = new MySqlConnection("server=127.0.0.1;database=" + Env("MOSES_MYSQL_DB") + ";uid=" + Env("MOSES_MYSQL_USER") + ";password=" + Env("MOSES_MYSQL_PWD")))
        {
            con.Open();
            // DROP TABLE IF EXISTS lets the MySQL table be rebuilt on every test.
            new MySqlCommand("DROP TABLE IF EXISTS servers; CREATE TABLE servers (name VARCHAR(20), status VARCHAR(20));" +
                "INSERT INTO servers VALUES ('alpha', 'down'), ('beta', 'up');", con).ExecuteNonQuery();
        }
    }

    // server, database, user and password of a kind of database: 0 MSSQL (its stand-in), 1 Oracle (on MariaDB), 3 MySQL
    private static string[] Server(int kind)
    {
        // The MSSQL address puts its port after a comma. Every other kind gets the MySQL server,
        // database and account.
        return kind == 0
            ? new[] { "127.0.0.1," + Env("MOSES_MSSQL_PORT"), "jobs", Env("MOSES_MSSQL_USER"), Env("MOSES_MSSQL_PWD") }
            : new[] { "127.0.0.1", Env("MOSES_MYSQL_DB"), Env("MOSES_MYSQL_USER"), Env("MOSES_MYSQL_PWD") };
    }

    // an SQL item on one kind of database: 0 MSSQL, 1 Oracle, 2 SQLite, 3 MySQL
    public static Item_ SqlItem(string name, int kind, string query, string pwd = null)
    {
        string[] server = Server(kind);
        // Every item gets port 3306 and the SQLite file, whatever its kind, so one helper serves
        // all four. A given pwd replaces the real password.
        return Save(new Item_ { ItemName = name, ItemSQLActive = 1, ItemDataBase = kind, ItemSQLQuery = query, AlertMail = 1, ItemEmail = "dba@localhost", LogSuc = 1, LogErr = 1,
            ItemSQLiteFile = sqliteFile, ItemSQLServerName = server[0], ItemSQLPort = 3306, ItemSQLDBName = server[1], ItemSQLUser = server[2], ItemSQLPwd = pwd ?? server[3] });
    }

    [Fact]
    public void MSSQLCheckFindsRowsAndNoneThroughItsStandIn()
    {
        AssertRowsAndNone(SqlItem("mssql check", 0, "SELECT name, server FROM jobs WHERE server = 'beta'"),
            new[] { "name;server;", "report;beta;" }, "SELECT name FROM jobs WHERE 1 = 0");
    }

    // runs the check with AlertTrigger 0 and then the empty query with AlertTrigger 1
    private static void AssertRowsAndNone(Item_ item, string[] csv, string emptyQuery)
    {
        item.SQLCheck();
        Assert.Equal(8, item.ItemErrCode);
        // Each CSV line ends with a semicolon after every field, header included, as in
        // "name;server;".
        Assert.Equal(csv, File.ReadAllLines(Path.Combine(Dir, item.ItemName + ".csv")));
        Assert.Equal("SQL result set not empty", Log(item.ItemName).Last());
        item.ItemSQLQuery = emptyQuery;
        item.AlertTrigger = 1;
        item.SQLCheck();
        Assert.Equal(9, item.ItemErrCode);
        Assert.Equal("SQL result set empty", Log(item.ItemName).Last());
    }

    [Fact]
    public void SQLiteCheckFindsRowsAndNone()
    {
        AssertRowsAndNone(SqlItem("sqlite check", 2, "SELECT name, server FROM jobs WHERE server = 'alpha'"),
            new[] { "name;server;", "backup;alpha;" }, "SELECT name FROM jobs WHERE server = 'gamma'");
        // A query with '' and a doubled quote inside a literal must run without any box.
        Item_ quoted = SqlItem("sqlite quotes", 2, "SELECT name FROM jobs WHERE name <> '' AND server <> 'it''s'");
        Assert.Empty(Boxes(quoted.SQLCheck));
        Assert.Equal(8, quoted.ItemErrCode);
    }

    [Fact]
    public void MySQLCheckFindsRowsAndNone()
    {
        AssertRowsAndNone(SqlItem("mysql check", 3, "SELECT name, status FROM servers WHERE status = 'down'"),
            new[] { "name;status;", "alpha;down;" }, "SELECT name FROM servers WHERE status = 'gone'");
    }

    [Fact]
    public void OracleCheckRunsOracleSyntaxThroughItsStandIn()
    {
        AssertRowsAndNone(SqlItem("oracle check", 1, "SELECT name || '/' || status AS label FROM servers WHERE status = 'up';"),
            new[] { "label;", "beta/up;" }, "SELECT 1 AS one FROM DUAL WHERE 1 = 0");
    }

    private static Item_ MultiItem(string name, int helpKind, string helpQuery, int mainKind, string mainQuery)
    {
        string[] help = Server(helpKind), main = Server(mainKind);
        // Query 1 is the help query and query 2 the main one. Each gets its own kind and
        // connection fields.
        return Save(new Item_ { ItemName = name, ItemMultiSQLActive = 1, AlertMail = 1, ItemEmail = "dba@localhost",
            ItemMultiDataBase1 = helpKind, ItemMultiSQLQuery1 = helpQuery, ItemMultiSQLiteFile1 = sqliteFile, ItemMultiSQLPort1 = 3306,
            ItemMultiSQLServerName1 = help[0], ItemMultiSQLDBName1 = help[1], ItemMultiSQLUser1 = help[2], ItemMultiSQLPwd1 = help[3],
            ItemMultiDataBase2 = mainKind, ItemMultiSQLQuery2 = mainQuery, ItemMultiSQLiteFile2 = sqliteFile, ItemMultiSQLPort2 = 3306,
            ItemMultiSQLServerName2 = main[0], ItemMultiSQLDBName2 = main[1], ItemMultiSQLUser2 = main[2], ItemMultiSQLPwd2 = main[3] });
    }

    [Theory]
    [InlineData(2, "SELECT server FROM jobs WHERE name = 'backup'", 3, "SELECT name, status FROM servers WHERE name IN ({:server:})", "alpha;down;")]
    [InlineData(3, "SELECT name FROM servers WHERE status = 'up'", 1, "SELECT name || ':' || status AS s FROM servers WHERE name IN ({:name:})", "beta:up;")]
    [InlineData(1, "SELECT name AS server FROM servers WHERE status = 'down'", 2, "SELECT name FROM jobs WHERE server IN ({:server:})", "backup;")]
    [InlineData(0, "SELECT server FROM jobs WHERE name = 'report'", 0, "SELECT name FROM jobs WHERE server IN ({:server:})", "report;")]
    public void MultiSQLPutsTheHelpQuerysValuesIntoTheMainQuery(int helpKind, string helpQuery, int mainKind, string mainQuery, string row)
    {
        Item_ item = MultiItem("multi " + helpKind + mainKind, helpKind, helpQuery, mainKind, mainQuery);
        item.MultiSQLCheck();
        Assert.Equal(8, item.ItemErrCode);
        // Skip(1) drops the CSV header, leaving the single row built from the help query's values.
        Assert.Equal(row, File.ReadAllLines(Path.Combine(Dir, item.ItemName + ".csv")).Skip(1).Single());
        // The main query still holds its {:column:} placeholder after the check.
        Assert.Equal(mainQuery, item.ItemMultiSQLQuery2);
    }

    [Fact]
    public void MultiSQLWithoutThePlaceholderColumnAnswersABox()
    {
        Item_ item = MultiItem("multi no column", 2, "SELECT name FROM jobs", 2, "SELECT * FROM jobs WHERE server IN ({:server:})");
        // The placeholder names a column the help query did not return, so the check answers with
        // a box.
        Assert.Contains("Information: Column server does not exist within resultset from help-query!", Boxes(item.MultiSQLCheck));
    }

    [Fact]
    public void TestConnectionCallsAnswerInTheirBoxes()
    {
        Assert.Equal(new[] { "DB-Connection: MSSQL connection successful established" }, Boxes(() => dbq.MSSQLTestConnection(SqlItem("mssql conn", 0, "SELECT 1"))));
        Assert.Equal(new[] { "DB-Connection: SQLite connection successful established" }, Boxes(() => dbq.SQLiteTestConnection(SqlItem("sqlite conn", 2, "SELECT 1"))));
        Assert.Equal(new[] { "DB-Connection: MySQL connection successful established" }, Boxes(() => dbq.MySQLTestConnection(SqlItem("mysql conn", 3, "SELECT 1"))));
        Assert.Equal(new[] { "DB-Connection: Oracle connection successful established" }, Boxes(() => dbq.OracleTestConnection(SqlItem("oracle conn", 1, "SELECT 1 FROM DUAL"))));
    }

    [Fact]
    public void AWrongPasswordAnswersTheErrorBoxAndSetsTheConnectionCode()
    {
        Item_ mysql = SqlItem("mysql wrong pwd", 3, "SELECT 1", "wrong");
        Assert.StartsWith("DB-Error: ERROR executing MySQL Query:", Boxes(() => dbq.MySQLTestConnection(mysql)).Single());
        Boxes(mysql.SQLCheck);
        // A failed MySQL connection during the check sets 80, MSSQL sets 7 and Oracle sets 10.
        Assert.Equal(80, mysql.ItemErrCode);

        Item_ mssql = SqlItem("mssql wrong pwd", 0, "SELECT 1", "wrong");
        Assert.StartsWith("DB-Error: ERROR executing MSSQL Query:", Boxes(() => dbq.MSSQLTestConnection(mssql)).Single());
        Boxes(mssql.SQLCheck);
        Assert.Equal(7, mssql.ItemErrCode);

        Item_ oracle = SqlItem("oracle wrong pwd", 1, "SELECT 1 FROM DUAL", "wrong");
        Assert.StartsWith("DB-Error: ERROR executing Oracle Query:", Boxes(() => dbq.OracleTestConnection(oracle)).Single());
        Boxes(oracle.SQLCheck);
        Assert.Equal(10, oracle.ItemErrCode);
    }

    [Theory]
    [InlineData(0, "MSSQL")]
    [InlineData(2, "SQLite")]
    [InlineData(3, "MySQL")]
    [InlineData(1, "Oracle")]
    public void AQueryWithASyntaxErrorAnswersTheBoxAndWritesSysLog(int kind, string name)
    {
        // "SELEC" is a syntax error on every kind. Each kind answers a box and a system log entry
        // naming itself.
        Item_ item = SqlItem("bad query " + name, kind, "SELEC name FROM nowhere");
        Assert.StartsWith("DB-Query: Error executing " + name + "-Query", Boxes(item.SQLCheck).Single());
        Assert.Contains("Error executing " + name + "-Query", SysLog());
    }
}
