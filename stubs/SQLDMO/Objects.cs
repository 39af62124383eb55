// Stand-in for SQL-DMO's database objects (tables with their columns, indexes and triggers, views,
// stored procedures and users), each read from a MariaDB server's information_schema. A property
// that MariaDB has no counterpart for holds its empty value.
using System;
using System.Collections.Generic;

namespace SQLDMO
{
	public class Tables : DmoCollection<Table> { }
	public class Columns : DmoCollection<Column> { }
	public class Indexes : DmoCollection<Index> { }
	public class Triggers : DmoCollection<Trigger> { }
	public class Views : DmoCollection<View> { }
	public class StoredProcedures : DmoCollection<StoredProcedure> { }
	public class Users : DmoCollection<User> { }

	public class Table
	{
		private SQLServerClass oServer;
		private string strDatabase;
		private string strName;
		private Columns oColumns;
		private Indexes oIndexes;
		private Triggers oTriggers;

		internal Table(SQLServerClass oServer, string strDatabase, string strName)
		{
			this.oServer = oServer;
			this.strDatabase = strDatabase;
			this.strName = strName;
		}

		public string Name
		{
			get { return strName; }
		}

		public bool SystemObject
		{
			get { return SQLServerClass.IsSystemDatabase(strDatabase); }
		}

		public Columns Columns
		{
			get
			{
				if (oColumns == null)
				{
					oColumns = new Columns();
					foreach (Dictionary<string, object> oRow in oServer.Query("SELECT COLUMN_NAME, DATA_TYPE, COLUMN_TYPE, IS_NULLABLE, COLUMN_DEFAULT, CHARACTER_MAXIMUM_LENGTH, NUMERIC_PRECISION, NUMERIC_SCALE, EXTRA, COLUMN_KEY, IS_GENERATED, GENERATION_EXPRESSION FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = @p0 AND TABLE_NAME = @p1 ORDER BY ORDINAL_POSITION", strDatabase, strName))
						oColumns.Add(new Column(oRow));
				}
				return oColumns;
			}
		}

		public Indexes Indexes
		{
			get
			{
				if (oIndexes == null)
				{
					oIndexes = new Indexes();
					foreach (Dictionary<string, object> oRow in oServer.Query("SELECT DISTINCT INDEX_NAME, INDEX_TYPE FROM information_schema.STATISTICS WHERE TABLE_SCHEMA = @p0 AND TABLE_NAME = @p1 ORDER BY INDEX_NAME", strDatabase, strName))
						oIndexes.Add(new Index(oRow));
				}
				return oIndexes;
			}
		}

		public Triggers Triggers
		{
			get
			{
				if (oTriggers == null)
				{
					oTriggers = new Triggers();
					foreach (Dictionary<string, object> oRow in oServer.Query("SELECT TRIGGER_NAME, ACTION_TIMING, EVENT_MANIPULATION, ACTION_STATEMENT, DEFINER FROM information_schema.TRIGGERS WHERE EVENT_OBJECT_SCHEMA = @p0 AND EVENT_OBJECT_TABLE = @p1 ORDER BY TRIGGER_NAME", strDatabase, strName))
						oTriggers.Add(new Trigger(strDatabase, oRow));
				}
				return oTriggers;
			}
		}

		/// <summary>
		/// Every argument is ignored here and the text always comes from SHOW CREATE TABLE.
		/// SQL-DMO's Script follows the script flags, writes to ScriptFilePath when one is given,
		/// and can rename the table to NewName.
		/// </summary>
		public string Script(SQLDMO_SCRIPT_TYPE ScriptType, object ScriptFilePath, object NewName, int Script2Type)
		{
			return oServer.ShowCreate("TABLE", strDatabase, strName, 1);
		}
	}

	public class Column
	{
		private Dictionary<string, object> oRow;

		internal Column(Dictionary<string, object> oRow)
		{
			this.oRow = oRow;
		}

		public string Name { get { return (string)oRow["COLUMN_NAME"]; } }
		public string Datatype { get { return SQLServerClass.Text(oRow["DATA_TYPE"]); } }
		public string PhysicalDatatype { get { return SQLServerClass.Text(oRow["COLUMN_TYPE"]); } }
		public long Length { get { return SQLServerClass.Number(oRow["CHARACTER_MAXIMUM_LENGTH"]); } }
		public int NumericPrecision { get { return (int)SQLServerClass.Number(oRow["NUMERIC_PRECISION"]); } }
		public int NumericScale { get { return (int)SQLServerClass.Number(oRow["NUMERIC_SCALE"]); } }
		public bool AllowNulls { get { return SQLServerClass.Text(oRow["IS_NULLABLE"]) == "YES"; } }
		public string Default { get { return SQLServerClass.Text(oRow["COLUMN_DEFAULT"]); } }
		public bool Identity { get { return SQLServerClass.Text(oRow["EXTRA"]).IndexOf("auto_increment", StringComparison.OrdinalIgnoreCase) >= 0; } }
		public bool IsComputed { get { return SQLServerClass.Text(oRow["IS_GENERATED"]) == "ALWAYS"; } }
		public string ComputedText { get { return SQLServerClass.Text(oRow["GENERATION_EXPRESSION"]); } }
		public bool InPrimaryKey { get { return SQLServerClass.Text(oRow["COLUMN_KEY"]) == "PRI"; } }
		public bool AnsiPaddingStatus { get { return false; } }
		public string DefaultOwner { get { return ""; } }
		public bool FullTextIndex { get { return false; } }
		/// <summary>
		/// IdentityIncrement and IdentitySeed are fixed at 0 here, whereas SQL-DMO gives an
		/// identity column's own increment and seed.
		/// </summary>
		public int IdentityIncrement { get { return 0; } }
		public int IdentitySeed { get { return 0; } }
		public bool IsRowGuidCol { get { return false; } }
		public bool NotForRepl { get { return false; } }
		public string Rule { get { return ""; } }
		public string RuleOwner { get { return ""; } }
	}

