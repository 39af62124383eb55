// Stand-in for SQL-DMO, SQL Server's COM management library, which can't be had here: the server,
// its databases and their catalogue, read from a MariaDB server's information_schema through
// MySqlConnector. A database is a schema.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using MySqlConnector;

namespace SQLDMO
{
	/// <summary>
	/// The script flags; the values are passed on untouched and do not change the script.
	/// </summary>
	public enum SQLDMO_SCRIPT_TYPE : int
	{
	}

	public class SQLServerClass
	{
		private MySqlConnection oConnection;
		private string strName;
		private string strLogin;

		/// <summary>
		/// The server as typed: host, or host:port.
		/// </summary>
		public string Name
		{
			get { return strName; }
		}

		public string Login
		{
			get { return strLogin; }
		}

		/// <summary>
		/// Opens a connection to the server with the login and password; a failure throws the
		/// server's message and leaves the earlier connection as it was.
		/// </summary>
		public void Connect(string ServerName, string Login, string Password)
		{
			MySqlConnectionStringBuilder oBuilder = new MySqlConnectionStringBuilder();
			string[] arrServer = ServerName.Trim().Split(':');
			oBuilder.Server = arrServer[0];
			if (arrServer.Length > 1)
				oBuilder.Port = UInt32.Parse(arrServer[1], CultureInfo.InvariantCulture);
			oBuilder.UserID = Login;
			oBuilder.Password = Password;
			MySqlConnection oNewConnection = new MySqlConnection(oBuilder.ConnectionString);
			try
			{
				oNewConnection.Open();
			}
			catch
			{
				oNewConnection.Dispose();
				throw;
			}
			if (oConnection != null)
				oConnection.Dispose();
			oConnection = oNewConnection;
			strName = ServerName;
			strLogin = Login;
		}

		public Databases Databases
		{
			get
			{
				Databases oDatabases = new Databases(this);
				foreach (Dictionary<string, object> oRow in Query("SELECT SCHEMA_NAME FROM information_schema.SCHEMATA ORDER BY SCHEMA_NAME"))
					oDatabases.Add(new _Database(this, (string)oRow["SCHEMA_NAME"]));
				return oDatabases;
			}
		}

		internal MySqlConnection Connection
		{
			get
			{
				if (oConnection == null)
					throw new InvalidOperationException("Not connected to a server");
				return oConnection;
			}
		}

		/// <summary>
		/// Runs the query with its values as the parameters @p0, @p1 and so on, and returns its rows;
		/// a SQL NULL comes back as null.
		/// </summary>
		internal List<Dictionary<string, object>> Query(string strSQL, params object[] oValues)
		{
			List<Dictionary<string, object>> oRows = new List<Dictionary<string, object>>();
			using (MySqlCommand oCommand = new MySqlCommand(strSQL, Connection))
			{
				for (int i = 0; i < oValues.Length; i++)
					oCommand.Parameters.AddWithValue("@p" + i, oValues[i]);
				using (MySqlDataReader oReader = oCommand.ExecuteReader())
				{
					while (oReader.Read())
					{
						Dictionary<string, object> oRow = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
						for (int i = 0; i < oReader.FieldCount; i++)
							oRow[oReader.GetName(i)] = oReader.IsDBNull(i) ? null : oReader.GetValue(i);
						oRows.Add(oRow);
					}
				}
			}
			return oRows;
		}

		/// <summary>
		/// The CREATE statement of an object, from SHOW CREATE TABLE, VIEW or PROCEDURE, ending with a line break.
		/// </summary>
		internal string ShowCreate(string strKind, string strDatabase, string strObject, int iColumn)
		{
			string strSQL = "SHOW CREATE " + strKind + " " + QuoteName(strDatabase) + "." + QuoteName(strObject);
			using (MySqlCommand oCommand = new MySqlCommand(strSQL, Connection))
			using (MySqlDataReader oReader = oCommand.ExecuteReader())
			{
				oReader.Read();
				return oReader.GetString(iColumn) + "\r\n";
			}
		}

