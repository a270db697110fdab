// Stand-in for ODP.NET (Oracle.DataAccess.Client): no Oracle client or server can be had here.
// Only the members Moses calls. It hands every call on to MySql.Data and a MariaDB server in its
// Oracle mode: HOST, PORT and SERVICE_NAME of the Oracle connect string become the MariaDB server,
// port and database, and each session runs SET SESSION sql_mode='ORACLE' first.
using System.Data;
using System.Text.RegularExpressions;
using MySql.Data.MySqlClient;

namespace Oracle.DataAccess.Client
{
    public class OracleConnection
    {
        internal MySqlConnection Inner;

        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return Inner == null ? ConnectionState.Closed : Inner.State; }
        }

        public void Open()
        {
            MySqlConnectionStringBuilder csb = new MySqlConnectionStringBuilder();
            csb.Server = Part(@"HOST=([^)]*)");
            csb.Port = uint.Parse(Part(@"PORT=([^)]*)"));
            csb.Database = Part(@"SERVICE_NAME=([^)]*)");
            csb.UserID = Part(@"user id=([^;]*)");
            csb.Password = Part(@"password=([^;]*)");
            // The wait is fixed at 10 seconds and any Connection Timeout in the connect string is
            // ignored, unlike ODP.NET, which reads that attribute.
            csb.ConnectionTimeout = 10;
            Inner = new MySqlConnection(csb.ConnectionString);
            Inner.Open();
            new MySqlCommand("SET SESSION sql_mode='ORACLE'", Inner).ExecuteNonQuery();
        }

        public void Close()
        {
            Inner.Close();
        }

        public OracleCommand CreateCommand()
        {
            return new OracleCommand(this);
        }

        private string Part(string pattern)
        {
            return Regex.Match(ConnectionString ?? "", pattern, RegexOptions.IgnoreCase).Groups[1].Value.Trim();
        }
    }

    public class OracleCommand
    {
        private readonly OracleConnection connection;

        internal OracleCommand(OracleConnection connection)
        {
            this.connection = connection;
        }

        public string CommandText { get; set; }

        public OracleDataReader ExecuteReader()
        {
            return new OracleDataReader(new MySqlCommand(CommandText, connection.Inner).ExecuteReader());
        }
    }

    public class OracleDataReader
    {
        private readonly MySqlDataReader reader;

        internal OracleDataReader(MySqlDataReader reader)
        {
            this.reader = reader;
        }

        public bool HasRows { get { return reader.HasRows; } }
        public int FieldCount { get { return reader.FieldCount; } }
        public bool Read() { return reader.Read(); }
        public string GetName(int i) { return reader.GetName(i); }
        public object GetValue(int i) { return reader.GetValue(i); }
        public void Close() { reader.Close(); }
    }

    public class OracleDataAdapter
    {
        private readonly string query;
        private readonly OracleConnection connection;

        public OracleDataAdapter(string query, OracleConnection connection)
        {
            this.query = query;
            this.connection = connection;
        }

        public int Fill(DataSet ds)
        {
            // Before the first Open the inner connection is null, so Fill fails here, whereas the
            // ODP.NET adapter, like any DbDataAdapter, opens a closed connection itself.
            return new MySqlDataAdapter(query, connection.Inner).Fill(ds);
        }
    }
}
