/*
 * Provides one shared gateway to the program's own SQLite database and to the external MSSQL,
 * Oracle, SQLite and MySQL databases that monitored items query. The main SQLite connection is
 * opened by OpenConnection and kept in con. The table helpers, the transaction helpers and the
 * version update run their commands on it, so it must be open before any of them is called.
 * External databases follow an open, query, close sequence per item: an OpenCon method picks
 * server, database and login from the item's single or multi settings and stores the connection in
 * a per-kind field, the SendQuery methods run the item's query on that field, and the matching
 * CloseCon closes it. Because the class is a singleton, each kind has one connection field shared
 * by all callers, and most failures are shown in the Notify_ dialog, logged, and turned into 0,
 * false, null or an empty table instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data;
using System.Windows.Forms;
using Oracle.DataAccess.Client;
using System.Reflection;

namespace Moses
{
	/// <summary>
	/// Singleton: the private constructor and GetInstance make every caller share one instance, and
	/// with it the connection fields below.
	/// </summary>
	public class DBQuery
	{
		#region Constructors

		/// <summary>
		/// Runs once, on the first GetInstance call, and copies the DoDBUpdate result into the
		/// global settings; only a result of 1 gives 1, any other value gives 0.
		/// </summary>
		private DBQuery()
		{
			if (DoDBUpdate() == 1)
				gs.DoDBUpdate = 1;
			else
				gs.DoDBUpdate = 0;

		}

		/// <summary>
		/// volatile, so a thread that skips the lock in GetInstance sees a fully constructed
		/// instance and not a partly written reference.
		/// </summary>
		static volatile DBQuery m_Instance = null;
		/// <summary>
		/// Lock object that guards only the first creation of m_Instance.
		/// </summary>
		static readonly object m_Lock = new Object();

		/// <summary>
		/// The outer test skips the lock once the instance exists; the inner test stops a thread
		/// that waited on the lock from creating a second instance after another thread already
		/// did.
		/// </summary>
		public static DBQuery GetInstance()
		{
			// Double check lock
			if (m_Instance == null)
			{
				lock (m_Lock)
				{
					if (m_Instance == null)
						m_Instance = new DBQuery();
				}
			}
			return m_Instance;
		}

		#endregion Constructors

		/// <summary>
		/// Main connection to the program's own SQLite file; it stays null until OpenConnection
		/// runs, and members that read con.State directly throw a NullReferenceException before
		/// then.
		/// </summary>
		private SQLiteConnection con;
		/// <summary>
		/// Connection for MSSQL items, replaced on every MSSQLOpenCon; MSSQLCloseCon and the MSSQL
		/// query methods act on whichever connection was opened last.
		/// </summary>
		protected System.Data.SqlClient.SqlConnection sqlCon = null;
		/// <summary>
		/// Connection for SQLite items, replaced on every SQLiteOpenCon and used by the SQLite
		/// query methods and SQLiteCloseCon.
		/// </summary>
		protected SQLiteConnection sqliteCon = null;
		/// <summary>
		/// Connection for MySQL items, replaced on every MySQLOpenCon and used by the MySQL query
		/// methods and MySQLCloseCon.
		/// </summary>
		protected MySql.Data.MySqlClient.MySqlConnection mysqlCon = null;
		protected GlobalSettings_ gs = GlobalSettings_.GetInstance();
		protected Notify_ noti = Notify_.GetInstance();
        /// <summary>
        /// Unlike the other external connections, this one is created once with the instance and
        /// reused; OracleOpenCon only sets a new ConnectionString before opening it.
        /// </summary>
        protected OracleConnection oraCon = new OracleConnection();

		#region Connection

		/// <summary>
		/// Returns true only when it created and opened a new connection. If con is already open it
		/// returns false without touching it, and on failure it also returns false after showing
		/// and logging the error, so false on its own does not mean the database is unavailable.
		/// </summary>
		public bool OpenConnection()
		{
			try
			{
				bool connOpen = false;
				// A connection that exists but is closed or broken is not reopened; it is replaced
				// by a new object.
				if (con == null || con.State != System.Data.ConnectionState.Open )
				{
					con = new SQLiteConnection();
					// gs.DataBaseName is used as the file path of the SQLite Data Source.
					con.ConnectionString = "Data Source=" + gs.DataBaseName;
					con.Open();
					connOpen = true;
				}
				return connOpen;

			}
			catch (Exception)
			{
				// The dialog and the log entry both name gs.DataBaseName, so the user sees which
				// file could not be opened.
				SystemLog_ sysLog = SystemLog_.GetInstance();
				Notify_ noti = Notify_.GetInstance();
				noti.ShowText("DB-Error", "Error connection to database " + gs.DataBaseName + "\n\n\n" , MessageBoxButtons.OK, MessageBoxIcon.Error);
				sysLog.WriteSysLog("Error connection to database " + gs.DataBaseName, this, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString());
				return false;
			}
		}

		/// <summary>
		/// Needs OpenConnection to have run at least once, because con is used without a null test;
		/// a connection that is not open is left alone.
		/// </summary>
		public void CloseConnection()
		{
			if (con.State == System.Data.ConnectionState.Open)
			{
				con.Close();
			}
		}

		/// <summary>
		/// Exposes the main connection so the transaction helpers and the commands built in this
		/// class run in the same SQLite session.
		/// </summary>
		public SQLiteConnection Con
		{
			get
			{
				return con;
			}
		}

		/// <summary>
		/// Brings the schema up from the version in gs.OldMosesVersionNbr and then writes
		/// gs.MosesVersionNbr into T_General. The version blocks are cumulative: an empty or 1.03
		/// version gets the new T_Item columns, three error codes and WebSearchTxt; 1.04 gets only
		/// WebSearchTxt; 1.05 and any other version add nothing, and the version number is still
		/// rewritten.
		/// </summary>
		public bool UpdateDBToNewVersion( )
		{
			string sqlStr = "";
			bool success = false;

			//write here the DB Update string, which DB changes are needed
			if (gs.OldMosesVersionNbr == "" || gs.OldMosesVersionNbr == "1.03")
            {
                // All statements are joined into one string and run by a single ExecuteNonQuery,
                // which in System.Data.SQLite executes each semicolon-separated statement in turn;
                // the inserted codes 110 to 112 can later be read back by GetErrCodeText.
                sqlStr = "ALTER TABLE T_Item ADD COLUMN ServiceUser VARCHAR;" +
                         "ALTER TABLE T_Item ADD COLUMN ServicePWD VARCHAR;" +
                         "ALTER TABLE T_Item ADD COLUMN ServiceDomain VARCHAR;" +
                         "ALTER TABLE T_Item ADD COLUMN ProcessUser VARCHAR;" +
                         "ALTER TABLE T_Item ADD COLUMN ProcessPWD VARCHAR;" +
                         "ALTER TABLE T_Item ADD COLUMN ProcessDomain VARCHAR;" +
                         "ALTER TABLE T_Item ADD COLUMN EventUser VARCHAR;" +
                         "ALTER TABLE T_Item ADD COLUMN EventPWD VARCHAR;" +
                         "ALTER TABLE T_Item ADD COLUMN EventDomain VARCHAR;" +
                         "ALTER TABLE T_Item ADD COLUMN WebURL VARCHAR;" +
                         "ALTER TABLE T_Item ADD COLUMN WebActive INTEGER DEFAULT 0;" +
                         "INSERT INTO T_ErrCode (ErrCode,ErrText,Description) VALUES(110,'Web check successful','Web check');" + 
                         "INSERT INTO T_ErrCode (ErrCode,ErrText,Description) VALUES(111,'Web check NOT successful','Web check');" +
                         "INSERT INTO T_ErrCode (ErrCode,ErrText,Description) VALUES(112,'Web check error/exception occured','Web check');";
            }

            // Appended with + and not assigned, so an empty or 1.03 version receives both this
            // column and the block above.
            if (gs.OldMosesVersionNbr == "" || 
                gs.OldMosesVersionNbr == "1.03" || 
                gs.OldMosesVersionNbr == "1.04")
            {
                sqlStr = sqlStr +
                         "ALTER TABLE T_Item ADD COLUMN WebSearchTxt VARCHAR;";
            }

            if (gs.OldMosesVersionNbr == "" || 
                gs.OldMosesVersionNbr == "1.03" ||
                gs.OldMosesVersionNbr == "1.04" ||
                gs.OldMosesVersionNbr == "1.05")
            {
            }

            try
			{
				// An empty script skips the transaction but still counts as success, so the
				// version number below is written in both cases.
				if (sqlStr.Length > 0)
				{
					// The script runs in one named transaction, so if any statement fails the
					// catch block rolls the whole script back and no column is left half-added.
					BeginTransaction("VersionUpdate");
					SQLiteCommand dbComStrFeld = new SQLiteCommand(sqlStr, Con);
					dbComStrFeld.ExecuteNonQuery();
					CommitTransaction("VersionUpdate");
					success = true;
				}
				else
				{
					success = true;
				}

				// Runs after the commit, outside the transaction, and has no WHERE clause, so
				// every T_General row gets the new version; SendSQLStr reports its own failure and
				// this does not change success.
				string updateStr = "UPDATE T_General SET " +
					"VersionNbr='" + gs.MosesVersionNbr + "';";
				SendSQLStr(updateStr);

				return success;
			}
			catch (Exception exc)
			{
				// Undoes the script so the database stays at the old schema, then reports and
				// returns false; the version number is not written on this path.
				RollbackTransaction("VersionUpdate");
				noti.ShowText("Error", "DB Version update was not successful, please contact support\n\n" + exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
				SystemLog_ sysLog = SystemLog_.GetInstance();
				sysLog.WriteSysLog("DB Version update was not successful. " + exc.Message, this, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString());
				return false;
			}
		}

		/// <summary>
		/// Takes VersionNbr from the first row that T_General returns; an empty table or a failed
		/// query gives an empty string.
		/// </summary>
		public string GetActualVersionNbr()
		{
			string versionNbr = "";

			SQLiteDataReader sqlReader = GetSqlDataReader("SELECT * FROM T_General;");
			if (sqlReader != null && sqlReader.HasRows)
				if (sqlReader.Read())
					versionNbr = sqlReader["VersionNbr"].ToString();

			return versionNbr;
		}

		#endregion Connection

		#region Transaction
		/// <summary>
		/// Begin, Commit and Rollback all run on Con, so they only group statements that also use
		/// Con, as in UpdateDBToNewVersion. Unlike the helpers below, they do not catch exceptions,
		/// so errors reach the caller.
		/// </summary>
		public void BeginTransaction(string name)
		{
			SQLiteCommand cmd = new SQLiteCommand("BEGIN TRANSACTION " + name + ";", Con);
			cmd.ExecuteNonQuery();
		}

		public void CommitTransaction( string name )
		{
			SQLiteCommand cmd = new SQLiteCommand("COMMIT TRANSACTION " + name + ";", Con);
			cmd.ExecuteNonQuery();
		}

		public void RollbackTransaction(string name)
		{
			SQLiteCommand cmd = new SQLiteCommand("ROLLBACK TRANSACTION " + name + ";", Con);
			cmd.ExecuteNonQuery();
		}
		#endregion Transaction

		#region sql Base Functions

		/// <summary>
		/// Runs a non-query on the main connection and returns the affected-row count, or 0 after
		/// showing and logging the error. Callers treat 0 as failure, so an UPDATE or DELETE that
		/// matches no rows also shows their error message. A null parameter array is skipped, and a
		/// call with no parameters passes an empty array.
		/// </summary>
		private int SendSQLStr(string sqlStr, params SQLiteParameter[] parameters)
		{
			try
			{
				SQLiteCommand dbCom = new SQLiteCommand(sqlStr, Con);
				if (parameters != null)
					dbCom.Parameters.AddRange(parameters);
				return dbCom.ExecuteNonQuery();

			}
			catch (Exception exc)
			{
				string msg;
				// The message holds both the SQL text and the full exception text, including its
				// stack, so the failing statement can be read from the dialog.
				msg = "ERROR executing sqlString:\n" + sqlStr + "\n\n\nException Text:\n" + exc.ToString();
				noti.ShowText("DB-Error", msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
				SystemLog_ sysLog = SystemLog_.GetInstance();
				sysLog.WriteSysLog("ERROR executing sqlString: " + sqlStr + " Exception Text:" + exc.ToString(), this, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString());
				return 0;
			}
		}

		/// <summary>
		/// Fills a new DataTable from the query. On failure the error is shown and logged and the
		/// table comes back empty instead of null, so callers can read Rows without a null test.
		/// </summary>
		public DataTable GetSqlDataTable(string SqlString, params SQLiteParameter[] parameters)
		{
			DataTable dtSql = new DataTable();
			try
			{
				SQLiteCommand dbCom = new SQLiteCommand(SqlString, Con);
				dbCom.Parameters.AddRange(parameters);
				SQLiteDataAdapter dbAdp = new SQLiteDataAdapter();
				dbAdp.SelectCommand = dbCom;
				dbAdp.Fill(dtSql);
			}
			catch (Exception exc)
			{
				noti.ShowText("DB-Error", "ERROR filling DataTable\n\n\nException Text:\n\n" + SqlString + "\n\n" + exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
				SystemLog_ sysLog = SystemLog_.GetInstance();
				sysLog.WriteSysLog("ERROR filling DataTable, Exception Text: " + SqlString + " " + exc.Message, this, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString());
			}
			return dtSql;
		}

		/// <summary>
		/// Returns an open reader on the main connection, or null after an error message and a log
		/// entry; the caller is responsible for reading and closing it.
		/// </summary>
		private SQLiteDataReader GetSqlDataReader(string SqlString, params SQLiteParameter[] parameters)
		{
			try
			{
				SQLiteCommand dbCom = new SQLiteCommand(SqlString, Con);
				dbCom.Parameters.AddRange(parameters);
				return dbCom.ExecuteReader();
			}
			catch (Exception exc)
			{
				// This helper reports through MessageBox directly instead of the Notify_ dialog
				// used elsewhere.
				MessageBox.Show("ERROR executing DataReader Query\n\n\nException Text:\n" + exc);
				SystemLog_ sysLog = SystemLog_.GetInstance();
				sysLog.WriteSysLog("ERROR executing DataReader Query. Exception Text: " + exc, this, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString() + " -> SQLString=" + SqlString);
				return null;
			}
		}

		#endregion sql Base Functions

		#region T_General

		/// <summary>
		/// Returns the T_General rows whose name equals wName; the value is placed inside quotes in
		/// the SQL text, not passed as a parameter.
		/// </summary>
		public DataTable ReadGeneral(string wName)
		{
			string qryString = "SELECT * FROM T_General WHERE name = '" + wName + "';";
			return GetSqlDataTable(qryString);
		}

		/// <summary>
		/// Removes the T_General rows with the given name; a failure is reported by SendSQLStr, and
		/// nothing is returned.
		/// </summary>
		public void DeleteGeneral(string wName)
		{
			string delString = "DELETE FROM T_General WHERE name = '" + wName + "';";
			SendSQLStr(delString);
		}

		/// <summary>
		/// Numeric settings are joined into the VALUES list as text, while the four text settings
		/// go in as parameters, with null stored as an empty string.
		/// </summary>
		public void InsertGeneral(General_ general, string wName)
		{
			string insertStr = "INSERT INTO T_General (" +
				"Name," +
				"Interval," +
				"BackupPath," +
				"TimeUnit," +
                "Licensed," +
                "ActiveOnlyFilter," +
                "FilterPattern," +
                "DoDBUpdate," +
                "VersionNbr)" +
				"VALUES(@Name," +
				general.Interval + ",@BackupPath," +
				general.TimeUnit + "," +
				general.Licensed + "," +
				general.ActiveOnlyFilter + ",@FilterPattern," +
				general.DoDBUpdate + ",@VersionNbr);";
			int insert = SendSQLStr(insertStr,
				new SQLiteParameter("@Name", wName ?? ""),
				new SQLiteParameter("@BackupPath", general.BackupPath ?? ""),
				new SQLiteParameter("@FilterPattern", general.FilterPattern ?? ""),
				new SQLiteParameter("@VersionNbr", general.VersionNbr ?? ""));
			// SendSQLStr returns 0 when the statement throws, so a count of 0 here means the row
			// was not written.
			if (insert == 0)
				noti.ShowText("DB-Error", "Insert into T_General was not successful!", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Writes the window geometry to the T_FrmPosition row named wName, and only while the main
		/// connection is open. The row must already exist: an UPDATE that matches nothing returns 0
		/// and shows the error message.
		/// </summary>
		public void SaveMosesFormPos(int width, int height, int posX, int posY, string wName)
		{
			if (con.State == System.Data.ConnectionState.Open)
			{//sicherheitscheck

				string qryString = "UPDATE T_FrmPosition SET " +
					"PositionX = " + posX + ", " +
					"PositionY = " + posY + ", " +
					"Width = " + width + ", " +
					"Height = " + height +
					" WHERE FrmName = '" + wName + "';";
				int insert = SendSQLStr(qryString);
				if (insert == 0)
					noti.ShowText("DB-Error", "Update from T_FrmPosition was not successful!", MessageBoxButtons.OK, MessageBoxIcon.Error);

			}
		}

		/// <summary>
		/// Copies PositionX, PositionY, Width and Height from the first matching row into the ref
		/// arguments. When no row is found or the query fails, the arguments keep the values the
		/// caller passed in, which act as defaults.
		/// </summary>
		public void LoadMosesFormPos(ref int X, ref int Y, ref int W, ref int H, string wName)
		{
			string qryString = "SELECT * FROM T_FrmPosition WHERE FrmName='" + wName + "';";
			SQLiteDataReader dtRead = GetSqlDataReader(qryString);
			if (dtRead != null && dtRead.HasRows)
				if (dtRead.Read())
				{
					X = Convert.ToInt32(dtRead["PositionX"]);
					Y = Convert.ToInt32(dtRead["PositionY"]);
					W = Convert.ToInt32(dtRead["Width"]);
					H = Convert.ToInt32(dtRead["Height"]);
				}
		}

		/// <summary>
		/// Reads Licensed from the first T_General row; only the value 1 counts as licensed, and an
		/// empty table or a failed query gives false.
		/// </summary>
		public bool ProgramIsLicensed()
		{
            bool isLicensed = false;
            SQLiteDataReader sqlReader = GetSqlDataReader("SELECT * FROM T_General;");

            if (sqlReader != null && sqlReader.HasRows)
                if (sqlReader.Read())
                {
                    if (Convert.ToInt32(sqlReader["Licensed"]) == 1)
                        isLicensed = true;
                }
            return isLicensed;
        }

		/// <summary>
		/// The UPDATE has no WHERE clause, so Licensed is set to 1 on every T_General row.
		/// </summary>
		public void SetLicenseFlag()
		{
			string updateStr = "UPDATE T_General SET " +
				"Licensed=1;";
			int added = SendSQLStr(updateStr);
			if (added == 0)
				noti.ShowText("DB-Error", "Update License-Flag into T_General was not successful!", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Stores the filter on every T_General row while the main connection is open; the checkbox
		/// state is saved as 1 or 0, and the pattern as a parameter, with null saved as an empty
		/// string.
		/// </summary>
		public void SaveFilterData(bool activeChecked, string filterPattern)
		{
			if (con.State == System.Data.ConnectionState.Open)
			{//security check
				int activeOnlyFilter;
				if (activeChecked) activeOnlyFilter = 1;
				else activeOnlyFilter = 0;

				string updateStr = "UPDATE T_General SET " +
				   "ActiveOnlyFilter=" + activeOnlyFilter + ", " +
				   "FilterPattern=@FilterPattern;";
				int added = SendSQLStr(updateStr, new SQLiteParameter("@FilterPattern", filterPattern ?? ""));
				if (added == 0)
					noti.ShowText("DB-Error", "Update into T_General was not successful!", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		public int DoDBUpdate()
		{
			int doDBUpdate = 0;
			return doDBUpdate;
		}

		public void SetDoDBUpdate(int updateFlag)
		{
		}

		#endregion T_General

		#region T_Network
		/// <summary>
		/// Returns every T_Network row as a table, or an empty table on error.
		/// </summary>
		public DataTable ReadNetwork()
		{
			string qryString = "SELECT * FROM T_Network;";
			return GetSqlDataTable(qryString);
		}

		/// <summary>
		/// Removes every row of T_Network, not a single entry.
		/// </summary>
		public void DeleteNetwork()
		{
			string delString = "DELETE FROM T_Network;";
			SendSQLStr(delString);
		}

		/// <summary>
		/// User and password are bound as parameters, and null is stored as an empty string.
		/// </summary>
		public void InsertNetwork(Network_ network)
		{
			string insertStr = "INSERT INTO T_Network (" +
				"User," +
				"Password)" +
				"VALUES(@User,@Password);";
			int insert = SendSQLStr(insertStr,
				new SQLiteParameter("@User", network.User ?? ""),
				new SQLiteParameter("@Password", network.Password ?? ""));
			if (insert == 0)
				noti.ShowText("DB-Error", "Insert into T_Network was not successful!", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		#endregion T_Network

		#region T_SMTP

		/// <summary>
		/// Returns every T_SMTP row as a table, or an empty table on error.
		/// </summary>
		public DataTable ReadSMTP()
		{
			string qryString = "SELECT * FROM T_SMTP;";
			return GetSqlDataTable(qryString);
		}

		/// <summary>
		/// Removes every row of T_SMTP.
		/// </summary>
		public void DeleteSMTP()
		{
			string delString = "DELETE FROM T_SMTP;";
			SendSQLStr(delString);
		}

		/// <summary>
		/// Port is joined into the SQL as a number, and every text field is a parameter whose null
		/// becomes an empty string; for From, To, User and Domain the parameter names differ from
		/// the property names.
		/// </summary>
		public void InsertSMTP(SMTP_ smtp)
		{
			string insertStr = "INSERT INTO T_SMTP (" +
				"SMTPServer," +
				"SFrom," +
				"STo," +
				"Subject," +
				"Message," +
				"Port," +
				"SUser," +
				"Password," +
				"SDomain)" +
				"VALUES(@SMTPServer,@SFrom,@STo,@Subject,@Message," +
				smtp.Port + ",@SUser,@Password,@SDomain);";
			int insert = SendSQLStr(insertStr,
				new SQLiteParameter("@SMTPServer", smtp.SMTPServer ?? ""),
				new SQLiteParameter("@SFrom", smtp.From ?? ""),
				new SQLiteParameter("@STo", smtp.To ?? ""),
				new SQLiteParameter("@Subject", smtp.Subject ?? ""),
				new SQLiteParameter("@Message", smtp.Message ?? ""),
				new SQLiteParameter("@SUser", smtp.User ?? ""),
				new SQLiteParameter("@Password", smtp.Password ?? ""),
				new SQLiteParameter("@SDomain", smtp.Domain ?? ""));
			if (insert == 0)
				noti.ShowText("DB-Error", "Insert was not successful!", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		#endregion T_SMTP

		#region T_Item

		/// <summary>
		/// Counts the active items whose AlertMail is 1 and returns true only when that count is
		/// above zero. Reading Con.State needs OpenConnection to have run, and a closed connection
		/// gives false without any query.
		/// </summary>
		public bool ItemsWithEmailAlert()
		{
			bool itemsWithEmail = false;
			if (Con.State == System.Data.ConnectionState.Open)
			{
				string ItemCount = "SELECT COUNT(*) AS cnt FROM T_Item WHERE ItemActive = 1 AND AlertMail = 1;";
				SQLiteDataReader sqlReader = GetSqlDataReader(ItemCount);

				if (sqlReader != null && sqlReader.HasRows)
					if (sqlReader.Read())
						if (Convert.ToInt32(sqlReader["cnt"]) > 0)
							itemsWithEmail = true;
			}
			return itemsWithEmail;
		}

		/// <summary>
		/// Counts all T_Item rows, active or not; a failed query also gives 0.
		/// </summary>
		public int GetAmountOfItems()
		{
			int Anzahl = 0;

			string ItemCount = "SELECT COUNT(*) AS cnt FROM T_Item;";
			SQLiteDataReader SQLReader = GetSqlDataReader(ItemCount);

			if (SQLReader != null && SQLReader.HasRows)
				if (SQLReader.Read())
					Anzahl = Convert.ToInt32(SQLReader["cnt"]);

			return Anzahl;
		}

		/// <summary>
		/// Returns a reader over the rows whose ItemName equals itemName, matched through a
		/// parameter; the caller reads and closes it.
		/// </summary>
		public SQLiteDataReader GetItem(string itemName)
		{
			string CmdStr = "SELECT * FROM T_Item WHERE ItemName=@ItemName;";
			return GetSqlDataReader(CmdStr, new SQLiteParameter("@ItemName", itemName));
		}

		/// <summary>
		/// Ordering by UPPER(ItemName) sorts names without regard to case: apple, Banana, cherry,
		/// instead of Banana, apple, cherry, which plain byte order would give.
		/// </summary>
		public SQLiteDataReader GetAllItems()
		{
			string cmdStr = "SELECT * FROM T_Item ORDER BY UPPER(ItemName);";
			return GetSqlDataReader(cmdStr);
		}

		/// <summary>
		/// Deletes by the item's IID and reports success only when at least one row was removed; a
		/// failed statement also gives false, because SendSQLStr returns 0.
		/// </summary>
		public bool DeleteItem(Item_ item)
		{
            int deleted;
                deleted = SendSQLStr("DELETE FROM T_Item WHERE ID='" + item.IID + "';");
            if (deleted > 0) return true;
            else return false;
		}

		/// <summary>
		/// Returns ItemErrCodeSaved of the first row with the item's name, or 0 when none is found;
		/// the reader is closed here because this method opened it.
		/// </summary>
		public short GetErrCodeSaved(Item_ item)
		{
			short SavedErrCode = 0;
			string qryString = "SELECT * FROM T_Item WHERE ItemName=@ItemName;";

			SQLiteDataReader dtRead = GetSqlDataReader(qryString, new SQLiteParameter("@ItemName", item.ItemName));
			if (dtRead != null && dtRead.HasRows)
				if (dtRead.Read())
					SavedErrCode = Convert.ToInt16(dtRead["ItemErrCodeSaved"]);
			if (dtRead != null) dtRead.Close();
			return SavedErrCode;
		}

		/// <summary>
		/// Looks up ErrText for the numeric code; code 110, for example, finds the row added by the
		/// version update, and an unknown code gives an empty string.
		/// </summary>
		public string GetErrCodeText(int errCode)
		{
			string statusTxt = "";
			string qryString = "SELECT * FROM T_ErrCode WHERE ErrCode = " + errCode + ";";
			SQLiteDataReader dtRead = GetSqlDataReader(qryString);
			if (dtRead != null && dtRead.HasRows)
				if (dtRead.Read())
					statusTxt = Convert.ToString(dtRead["ErrText"]);
			if (dtRead != null) dtRead.Close();
			return statusTxt;
		}

		/// <summary>
		/// Copies the item's current ItemErrCode into ItemErrCodeSaved on every row with the same
		/// name, so a later GetErrCodeSaved returns it.
		/// </summary>
		public void UpdateItemErrCodeSaved(Item_ item)
		{
			string updStr = "UPDATE T_Item SET " +
				"ItemErrCodeSaved = " + item.ItemErrCode +
			" WHERE ItemName = @ItemName;";
			int updated = SendSQLStr(updStr, new SQLiteParameter("@ItemName", item.ItemName));
			if (updated == 0)
				noti.ShowText("DB-Error", "Update ItemErrCodeSaved in T_Item was not successful!", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public bool InsertItem(Item_ item)
		{
			string cmdStr = "INSERT INTO T_Item (" +
				"ItemName," +
				"ItemType," +
				"ItemDesc," +
				"ItemEmail," +
				"ItemHost," +
				"ItemInterval," +
				"ItemLastCheck," +
				"ItemMore," +
				"ItemTimeUnit," +
				"LogErr," +
				"LogSuc," +
				"LogUseOwn," +
				"AlertMail," +
				"AlertFile," +
				"AlertWeb," +
				"AlertTrigger," +
				"PingSend," +
				"PingTime," +
				"PingRespond," +
				"ServicesSelected,"+
				"ServiceCheckActive,"+
                "ServiceUser,"+
                "ServicePWD,"+
				"ServiceDomain,"+
				"SchedulerActive,"+
				"SchedulerSettings," +
				"ItemActive," +
				"ItemURL," +
				"ItemURLOpenInBrowser," +
				"ItemFileURL," +
				"TxtCheckActive," +
				"TxtFileSearch," +
				"TxtTextSearch," +
				"FTPActive," +
				"FTPServer," +
				"FTPPort," +
				"FTPUser," +
				"FTPPassword," +
				"FTPSearchStr," +
				"FTPPassiveMode," +
				"ItemSQLPort," +
				"ItemDataBase," +
				"ItemSQLiteFile," +
				"ItemSQLActive," +
				"ItemSQLQuery," +
				"ItemSQLUser," +
				"ItemSQLPwd," +
				"ItemSQLDBName," +
				"ItemSQLServerName," +
				"ItemPingActive," +
				"SearchFileDir," +
				"SearchFileString," +
				"SearchFileActive," +
				"SearchFileSizeKB," +
				"SearchFileAttribute," +
				"SpaceCheckShowStat," +
				"SpaceCheckDrive," +
				"SpaceCheckUnit," +
				"SpaceCheckActive," +
				"SpaceCheckURL," +
				"SpaceCheckUser," +
				"SpaceCheckPWD," +
				"SpaceCheckLowerLimit," +
				"ProcessCheckActive," +
				"ProcessSelected," +
				"ProcessUser," +
				"ProcessPWD," +
				"ProcessDomain," +
				"EventCheckActive," +
				"EventCheckApplication," +
				"EventCheckSystem," +
				"EventCheckError," +
				"EventCheckWarning," +
				"EventCheckInformation," +
				"EventCheckAge," +
				"EventSearchText," +
                "EventUser," +
                "EventPWD," +
				"EventDomain," +
				"ItemMultiSQLActive," +
				"ItemMultiSQLPort1," +
				"ItemMultiDataBase1," +
				"ItemMultiSQLiteFile1," +
				"ItemMultiSQLQuery1," +
				"ItemMultiSQLUser1," +
				"ItemMultiSQLPwd1," +
				"ItemMultiSQLDBName1," +
				"ItemMultiSQLServerName1," +
				"ItemMultiSQLPort2," +
				"ItemMultiDataBase2," +
				"ItemMultiSQLiteFile2," +
				"ItemMultiSQLQuery2," +
				"ItemMultiSQLUser2," +
				"ItemMultiSQLPwd2," +
				"ItemMultiSQLDBName2," +
				"ItemMultiSQLServerName2," +
                "VMWareActive," +
                "VMWareUser," +
                "VMWarePWD," +
                "VMWareLowerLimit," +
                "VMWareLimitUnit," +
                "VMWareSelectedDS," +
                "WebActive," +
                "WebURL," +
                "WebSearchTxt," +
              "AlertLogTxt," +
				"EmailSubject," +
				"EmailBody)" +
				"VALUES(@ItemName," +
				item.ItemType + ",@ItemDesc,@ItemEmail,@ItemHost," +
				item.ItemInterval + ",@ItemLastCheck,@ItemMore," +
				item.ItemTimeUnit + "," +
				item.LogErr + "," +
				item.LogSuc + "," +
				item.LogUseOwn + "," +
				item.AlertMail + "," +
				item.AlertFile + "," +
				item.AlertWeb + "," +
				item.AlertTrigger + "," +
				item.PingSend + "," +
				item.PingTime + "," +
				item.PingRespond + ",@ServicesSelected," +
				item.ServiceCheckActive + ",@ServiceUser,@ServicePWD,@ServiceDomain," +
				item.SchedulerActive + ",@SchedulerSettings," +
				item.ItemActive + ",@ItemURL," +
				item.ItemURLOpenInBrowser + ",@ItemFileURL," +
				item.TxtCheckActive + ",@TxtFileSearch,@TxtTextSearch," +
				item.FTPActive + ",@FTPServer," +
				item.FTPPort + ",@FTPUser,@FTPPassword,@FTPSearchStr," +
				item.FTPPassiveMode + "," +
				item.ItemSQLPort + "," +
				item.ItemDataBase + ",@ItemSQLiteFile," +
				item.ItemSQLActive + ",@ItemSQLQuery,@ItemSQLUser,@ItemSQLPwd,@ItemSQLDBName,@ItemSQLServerName," +
				item.ItemPingActive + ",@SearchFileDir,@SearchFileString," +
				item.SearchFileActive + ",@SearchFileSizeKB," +
				item.SearchFileAttribute + "," +
				item.SpaceCheckShowStat + "," +
				item.SpaceCheckDrive + "," +
				item.SpaceCheckUnit + "," +
				item.SpaceCheckActive + ",@SpaceCheckURL,@SpaceCheckUser,@SpaceCheckPWD," +
				item.SpaceCheckLowerLimit + "," +
				item.ProcessCheckActive + ",@ProcessSelected,@ProcessUser,@ProcessPWD,@ProcessDomain," +
				item.EventCheckActive + "," +
				item.EventCheckApplication + "," +
				item.EventCheckSystem + "," +
				item.EventCheckError + "," +
				item.EventCheckWarning + "," +
				item.EventCheckInformation + "," +
				item.EventCheckAge + ",@EventSearchText,@EventUser,@EventPWD,@EventDomain," +
				item.ItemMultiSQLActive + "," +
				item.ItemMultiSQLPort1 + "," +
				item.ItemMultiDataBase1 + ",@ItemMultiSQLiteFile1,@ItemMultiSQLQuery1,@ItemMultiSQLUser1,@ItemMultiSQLPwd1,@ItemMultiSQLDBName1,@ItemMultiSQLServerName1," +
				item.ItemMultiSQLPort2 + "," +
				item.ItemMultiDataBase2 + ",@ItemMultiSQLiteFile2,@ItemMultiSQLQuery2,@ItemMultiSQLUser2,@ItemMultiSQLPwd2,@ItemMultiSQLDBName2,@ItemMultiSQLServerName2," +
				item.VMWareActive + ",@VMWareUser,@VMWarePWD," +
				item.VMWareLowerLimit + "," +
				item.VMWareLimitUnit + ",@VMWareSelectedDS," +
				item.WebActive + ",@WebURL,@WebSearchTxt,@AlertLogTxt,@EmailSubject,@EmailBody);";

			// SearchFileSizeKB is bound like the text fields, with ?? "", and not joined into the
			// SQL like the other size and limit fields.
			int added = SendSQLStr(cmdStr,
				new SQLiteParameter("@ItemName", item.ItemName ?? ""),
				new SQLiteParameter("@ItemDesc", item.ItemDesc ?? ""),
				new SQLiteParameter("@ItemEmail", item.ItemEmail ?? ""),
				new SQLiteParameter("@ItemHost", item.ItemHost ?? ""),
				new SQLiteParameter("@ItemLastCheck", item.ItemLastCheck ?? ""),
				new SQLiteParameter("@ItemMore", item.ItemMore ?? ""),
				new SQLiteParameter("@ServicesSelected", item.ServicesSelected ?? ""),
				new SQLiteParameter("@ServiceUser", item.ServiceUser ?? ""),
				new SQLiteParameter("@ServicePWD", item.ServicePWD ?? ""),
				new SQLiteParameter("@ServiceDomain", item.ServiceDomain ?? ""),
				new SQLiteParameter("@SchedulerSettings", item.SchedulerSettings ?? ""),
				new SQLiteParameter("@ItemURL", item.ItemURL ?? ""),
				new SQLiteParameter("@ItemFileURL", item.ItemFileURL ?? ""),
				new SQLiteParameter("@TxtFileSearch", item.TxtFileSearch ?? ""),
				new SQLiteParameter("@TxtTextSearch", item.TxtTextSearch ?? ""),
				new SQLiteParameter("@FTPServer", item.FTPServer ?? ""),
				new SQLiteParameter("@FTPUser", item.FTPUser ?? ""),
				new SQLiteParameter("@FTPPassword", item.FTPPassword ?? ""),
				new SQLiteParameter("@FTPSearchStr", item.FTPSearchStr ?? ""),
				new SQLiteParameter("@ItemSQLiteFile", item.ItemSQLiteFile ?? ""),
				new SQLiteParameter("@ItemSQLQuery", item.ItemSQLQuery ?? ""),
				new SQLiteParameter("@ItemSQLUser", item.ItemSQLUser ?? ""),
				new SQLiteParameter("@ItemSQLPwd", item.ItemSQLPwd ?? ""),
				new SQLiteParameter("@ItemSQLDBName", item.ItemSQLDBName ?? ""),
				new SQLiteParameter("@ItemSQLServerName", item.ItemSQLServerName ?? ""),
				new SQLiteParameter("@SearchFileDir", item.SearchFileDir ?? ""),
				new SQLiteParameter("@SearchFileString", item.SearchFileString ?? ""),
				new SQLiteParameter("@SearchFileSizeKB", item.SearchFileSizeKB ?? ""),
				new SQLiteParameter("@SpaceCheckURL", item.SpaceCheckURL ?? ""),
				new SQLiteParameter("@SpaceCheckUser", item.SpaceCheckUser ?? ""),
				new SQLiteParameter("@SpaceCheckPWD", item.SpaceCheckPWD ?? ""),
				new SQLiteParameter("@ProcessSelected", item.ProcessSelected ?? ""),
				new SQLiteParameter("@ProcessUser", item.ProcessUser ?? ""),
				new SQLiteParameter("@ProcessPWD", item.ProcessPWD ?? ""),
				new SQLiteParameter("@ProcessDomain", item.ProcessDomain ?? ""),
				new SQLiteParameter("@EventSearchText", item.EventSearchText ?? ""),
				new SQLiteParameter("@EventUser", item.EventUser ?? ""),
				new SQLiteParameter("@EventPWD", item.EventPWD ?? ""),
				new SQLiteParameter("@EventDomain", item.EventDomain ?? ""),
				new SQLiteParameter("@ItemMultiSQLiteFile1", item.ItemMultiSQLiteFile1 ?? ""),
				new SQLiteParameter("@ItemMultiSQLQuery1", item.ItemMultiSQLQuery1 ?? ""),
				new SQLiteParameter("@ItemMultiSQLUser1", item.ItemMultiSQLUser1 ?? ""),
				new SQLiteParameter("@ItemMultiSQLPwd1", item.ItemMultiSQLPwd1 ?? ""),
				new SQLiteParameter("@ItemMultiSQLDBName1", item.ItemMultiSQLDBName1 ?? ""),
				new SQLiteParameter("@ItemMultiSQLServerName1", item.ItemMultiSQLServerName1 ?? ""),
				new SQLiteParameter("@ItemMultiSQLiteFile2", item.ItemMultiSQLiteFile2 ?? ""),
				new SQLiteParameter("@ItemMultiSQLQuery2", item.ItemMultiSQLQuery2 ?? ""),
				new SQLiteParameter("@ItemMultiSQLUser2", item.ItemMultiSQLUser2 ?? ""),
				new SQLiteParameter("@ItemMultiSQLPwd2", item.ItemMultiSQLPwd2 ?? ""),
				new SQLiteParameter("@ItemMultiSQLDBName2", item.ItemMultiSQLDBName2 ?? ""),
				new SQLiteParameter("@ItemMultiSQLServerName2", item.ItemMultiSQLServerName2 ?? ""),
				new SQLiteParameter("@VMWareUser", item.VMWareUser ?? ""),
				new SQLiteParameter("@VMWarePWD", item.VMWarePWD ?? ""),
				new SQLiteParameter("@VMWareSelectedDS", item.VMWareSelectedDS ?? ""),
				new SQLiteParameter("@WebURL", item.WebURL ?? ""),
				new SQLiteParameter("@WebSearchTxt", item.WebSearchTxt ?? ""),
				new SQLiteParameter("@AlertLogTxt", item.AlertLogTxt ?? ""),
				new SQLiteParameter("@EmailSubject", item.EmailSubject ?? ""),
				new SQLiteParameter("@EmailBody", item.EmailBody ?? ""));
			if (added == 0)
            {
                noti.ShowText("DB-Error", "Insert was not successful!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            else
            {
                return true;
            }
		}

		/// <summary>
		/// ItemActivateAll and ItemDeactivateAll change every row, while ItemActivate and
		/// ItemDeactivate match the numeric ID column against item.IID.
		/// </summary>
		public void ItemActivateAll()
		{
			SendSQLStr("UPDATE T_Item SET ItemActive=1;");
		}
		public void ItemActivate(Item_ item)
		{
			SendSQLStr("UPDATE T_Item SET ItemActive=1 WHERE ID=" + item.IID + ";");
		}
		public void ItemDeactivate(Item_ item)
		{
			SendSQLStr("UPDATE T_Item SET ItemActive=0 WHERE ID=" + item.IID + ";");
		}
		public void ItemDeactivateAll()
		{
			SendSQLStr("UPDATE T_Item SET ItemActive=0;");
		}

		#endregion T_Item

		#region MsSQL

		/// <summary>
		/// Builds a quoted, comma-separated list of the names of items whose LogUseOwn is 1, for an
		/// SQL IN list, with single quotes in names doubled. For names A and B the text grows from
		/// ' to 'A',' and then to 'A','B',' and cutting the last two characters leaves 'A','B'.
		/// With no such items only the opening quote remains, length 1, and an empty string is
		/// returned. Errors are not caught here.
		/// </summary>
		public string GetUseOwnLogNames()
		{
			string returnStr = "'";
			DataSet ds = new DataSet();
			SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter("SELECT ItemName FROM T_Item WHERE LogUseOwn=1;", con);
			dataAdapter.Fill(ds);
			foreach (DataRow dr in ds.Tables[0].Rows)
			{
				returnStr = returnStr + dr["ItemName"].ToString().Replace("'", "''") + "','";
			}
			if (returnStr.Length > 1)
				returnStr = returnStr.Substring(0, returnStr.Length - 2);
			else
				returnStr = "";
			return returnStr;
		}

		/// <summary>
		/// Chooses the login data from the item: when multi-SQL is active, set 1 wins over set 2;
		/// otherwise the single SQL settings are used when ItemSQLActive is 1. If neither applies,
		/// the strings stay empty and the connection attempt still follows with them. On failure
		/// ItemErrCode becomes 7 unless testbutton is set, so a connection test does not change the
		/// item's status.
		/// </summary>
		public bool MSSQLOpenCon(Item_ itm, bool testbutton = false)
		{
			string itemServerName = "";
			string itemDBName = "";
			string itemUser = "";
			string itemPwd = "";
			if (itm.ItemMultiSQLActive == 1)
			{
				if (itm.ItemMulti1 == 1)
				{
					itemServerName = itm.ItemMultiSQLServerName1;
					itemDBName = itm.ItemMultiSQLDBName1;
					itemUser = itm.ItemMultiSQLUser1;
					itemPwd = itm.ItemMultiSQLPwd1;
				}
				else
					if (itm.ItemMulti2 == 1)
					{
						itemServerName = itm.ItemMultiSQLServerName2;
						itemDBName = itm.ItemMultiSQLDBName2;
						itemUser = itm.ItemMultiSQLUser2;
						itemPwd = itm.ItemMultiSQLPwd2;
					}
					else
						noti.ShowText("Error", "MSSQL connection could not be established", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
				if (itm.ItemSQLActive == 1)
				{
					itemServerName = itm.ItemSQLServerName;
					itemDBName = itm.ItemSQLDBName;
					itemUser = itm.ItemSQLUser;
					itemPwd = itm.ItemSQLPwd;
				}

			// Uses SQL Server authentication with the given user and password;
			// Trusted_Connection=no turns off Windows login, and connection timeout=10 limits how
			// long an open may take, in seconds.
			string sqlconnstr = "user id=" + itemUser + ";" +
				"password=" + itemPwd + ";server=" + itemServerName + ";" +
				                                "database=" + itemDBName + "; Trusted_Connection=no;connection timeout=10";
			try
			{
				// Every open stores a new object in sqlCon; callers pair each open with
				// MSSQLCloseCon, which acts on whatever sqlCon holds.
				sqlCon = new System.Data.SqlClient.SqlConnection(sqlconnstr);
				sqlCon.Open();
				return true;
			}
			catch (Exception exc)
			{
				string NotifyText;
				NotifyText = "ERROR executing MSSQL Query:\n\nException Text:\n" + exc.ToString();
				noti.ShowText("DB-Error", NotifyText, MessageBoxButtons.OK, MessageBoxIcon.Error);
				if (!testbutton)
					itm.ItemErrCode = 7;
				SystemLog_ sysLog = SystemLog_.GetInstance();
				sysLog.WriteSysLog("ERROR executing MSSQL Query: Exception Text: " + exc.ToString(), this, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString() + " ItemName=" + itm.ItemName);
				return false;
			}
		}

		/// <summary>
		/// Needs MSSQLOpenCon to have assigned sqlCon at least once; a connection that is not open
		/// is left alone.
		/// </summary>
		public void MSSQLCloseCon()
		{
			if (sqlCon.State == System.Data.ConnectionState.Open)
			{
				sqlCon.Close();
			}
		}

		/// <summary>
		/// Picks the query from the single SQL setting first and only then from multi set 1 or 2,
		/// which is the reverse of the order MSSQLOpenCon uses. It runs on sqlCon, which must be
		/// open, and returns the reader for the caller to close, or null after reporting the error.
		/// </summary>
		public System.Data.SqlClient.SqlDataReader MSSQLSendQueryDataReader(Item_ itm)
		{
			string sqlQuery = "";
			if (itm.ItemSQLActive == 1)
				sqlQuery = itm.ItemSQLQuery;
			else
				if (itm.ItemMultiSQLActive == 1)
					if (itm.ItemMulti1 == 1)
						sqlQuery = itm.ItemMultiSQLQuery1;
					else
						if (itm.ItemMulti2 == 1)
							sqlQuery = itm.ItemMultiSQLQuery2;
			try
			{
				System.Data.SqlClient.SqlCommand sqlCom = new System.Data.SqlClient.SqlCommand(sqlQuery, sqlCon);
				return sqlCom.ExecuteReader();
			}
			catch (Exception exc)
			{
				noti.ShowText("DB-Query", "Error executing MSSQL-Query\n\nException:\n" + exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
				SystemLog_ sysLog = SystemLog_.GetInstance();
				sysLog.WriteSysLog("Error executing MSSQL-Query. Exception: " + exc.Message, this, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString() + " Item Name=" + itm.ItemName);
				return null;
			}
		}

		/// <summary>
		/// Uses the same query choice as the reader version, but first replaces CRLF line breaks
		/// with spaces and trims outer spaces, then fills a DataSet; the result is null on error.
		/// </summary>
		public DataSet MSSQLSendQueryDataSet(Item_ itm)
		{
			string sqlQuery = "";
			if (itm.ItemSQLActive == 1)
				sqlQuery = itm.ItemSQLQuery;
			else
				if (itm.ItemMultiSQLActive == 1)
					if (itm.ItemMulti1 == 1)
						sqlQuery = itm.ItemMultiSQLQuery1;
					else
						if (itm.ItemMulti2 == 1)
							sqlQuery = itm.ItemMultiSQLQuery2;
			try
			{
                sqlQuery = sqlQuery.Replace("\r\n", " ");
                sqlQuery = sqlQuery.Trim(new char[] { ' ' });
                
                DataSet ds = new DataSet();
				System.Data.SqlClient.SqlDataAdapter dataAdapter = new System.Data.SqlClient.SqlDataAdapter(sqlQuery, sqlCon);
				dataAdapter.Fill(ds);
				return ds;
			}
			catch (Exception exc)
			{
				noti.ShowText("DB-Query", "Error executing MSSQL-Query\n\nException:\n" + exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
				SystemLog_ sysLog = SystemLog_.GetInstance();
				sysLog.WriteSysLog("Error executing MSSQL-Query. Exception: " + exc.Message, this, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString() + " ItemName=" + itm.ItemName);
				return null;
			}
		}

		/// <summary>
		/// Opens with testbutton set, so a failure leaves the item's error code alone and is
		/// reported by MSSQLOpenCon; after a successful open it shows a note and closes again.
		/// </summary>
		public void MSSQLTestConnection(Item_ itm)
		{
			if (MSSQLOpenCon(itm, true))
			{
				noti.ShowText("DB-Connection", "MSSQL connection successful established", MessageBoxButtons.OK, MessageBoxIcon.Information);
				MSSQLCloseCon();
			}
		}
		#endregion MsSQL

		#region OracleDB

        /// <summary>
        /// Chooses login data in the same order as MSSQLOpenCon and also takes the port; on failure
        /// ItemErrCode becomes 10 unless testbutton is set.
        /// </summary>
        public bool OracleOpenCon(Item_ itm, bool testbutton = false)
        {
            string itemServerName = "";
            int itemPort = 0;
            string itemDBName = "";
            string itemUser = "";
            string itemPwd = "";

            if (itm.ItemMultiSQLActive == 1)
            {
                if (itm.ItemMulti1 == 1)
                {
                    itemServerName = itm.ItemMultiSQLServerName1;
                    itemPort = itm.ItemMultiSQLPort1;
                    itemDBName = itm.ItemMultiSQLDBName1;
                    itemUser = itm.ItemMultiSQLUser1;
                    itemPwd = itm.ItemMultiSQLPwd1;
                }
                else
                    if (itm.ItemMulti2 == 1)
                    {
                        itemServerName = itm.ItemMultiSQLServerName2;
                        itemPort = itm.ItemMultiSQLPort2;
                        itemDBName = itm.ItemMultiSQLDBName2;
                        itemUser = itm.ItemMultiSQLUser2;
                        itemPwd = itm.ItemMultiSQLPwd2;
                    }
                    else
                        noti.ShowText("Error", "Oracle connection could not be established", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
                if (itm.ItemSQLActive == 1)
                {
                    itemServerName = itm.ItemSQLServerName;
                    itemPort = itm.ItemSQLPort;
                    itemDBName = itm.ItemSQLDBName;
                    itemUser = itm.ItemSQLUser;
                    itemPwd = itm.ItemSQLPwd;
                }

            // Builds an inline connect descriptor from host, port and service name, so no tnsnames
            // entry is needed. For example, host srv1, port 1521 and service svc give
            // (HOST=srv1)(PORT=1521) and (SERVICE_NAME=svc).
            string sqlconnstr = "user id=" + itemUser + ";" +
                      "password=" + itemPwd + ";" +
                      "data source=(DESCRIPTION=(ADDRESS=(PROTOCOL=tcp)(HOST=" + itemServerName + ")(PORT=" + itemPort + "))(CONNECT_DATA=(SERVICE_NAME=" + itemDBName + ")))";

            // oraCon is reused, so this string replaces the settings of the item that used it
            // before.
            oraCon.ConnectionString = sqlconnstr;

            try
            {
                oraCon.Open();
                return true;
            }
            catch (Exception exc)
            {
                string NotifyText;
                NotifyText = "ERROR executing Oracle Query:\n\nException Text:\n" + exc.Message;
                noti.ShowText("DB-Error", NotifyText, MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (!testbutton)
                    itm.ItemErrCode = 10;
                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog("ERROR executing Oracle Query: Exception Text: " + exc.Message, this, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString() + " ItemName=" + itm.ItemName);
                return false;
            }
        }

        /// <summary>
        /// Runs the chosen query on oraCon through a command created from it. Line breaks become
        /// spaces, outer spaces are trimmed, and one trailing semicolon is removed before
        /// execution. An empty query makes Substring throw, which is caught and gives null.
        /// </summary>
        public Oracle.DataAccess.Client.OracleDataReader OracleSendQueryDataReader(Item_ itm)
        {
            string sqlQuery = "";
            if (itm.ItemSQLActive == 1)
                sqlQuery = itm.ItemSQLQuery;
            else
                if (itm.ItemMultiSQLActive == 1)
                    if (itm.ItemMulti1 == 1)
                        sqlQuery = itm.ItemMultiSQLQuery1;
                    else
                        if (itm.ItemMulti2 == 1)
                            sqlQuery = itm.ItemMultiSQLQuery2;
            try
            {
                Oracle.DataAccess.Client.OracleCommand oraCom = oraCon.CreateCommand();
                sqlQuery = sqlQuery.Replace("\r\n", " ");
                sqlQuery = sqlQuery.Trim(new char[] { ' ' });
                // For example, 'SELECT 1 FROM DUAL;' becomes 'SELECT 1 FROM DUAL'; only one final
                // semicolon is removed.
                if (sqlQuery.Substring(sqlQuery.Length - 1, 1) == ";") sqlQuery = sqlQuery.Substring(0, sqlQuery.Length - 1);
                oraCom.CommandText = sqlQuery;

                return oraCom.ExecuteReader();
            }
            catch (Exception exc)
            {
                noti.ShowText("DB-Query", "Error executing Oracle-Query: " + itm.ItemName + "\n\nException:\n" + exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog("Error executing Oracle-Query: " + itm.ItemName + " Exception: " + exc.Message, this, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString() + " ItemName=" + itm.ItemName + "\nQuery: " + sqlQuery);
                return null;
            }
        }

        /// <summary>
        /// Applies the same clean-up as the reader version, including removing the trailing
        /// semicolon, then fills a DataSet through an adapter on oraCon; the result is null on
        /// error.
        /// </summary>
        public DataSet OracleSendQueryDataSet(Item_ itm)
        {
            string sqlQuery = "";
            if (itm.ItemSQLActive == 1)
                sqlQuery = itm.ItemSQLQuery;
            else
                if (itm.ItemMultiSQLActive == 1)
                    if (itm.ItemMulti1 == 1)
                        sqlQuery = itm.ItemMultiSQLQuery1;
                    else
                        if (itm.ItemMulti2 == 1)
                            sqlQuery = itm.ItemMultiSQLQuery2;
            try
            {
                sqlQuery = sqlQuery.Replace("\r\n", " ");
                sqlQuery = sqlQuery.Trim(new char[] { ' ' });
                if (sqlQuery.Substring(sqlQuery.Length - 1, 1) == ";") sqlQuery = sqlQuery.Substring(0, sqlQuery.Length - 1);
                DataSet ds = new DataSet();
                Oracle.DataAccess.Client.OracleDataAdapter dataAdapter = new Oracle.DataAccess.Client.OracleDataAdapter(sqlQuery, oraCon);
                dataAdapter.Fill(ds);
                return ds;
            }
            catch (Exception exc)
            {
                noti.ShowText("DB-Query", "Error executing Oracle-Query: " + itm.ItemName + "\n\nException:\n" + exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog("Error executing Oracle-Query: " + itm.ItemName + " Exception: " + exc.Message, this, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString() + " ItemName=" + itm.ItemName);
                return null;
            }
        }

        /// <summary>
        /// oraCon exists from construction, so this can be called before any open; it only closes a
        /// connection that is open.
        /// </summary>
        public void OracleCloseCon()
        {
            if (oraCon.State == System.Data.ConnectionState.Open)
            {
                oraCon.Close();
            }
        }
        
        /// <summary>
        /// Opens with testbutton set, so a failure leaves the item's error code alone and is
        /// reported by OracleOpenCon; after a successful open it shows a note and closes again.
        /// </summary>
        public void OracleTestConnection(Item_ itm)
        {
            if (OracleOpenCon(itm, true))
            {
                noti.ShowText("DB-Connection", "Oracle connection successful established", MessageBoxButtons.OK, MessageBoxIcon.Information);
                OracleCloseCon();
            }
        }
		#endregion OracleDB
		#region SQLite

		/// <summary>
		/// Picks the SQLite file from multi set 1 or 2, then from ItemSQLiteFile, and otherwise
		/// falls back to the program's own database file in gs.DataBaseName. The new connection
		/// goes into sqliteCon. Unlike the other OpenCon methods, it has no test flag and does not
		/// set ItemErrCode on failure.
		/// </summary>
		public bool SQLiteOpenCon(Item_ itm)
		{
			string itemSqliteFilePath = "";
			if (itm.ItemMultiSQLActive == 1)
			{
				if (itm.ItemMulti1 == 1)
					itemSqliteFilePath = itm.ItemMultiSQLiteFile1;
				else
					if (itm.ItemMulti2 == 1)
						itemSqliteFilePath = itm.ItemMultiSQLiteFile2;
					else
						noti.ShowText("Error", "SQLite connection could not be established", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
				if (itm.ItemSQLActive == 1)
					itemSqliteFilePath = itm.ItemSQLiteFile;
				else
					itemSqliteFilePath = gs.DataBaseName;
			try
			{
				sqliteCon = new SQLiteConnection();
				// Data Source is the file path chosen above.
				sqliteCon.ConnectionString = "Data Source=" + itemSqliteFilePath;
				sqliteCon.Open();
				return true;
			}
			catch (Exception exc)
			{
				Notify_ noti = Notify_.GetInstance();
				noti.ShowText("DB-Error", "Error connection to database " + gs.DataBaseName + "\n\n\n\n\n\nException Text:\n" + exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
				SystemLog_ sysLog = SystemLog_.GetInstance();
				sysLog.WriteSysLog("Error connection to database " + gs.DataBaseName + ". " + exc.Message, this, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString() + " ItemName=" + itm.ItemName);
				return false;
			}
		}

		/// <summary>
		/// Needs SQLiteOpenCon to have assigned sqliteCon at least once; a connection that is not
		/// open is left alone.
		/// </summary>
		public void SQLiteCloseCon()
		{
			if (sqliteCon.State == System.Data.ConnectionState.Open)
			{
				sqliteCon.Close();
			}
		}

        /// <summary>
        /// Shows the success or failure message itself and closes the connection again after
        /// success.
        /// </summary>
        public void SQLiteTestConnection(Item_ itm)
        {
            if (SQLiteOpenCon(itm))
            {
                noti.ShowText("DB-Connection", "SQLite connection successful established", MessageBoxButtons.OK, MessageBoxIcon.Information);
                SQLiteCloseCon();
            }
            else
                noti.ShowText("DB-Connection", "SQLite connection NOT established", MessageBoxButtons.OK, MessageBoxIcon.Error);            
        }
		/// <summary>
		/// Uses the same query choice as the other SendQuery methods, replaces CRLF with spaces,
		/// trims outer spaces and fills a DataSet on sqliteCon; the result is null on error.
		/// </summary>
		public DataSet SQLiteSendQueryDataSet(Item_ itm)
		{
			string sqlQuery = "";
			if (itm.ItemSQLActive == 1)
				sqlQuery = itm.ItemSQLQuery;
			else
				if (itm.ItemMultiSQLActive == 1)
					if (itm.ItemMulti1 == 1)
						sqlQuery = itm.ItemMultiSQLQuery1;
					else
						if (itm.ItemMulti2 == 1)
							sqlQuery = itm.ItemMultiSQLQuery2;
			try
			{
				sqlQuery = sqlQuery.Replace("\r\n", " ");
				sqlQuery = sqlQuery.Trim(new char[] { ' ' });
				DataSet ds = new DataSet();
				SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter(sqlQuery, sqliteCon);
				dataAdapter.Fill(ds);
				return ds;
			}
			catch (Exception exc)
			{
				noti.ShowText("DB-Query", "Error executing SQLite-Query\n\nException:\n" + exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
				SystemLog_ sysLog = SystemLog_.GetInstance();
				sysLog.WriteSysLog("Error executing SQLite-Query. Exception: " + exc.Message, this, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString() + " ItemName=" + itm.ItemName);
				return null;
			}
		}

		/// <summary>
		/// Only CRLF is replaced here; outer spaces are not trimmed, unlike the DataSet version.
		/// The returned reader is open on sqliteCon and is the caller's to close.
		/// </summary>
		public System.Data.SQLite.SQLiteDataReader SQLiteSendQueryDataReader(Item_ itm)
		{
            string sqlQuery = "";
			if (itm.ItemSQLActive == 1)
				sqlQuery = itm.ItemSQLQuery;
			else
				if (itm.ItemMultiSQLActive == 1)
					if (itm.ItemMulti1 == 1)
						sqlQuery = itm.ItemMultiSQLQuery1;
					else
						if (itm.ItemMulti2 == 1)
							sqlQuery = itm.ItemMultiSQLQuery2;
            try
            {
                System.Data.SQLite.SQLiteCommand sqlCom = sqliteCon.CreateCommand();
                sqlQuery = sqlQuery.Replace("\r\n", " ");
                sqlCom.CommandText = sqlQuery;

                return sqlCom.ExecuteReader();
            }
            catch (Exception exc)
            {
                noti.ShowText("DB-Query", "Error executing SQLite-Query\n\nException:\n" + exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
                SystemLog_ sysLog = SystemLog_.GetInstance();
                sysLog.WriteSysLog("Error executing SQLite-Query, Exception: " + exc.Message, this, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString() + " ItemName=" + itm.ItemName);
                return null;
            }
		}
		#endregion SQLite

		#region MySQL

		/// <summary>
		/// Chooses login data in the same order as MSSQLOpenCon; on failure ItemErrCode becomes 80
		/// unless testbutton is set.
		/// </summary>
		public bool MySQLOpenCon(Item_ itm, bool testbutton = false)
		{
			string itemServerName = "";
			string itemDBName = "";
			string itemUser = "";
			string itemPwd = "";
			if (itm.ItemMultiSQLActive == 1)
			{
				if (itm.ItemMulti1 == 1)
				{
					itemServerName = itm.ItemMultiSQLServerName1;
					itemDBName = itm.ItemMultiSQLDBName1;
					itemUser = itm.ItemMultiSQLUser1;
					itemPwd = itm.ItemMultiSQLPwd1;
				}
				else
					if (itm.ItemMulti2 == 1)
					{
						itemServerName = itm.ItemMultiSQLServerName2;
						itemDBName = itm.ItemMultiSQLDBName2;
						itemUser = itm.ItemMultiSQLUser2;
						itemPwd = itm.ItemMultiSQLPwd2;
					}
					else
						noti.ShowText("Error", "MySQL connection could not be established", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
				if (itm.ItemSQLActive == 1)
				{
					itemServerName = itm.ItemSQLServerName;
					itemDBName = itm.ItemSQLDBName;
					itemUser = itm.ItemSQLUser;
					itemPwd = itm.ItemSQLPwd;
				}

			// Uses uid and password keys with a 10-second connection timeout; no port is given, so
			// the MySQL client uses its default.
			string mysqlconnstr = "uid=" + itemUser + ";" +
				"password=" + itemPwd + ";server=" + itemServerName + ";" +
				"database=" + itemDBName + "; connection timeout=10";
			try
			{
				mysqlCon = new MySql.Data.MySqlClient.MySqlConnection(mysqlconnstr);
				mysqlCon.Open();
				return true;
			}
			catch (Exception exc)
			{
				string NotifyText;
				NotifyText = "ERROR executing MySQL Query:\n\nException Text:\n" + exc.ToString();
				noti.ShowText("DB-Error", NotifyText, MessageBoxButtons.OK, MessageBoxIcon.Error);
				if (!testbutton)
					itm.ItemErrCode = 80;
				SystemLog_ sysLog = SystemLog_.GetInstance();
				sysLog.WriteSysLog("ERROR executing MySQL Query: Exception Text: " + exc.ToString(), this, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString() + " ItemName=" + itm.ItemName);
				return false;
			}
		}

		/// <summary>
		/// Needs MySQLOpenCon to have assigned mysqlCon at least once; a connection that is not
		/// open is left alone.
		/// </summary>
		public void MySQLCloseCon()
		{
			if (mysqlCon.State == System.Data.ConnectionState.Open)
			{
				mysqlCon.Close();
			}
		}

		/// <summary>
		/// Runs the chosen query text unchanged, without line-break or space clean-up, and returns
		/// the reader for the caller to close, or null on error.
		/// </summary>
		public MySql.Data.MySqlClient.MySqlDataReader MySQLSendQueryDataReader(Item_ itm)
		{
			string sqlQuery = "";
			if (itm.ItemSQLActive == 1)
				sqlQuery = itm.ItemSQLQuery;
			else
				if (itm.ItemMultiSQLActive == 1)
					if (itm.ItemMulti1 == 1)
						sqlQuery = itm.ItemMultiSQLQuery1;
					else
						if (itm.ItemMulti2 == 1)
							sqlQuery = itm.ItemMultiSQLQuery2;

			try
			{
				MySql.Data.MySqlClient.MySqlCommand sqlCom = new MySql.Data.MySqlClient.MySqlCommand(sqlQuery, mysqlCon);
				return sqlCom.ExecuteReader();
			}
			catch (Exception exc)
			{
				noti.ShowText("DB-Query", "Error executing MySQL-Query\n\nException:\n" + exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
				SystemLog_ sysLog = SystemLog_.GetInstance();
				sysLog.WriteSysLog("Error executing MySQL-Query. Exception: " + exc.Message, this, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString() + " ItemName=" + itm.ItemName);
				return null;
			}
		}

		/// <summary>
		/// Replaces CRLF with spaces and trims outer spaces, then fills a DataSet on mysqlCon; the
		/// result is null on error.
		/// </summary>
		public DataSet MySQLSendQueryDataSet(Item_ itm)
		{
			string sqlQuery = "";
			if (itm.ItemSQLActive == 1)
				sqlQuery = itm.ItemSQLQuery;
			else
				if (itm.ItemMultiSQLActive == 1)
					if (itm.ItemMulti1 == 1)
						sqlQuery = itm.ItemMultiSQLQuery1;
					else
						if (itm.ItemMulti2 == 1)
							sqlQuery = itm.ItemMultiSQLQuery2;
			try
			{
				sqlQuery = sqlQuery.Replace("\r\n", " ");
				sqlQuery = sqlQuery.Trim(new char[] { ' ' });
				DataSet ds = new DataSet();
				MySql.Data.MySqlClient.MySqlDataAdapter dataAdapter = new MySql.Data.MySqlClient.MySqlDataAdapter(sqlQuery, mysqlCon);
				dataAdapter.Fill(ds);
				return ds;
			}
			catch (Exception exc)
			{
				noti.ShowText("DB-Query", "Error executing MySQL-Query\n\nException:\n" + exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
				SystemLog_ sysLog = SystemLog_.GetInstance();
				sysLog.WriteSysLog("Error executing MySQL-Query. Exception: " + exc.Message, this, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString() + " ItemName=" + itm.ItemName);
				return null;
			}
		}

		/// <summary>
		/// Opens with testbutton set, so a failure leaves the item's error code alone and is
		/// reported by MySQLOpenCon; after a successful open it shows a note and closes again.
		/// </summary>
		public void MySQLTestConnection(Item_ itm)
		{
			if (MySQLOpenCon(itm, true))
			{
				noti.ShowText("DB-Connection", "MySQL connection successful established", MessageBoxButtons.OK, MessageBoxIcon.Information);
				MySQLCloseCon();
			}
		}
		#endregion MySQL

		#region T_Log

		public void LogMsg(string tim, string itemName, string itemHost, string msg)
		{

			// Reformats tim to zero-padded yyyy-MM-dd HH:mm:ss, so comparing the stored text, as
			// ORDER BY DateTime in LogGetDataSet does, follows time order. Convert.ToDateTime
			// reads tim in the current culture and throws a FormatException for text it cannot
			// parse; that exception is not caught here.
			tim = Convert.ToDateTime(tim).ToString("yyyy-MM-dd HH:mm:ss");

			// The formatted time is placed inside quotes in the SQL, while name, host and message
			// are parameters, with null stored as an empty string.
			string insertStr = "INSERT INTO T_Log (" +
					"DateTime," +
					"Name," +
					"Host," +
					"Desc)" +
					"VALUES('" +
					tim + "',@Name,@Host,@Desc);";

			int added = SendSQLStr(insertStr,
				new SQLiteParameter("@Name", itemName ?? ""),
				new SQLiteParameter("@Host", itemHost ?? ""),
				new SQLiteParameter("@Desc", msg ?? ""));
			if (added == 0)
				noti.ShowText("DB-Error", "Insert into T_Log was not successful!", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Returns log rows newest first. Without logName it returns every entry except those of
		/// items that keep their own log, using GetUseOwnLogNames for the NOT IN list; with logName
		/// it returns only that name's entries. When loadAll is false, the result is limited to the
		/// 1000 newest rows. GetUseOwnLogNames runs before the try, so its exceptions are not
		/// caught here.
		/// </summary>
		public DataTable LogGetDataSet(string logName = "", bool loadAll = false)
		{
			string ownLogNames = GetUseOwnLogNames();
			try
			{
				SQLiteDataAdapter sdaAdapter;
				DataTable dtTable = new DataTable();

				if ( loadAll)
				{
					if ( logName == "" )
						sdaAdapter = new SQLiteDataAdapter("SELECT DateTime,Name,Host,Desc FROM T_Log WHERE Name NOT IN (" + ownLogNames + ") ORDER BY DateTime Desc;", con);
					else
						sdaAdapter = new SQLiteDataAdapter("SELECT DateTime,Name,Host,Desc FROM T_Log WHERE Name IN (@LogName) ORDER BY DateTime Desc;", con);
				}
				else
				{
					if ( logName == "" )
						sdaAdapter = new SQLiteDataAdapter("SELECT DateTime,Name,Host,Desc FROM T_Log WHERE Name NOT IN (" + ownLogNames + ") ORDER BY DateTime Desc LIMIT 1000;", con);
					else
						sdaAdapter = new SQLiteDataAdapter("SELECT DateTime,Name,Host,Desc FROM T_Log WHERE Name IN (@LogName) ORDER BY DateTime Desc LIMIT 1000;", con);
				}
				// @LogName is added on every path, but only the queries for a given logName refer
				// to it.
				sdaAdapter.SelectCommand.Parameters.Add(new SQLiteParameter("@LogName", logName));
				sdaAdapter.Fill(dtTable);
				return dtTable;
			}
			catch (Exception exc)
			{
				noti.ShowText("DB-Query", "Error executing LogGetDataSet()\n\nException:\n" + exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);

				SystemLog_ sysLog = SystemLog_.GetInstance();
				sysLog.WriteSysLog("Error executing LogGetDataSet(). Exception: " + exc.Message, this, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString() + " LogName=" + logName);
				return null;
			}
		}

		/// <summary>
		/// logNames must hold the comparison and the opening of the list, because only the closing
		/// parenthesis is appended. Passing IN ('A','B' yields DELETE FROM T_Log WHERE Name IN
		/// ('A','B'); and afterwards the shared Log_ object reloads its data with an empty name and
		/// false.
		/// </summary>
		public void DeleteLog(string logNames)
		{
			SendSQLStr("DELETE FROM T_Log WHERE Name " + logNames + ");");
			Log_ logObj = Log_.GetInstance();
			logObj.LoadObjectData("", false);
		}

		/// <summary>
		/// Runs any query text on the main connection through GetSqlDataTable, so errors give an
		/// empty table.
		/// </summary>
		public DataTable Read_DataTable(string qryString)
		{
			return GetSqlDataTable(qryString);
		}
		#endregion T_Log

		#region T_LogStorage
		/// <summary>
		/// Returns the same item names as GetUseOwnLogNames, but as a table instead of a quoted
		/// list.
		/// </summary>
		public DataTable GetNamesOwnLogFile()
		{
			return GetSqlDataTable("SELECT ItemName FROM T_Item WHERE LogUseOwn=1");
		}

		/// <summary>
		/// Unlike LogMsg, this stores tim as passed, without reformatting; the two disk sizes are
		/// joined into the SQL as integers, and name and host are parameters.
		/// </summary>
		public void LogMsgToStatLogDB(string tim, string itemName, string itemHost, int spaceCheckDiskSize, int spaceCheckFreeSpace)
		{
			string insertStr = "INSERT INTO T_LogStorage (" +
					"DateTime," +
					"Name," +
					"Host," +
					"SpaceTotalAvailable," +
					"SpaceFreeAvailable)" +
					"VALUES('" +
					tim + "',@Name,@Host," +
					spaceCheckDiskSize + "," +
					spaceCheckFreeSpace + ");";

			int added = SendSQLStr(insertStr,
				new SQLiteParameter("@Name", itemName ?? ""),
				new SQLiteParameter("@Host", itemHost ?? ""));
			if (added == 0)
				noti.ShowText("DB-Error", "Insert into T_LogStorage was not successful!", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Returns all T_LogStorage rows for one item name, matched through a parameter; an error
		/// gives an empty table.
		/// </summary>
		public DataTable GetItemListFromLogStorage(string itemName)
		{
			DataTable statisticItems = GetSqlDataTable("SELECT * FROM T_LogStorage WHERE Name=@Name", new SQLiteParameter("@Name", itemName));
			return statisticItems;
		}
		#endregion T_LogStorage
	}
}