		private static string QuoteName(string strName)
		{
			return "`" + strName.Replace("`", "``") + "`";
		}

		internal static bool IsSystemDatabase(string strDatabase)
		{
			switch (strDatabase.ToLowerInvariant())
			{
				case "mysql":
				case "information_schema":
				case "performance_schema":
				case "sys":
					return true;
			}
			return false;
		}

		internal static string Text(object oValue)
		{
			return oValue == null ? null : Convert.ToString(oValue, CultureInfo.InvariantCulture);
		}

		internal static long Number(object oValue)
		{
			return oValue == null ? 0 : Convert.ToInt64(oValue, CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// A collection as the callers use it: Count and foreach.
	/// </summary>
	public class DmoCollection<T> : IEnumerable
	{
		private List<T> oItems = new List<T>();

		public int Count
		{
			get { return oItems.Count; }
		}

		internal void Add(T oItem)
		{
			oItems.Add(oItem);
		}

		public IEnumerator GetEnumerator()
		{
			return oItems.GetEnumerator();
		}
	}

	public class Databases : DmoCollection<_Database>
	{
		private SQLServerClass oServer;

		internal Databases(SQLServerClass oServer)
		{
			this.oServer = oServer;
		}

		/// <summary>
		/// The database of that name; one that does not exist throws the server's message.
		/// </summary>
		public _Database Item(string Index, string Owner)
		{
			oServer.Connection.ChangeDatabase(Index);
			return new _Database(oServer, Index);
		}
	}

	public class _Database
	{
		private SQLServerClass oServer;
		private string strName;

		internal _Database(SQLServerClass oServer, string strName)
		{
			this.oServer = oServer;
			this.strName = strName;
		}

		public string Name
		{
			get { return strName; }
		}

		public Tables Tables
		{
			get
			{
				Tables oTables = new Tables();
				foreach (Dictionary<string, object> oRow in oServer.Query("SELECT TABLE_NAME FROM information_schema.TABLES WHERE TABLE_SCHEMA = @p0 AND TABLE_TYPE <> 'VIEW' ORDER BY TABLE_NAME", strName))
					oTables.Add(new Table(oServer, strName, (string)oRow["TABLE_NAME"]));
				return oTables;
			}
		}

		public Views Views
		{
			get
			{
				Views oViews = new Views();
				foreach (Dictionary<string, object> oRow in oServer.Query("SELECT TABLE_NAME, VIEW_DEFINITION, DEFINER FROM information_schema.VIEWS WHERE TABLE_SCHEMA = @p0 ORDER BY TABLE_NAME", strName))
					oViews.Add(new View(oServer, strName, oRow));
				return oViews;
			}
		}

		public StoredProcedures StoredProcedures
		{
			get
			{
				StoredProcedures oProcedures = new StoredProcedures();
				foreach (Dictionary<string, object> oRow in oServer.Query("SELECT ROUTINE_NAME, ROUTINE_DEFINITION, DEFINER, CREATED FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = @p0 AND ROUTINE_TYPE = 'PROCEDURE' ORDER BY ROUTINE_NAME", strName))
					oProcedures.Add(new StoredProcedure(oServer, strName, oRow));
				return oProcedures;
			}
		}

		/// <summary>
		/// The accounts granted rights on the database.
		/// </summary>
		public Users Users
		{
			get
			{
				Users oUsers = new Users();
				foreach (Dictionary<string, object> oRow in oServer.Query("SELECT DISTINCT GRANTEE FROM information_schema.SCHEMA_PRIVILEGES WHERE TABLE_SCHEMA = @p0 ORDER BY GRANTEE", strName))
					oUsers.Add(new User((string)oRow["GRANTEE"]));
				return oUsers;
			}
		}
	}
}
