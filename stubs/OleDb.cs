// Stand-in for the Jet OLE DB provider, which runs only on Windows: the members of System.Data.OleDb
// that WebForm1 calls, handing the work on to SQLite through Mono.Data.Sqlite.
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public class OleDbConnection
	{
		internal SqliteConnection conn;

		public OleDbConnection(string connectionString)
		{
			// Data Source is a Windows path; like Jet, refuse a file that is not there
			System.Data.Common.DbConnectionStringBuilder m_builder = new System.Data.Common.DbConnectionStringBuilder();
			m_builder.ConnectionString = connectionString;
			conn = new SqliteConnection("Data Source=" + ((string)m_builder["Data Source"]).Replace('\\', '/') + ";FailIfMissing=True");
		}

		public ConnectionState State { get { return conn.State; } }

		public void Open() { conn.Open(); }

		public void Close() { conn.Close(); }
	}

	public class OleDbCommand
	{
		SqliteCommand cmd;
		public OleDbParameterCollection Parameters;

		public OleDbCommand(string sql, OleDbConnection connection)
		{
			// SQLite refuses the table-qualified columns after SET that Jet takes
			cmd = new SqliteCommand(Regex.Replace(sql, @"(?<=(SET|,)\s*)\w+\.", ""), connection.conn);
			Parameters = new OleDbParameterCollection(cmd);
		}

		public int ExecuteNonQuery() { return cmd.ExecuteNonQuery(); }
	}

	public class OleDbParameterCollection
	{
		SqliteCommand cmd;

		internal OleDbParameterCollection(SqliteCommand command) { cmd = command; }

		// ? binds by position, as in Jet: the name never appears in the SQL
		public void Add(string name, object value) { cmd.Parameters.Add(new SqliteParameter { Value = value }); }
	}

	public class OleDbDataAdapter
	{
		SqliteDataAdapter adapter;

		public OleDbDataAdapter(string sql, OleDbConnection connection) { adapter = new SqliteDataAdapter(sql, connection.conn); }

		public int Fill(DataSet dataSet, string srcTable) { return adapter.Fill(dataSet, srcTable); }
	}
}
