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
        File.Delete(sqliteFile);
        Exec("CREATE TABLE jobs (name VARCHAR, server VARCHAR); INSERT INTO jobs VALUES ('backup', 'alpha'), ('report', 'beta');", sqliteFile);
        using (MySqlConnection con = new MySqlConnection("server=127.0.0.1;database=" + Env("MOSES_MYSQL_DB") + ";uid=" + Env("MOSES_MYSQL_USER") + ";password=" + Env("MOSES_MYSQL_PWD")))
        {
            con.Open();
            new MySqlCommand("DROP TABLE IF EXISTS servers; CREATE TABLE servers (name VARCHAR(20), status VARCHAR(20));" +
                "INSERT INTO servers VALUES ('alpha', 'down'), ('beta', 'up');", con).ExecuteNonQuery();
        }
    }

    // an SQL item on one kind of database: 0 MSSQL, 1 Oracle, 2 SQLite, 3 MySQL
    public static Item_ SqlItem(string name, int kind, string query, string pwd = null)
    {
        Item_ item = new Item_ { ItemName = name, ItemSQLActive = 1, ItemDataBase = kind, ItemSQLQuery = query, AlertMail = 1, ItemEmail = "dba@localhost", LogSuc = 1, LogErr = 1 };
        if (kind == 2) item.ItemSQLiteFile = sqliteFile;
        else
        {
            item.ItemSQLServerName = "127.0.0.1";
            item.ItemSQLPort = 3306;
            item.ItemSQLDBName = Env("MOSES_MYSQL_DB");
            item.ItemSQLUser = Env("MOSES_MYSQL_USER");
            item.ItemSQLPwd = pwd ?? Env("MOSES_MYSQL_PWD");
        }
        return Save(item);
    }

    // runs the check with AlertTrigger 0 and then the empty query with AlertTrigger 1
    private static void AssertRowsAndNone(Item_ item, string[] csv, string emptyQuery)
    {
        item.SQLCheck();
        Assert.Equal(8, item.ItemErrCode);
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

    // kinds: 1 Oracle, 2 SQLite, 3 MySQL
    private static Item_ MultiItem(string name, int helpKind, string helpQuery, int mainKind, string mainQuery)
    {
        Item_ item = new Item_ { ItemName = name, ItemMultiSQLActive = 1, AlertMail = 1, ItemEmail = "dba@localhost",
            ItemMultiDataBase1 = helpKind, ItemMultiSQLQuery1 = helpQuery, ItemMultiDataBase2 = mainKind, ItemMultiSQLQuery2 = mainQuery,
            ItemMultiSQLiteFile1 = sqliteFile, ItemMultiSQLiteFile2 = sqliteFile };
        item.ItemMultiSQLServerName1 = item.ItemMultiSQLServerName2 = "127.0.0.1";
        item.ItemMultiSQLPort1 = item.ItemMultiSQLPort2 = 3306;
        item.ItemMultiSQLDBName1 = item.ItemMultiSQLDBName2 = Env("MOSES_MYSQL_DB");
        item.ItemMultiSQLUser1 = item.ItemMultiSQLUser2 = Env("MOSES_MYSQL_USER");
        item.ItemMultiSQLPwd1 = item.ItemMultiSQLPwd2 = Env("MOSES_MYSQL_PWD");
        return Save(item);
    }

    [Theory]
    [InlineData(2, "SELECT server FROM jobs WHERE name = 'backup'", 3, "SELECT name, status FROM servers WHERE name IN ({:server:})", "alpha;down;")]
    [InlineData(3, "SELECT name FROM servers WHERE status = 'up'", 1, "SELECT name || ':' || status AS s FROM servers WHERE name IN ({:name:})", "beta:up;")]
    [InlineData(1, "SELECT name AS server FROM servers WHERE status = 'down'", 2, "SELECT name FROM jobs WHERE server IN ({:server:})", "backup;")]
    public void MultiSQLPutsTheHelpQuerysValuesIntoTheMainQuery(int helpKind, string helpQuery, int mainKind, string mainQuery, string row)
    {
        Item_ item = MultiItem("multi " + helpKind + mainKind, helpKind, helpQuery, mainKind, mainQuery);
        item.MultiSQLCheck();
        Assert.Equal(8, item.ItemErrCode);
        Assert.Equal(row, File.ReadAllLines(Path.Combine(Dir, item.ItemName + ".csv")).Skip(1).Single());
        Assert.Equal(mainQuery, item.ItemMultiSQLQuery2);
    }

    [Fact]
    public void MultiSQLWithoutThePlaceholderColumnAnswersABox()
    {
        Item_ item = MultiItem("multi no column", 2, "SELECT name FROM jobs", 2, "SELECT * FROM jobs WHERE server IN ({:server:})");
        Assert.Contains("Information: Column server does not exist within resultset from help-query!", Boxes(item.MultiSQLCheck));
    }

    [Fact]
    public void TestConnectionCallsAnswerInTheirBoxes()
    {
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
        Assert.Equal(80, mysql.ItemErrCode);

        Item_ oracle = SqlItem("oracle wrong pwd", 1, "SELECT 1 FROM DUAL", "wrong");
        Assert.StartsWith("DB-Error: ERROR executing Oracle Query:", Boxes(() => dbq.OracleTestConnection(oracle)).Single());
        Boxes(oracle.SQLCheck);
        Assert.Equal(10, oracle.ItemErrCode);
    }

    [Theory]
    [InlineData(2, "SQLite")]
    [InlineData(3, "MySQL")]
    [InlineData(1, "Oracle")]
    public void AQueryWithASyntaxErrorAnswersTheBoxAndWritesSysLog(int kind, string name)
    {
        Item_ item = SqlItem("bad query " + name, kind, "SELEC name FROM nowhere");
        Assert.StartsWith("DB-Query: Error executing " + name + "-Query", Boxes(item.SQLCheck).Single());
        Assert.Contains("Error executing " + name + "-Query", SysLog());
    }
}