	public class Index
	{
		private Dictionary<string, object> oRow;

		internal Index(Dictionary<string, object> oRow)
		{
			this.oRow = oRow;
		}

		public string Name { get { return (string)oRow["INDEX_NAME"]; } }
		public bool IsFullTextKey { get { return SQLServerClass.Text(oRow["INDEX_TYPE"]) == "FULLTEXT"; } }
		public string FileGroup { get { return ""; } }
		public int FillFactor { get { return 0; } }
		public bool NoRecompute { get { return false; } }
		public bool StatisticsIndex { get { return false; } }
	}

	public class Trigger
	{
		private string strDatabase;
		private Dictionary<string, object> oRow;

		internal Trigger(string strDatabase, Dictionary<string, object> oRow)
		{
			this.strDatabase = strDatabase;
			this.oRow = oRow;
		}

		public string Name { get { return (string)oRow["TRIGGER_NAME"]; } }
		public string Owner { get { return SQLServerClass.Text(oRow["DEFINER"]); } }
		public bool SystemObject { get { return SQLServerClass.IsSystemDatabase(strDatabase); } }
		/// <summary>
		/// Always true here, whereas SQL-DMO reports whether the trigger is enabled.
		/// </summary>
		public bool Enabled { get { return true; } }
		public bool AnsiNullsStatus { get { return false; } }
		public bool QuotedIdentifierStatus { get { return false; } }

		/// <summary>
		/// When and on what the trigger fires, and its body.
		/// </summary>
		public string Text
		{
			get { return oRow["ACTION_TIMING"] + " " + oRow["EVENT_MANIPULATION"] + " FOR EACH ROW " + oRow["ACTION_STATEMENT"]; }
		}
	}

	public class View
	{
		private SQLServerClass oServer;
		private string strDatabase;
		private Dictionary<string, object> oRow;

		internal View(SQLServerClass oServer, string strDatabase, Dictionary<string, object> oRow)
		{
			this.oServer = oServer;
			this.strDatabase = strDatabase;
			this.oRow = oRow;
		}

		public string Name { get { return (string)oRow["TABLE_NAME"]; } }
		public string Owner { get { return SQLServerClass.Text(oRow["DEFINER"]); } }
		public bool SystemObject { get { return SQLServerClass.IsSystemDatabase(strDatabase); } }
		public bool QuotedIdentifierStatus { get { return false; } }

		/// <summary>
		/// The definition, with the names that MariaDB qualifies by the view's own database taken
		/// back to their plain form, so that the same view in two databases reads the same.
		/// </summary>
		public string Text
		{
			get { return SQLServerClass.Text(oRow["VIEW_DEFINITION"]).Replace("`" + strDatabase.Replace("`", "``") + "`.", ""); }
		}

		public string Script(SQLDMO_SCRIPT_TYPE ScriptType, object ScriptFilePath, int Script2Type)
		{
			return oServer.ShowCreate("VIEW", strDatabase, Name, 1);
		}
	}

	public class StoredProcedure
	{
		private SQLServerClass oServer;
		private string strDatabase;
		private Dictionary<string, object> oRow;

		internal StoredProcedure(SQLServerClass oServer, string strDatabase, Dictionary<string, object> oRow)
		{
			this.oServer = oServer;
			this.strDatabase = strDatabase;
			this.oRow = oRow;
		}

		public string Name { get { return (string)oRow["ROUTINE_NAME"]; } }
		public string Text { get { return SQLServerClass.Text(oRow["ROUTINE_DEFINITION"]); } }
		public string Owner { get { return SQLServerClass.Text(oRow["DEFINER"]); } }
		public string CreateDate { get { return SQLServerClass.Text(oRow["CREATED"]); } }
		public bool SystemObject { get { return SQLServerClass.IsSystemDatabase(strDatabase); } }
		public bool AnsiNullsStatus { get { return false; } }
		public bool QuotedIdentifierStatus { get { return false; } }
		/// <summary>
		/// Always false here, whereas SQL-DMO reports whether the procedure runs at server startup.
		/// </summary>
		public bool Startup { get { return false; } }

		public string Script(SQLDMO_SCRIPT_TYPE ScriptType, object ScriptFilePath, int Script2Type)
		{
			return oServer.ShowCreate("PROCEDURE", strDatabase, Name, 2);
		}
	}

	/// <summary>
	/// An account granted rights on the database: Name is its user name, Login the whole account.
	/// </summary>
	public class User
	{
		private string strGrantee;

		internal User(string strGrantee)
		{
			this.strGrantee = strGrantee;
		}

		public string Name { get { return strGrantee.Substring(1, strGrantee.IndexOf("'@'") - 1); } }
		public string Login { get { return strGrantee; } }
		public string Group { get { return ""; } }
		/// <summary>
		/// Always true here, whereas SQL-DMO reports whether the user may access the database.
		/// </summary>
		public bool HasDBAccess { get { return true; } }
	}
}
