// Stand-in for SQL Server Compact 3.5 (its ADO.NET provider and its engine) and for the OLE DB
// providers that MyMoney names (SQL Server Compact's and Jet's), which can't be had here. Every
// class hands on to Mono.Data.Sqlite: a .sdf or .mdb file is a SQLite file. LINQ to SQL finds
// these classes by name in this namespace, so the names are those of the real provider.
namespace System.Data.SqlServerCe {
	using System.Collections;
	using System.Collections.Generic;
	using System.Data.Common;
	using System.Text;
	using System.Text.RegularExpressions;
	using Mono.Data.Sqlite;

	/// <summary> Registered in App.config as System.Data.SqlServerCe.3.5 and as SqlProc.OleDb.</summary>
	public sealed class SqlCeProviderFactory : DbProviderFactory {
		public static readonly SqlCeProviderFactory Instance = new SqlCeProviderFactory();

		public override DbConnection CreateConnection() { return new SqlCeConnection(); }
		public override DbCommand CreateCommand() { return new SqlCeCommand(); }
		public override DbDataAdapter CreateDataAdapter() { return new SqlCeDataAdapter(); }
	}

	public sealed class SqlCeDataAdapter : DbDataAdapter {
	}

	/// <summary> Creates the empty database file that LINQ to SQL's CreateDatabase then fills.</summary>
	public sealed class SqlCeEngine : IDisposable {
		private readonly string connectionString;

		public SqlCeEngine(string connectionString) { this.connectionString = connectionString; }

		public void CreateDatabase() {
			using( var conn = new SqlCeConnection(connectionString) ) {
				conn.Open();
			}
		}

		public void Dispose() { }
	}

	public sealed class SqlCeConnection : DbConnection {
		internal readonly SqliteConnection Inner = new SqliteConnection();
		private string connectionString = "";

		public SqlCeConnection() { }
		public SqlCeConnection(string connectionString) { ConnectionString = connectionString; }

		/// <summary>
		/// Takes "Data Source=…", with or without an OLE DB "Provider=…", and opens the SQLite file
		/// it names. The program joins paths with a backslash, which SQLite would keep in the name.
		/// </summary>
		public override string ConnectionString {
			get { return connectionString; }
			set {
				connectionString = value ?? "";
				var given = new DbConnectionStringBuilder { ConnectionString = connectionString };
				object source;
				given.TryGetValue("Data Source", out source);
				Inner.ConnectionString = new SqliteConnectionStringBuilder { DataSource = Convert.ToString(source).Replace('\\', '/') }.ConnectionString;
			}
		}
		public override string Database { get { return Inner.Database; } }
		public override string DataSource { get { return Inner.DataSource; } }
		public override string ServerVersion { get { return Inner.ServerVersion; } }
		public override ConnectionState State { get { return Inner.State; } }

		public override void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName); }
		public override void Open() { Inner.Open(); }
		public override void Close() { Inner.Close(); }
		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) {
			return new SqlCeTransaction(this, Inner.BeginTransaction());
		}
		protected override DbCommand CreateDbCommand() { return new SqlCeCommand { Connection = this }; }

		public override DataTable GetSchema() { return Inner.GetSchema(); }
		public override DataTable GetSchema(string collectionName) { return GetSchema(collectionName, null); }

		/// <summary>
		/// Tables, DataTypes and Columns in the shapes of the OLE DB provider, derived from SQLite's
		/// own: table types in capitals; each type with a NativeDataType code, its row's index; a
		/// column's DATA_TYPE as the code of its type. Other collections are SQLite's as they are.
		/// </summary>
		public override DataTable GetSchema(string collectionName, string[] restrictionValues) {
			var schema = Inner.GetSchema(collectionName, restrictionValues);
			switch( collectionName.ToUpperInvariant() ) {
				case "TABLES":
					foreach( DataRow row in schema.Rows )
						row["TABLE_TYPE"] = ((string)row["TABLE_TYPE"]).ToUpperInvariant();
					break;
				case "DATATYPES":
					schema.Columns.Add("NativeDataType", typeof(short));
					for( short code = 0; code < schema.Rows.Count; code++ )
						schema.Rows[code]["NativeDataType"] = code;
					break;
				case "COLUMNS":
					var codes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
					foreach( DataRow type in GetSchema("DataTypes").Rows )
						codes[(string)type["TypeName"]] = (short)type["NativeDataType"];
					schema.Columns["DATA_TYPE"].ColumnName = "TYPE_NAME";
					schema.Columns.Add("DATA_TYPE", typeof(int));
					foreach( DataRow row in schema.Rows )
						row["DATA_TYPE"] = codes[(string)row["TYPE_NAME"]];
					break;
			}
			return schema;
		}
		protected override void Dispose(bool disposing) {
			if( disposing ) Inner.Dispose();
			base.Dispose(disposing);
		}
	}

	public sealed class SqlCeTransaction : DbTransaction {
		private readonly SqlCeConnection connection;
		internal readonly SqliteTransaction Inner;

		internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner) {
			this.connection = connection;
			Inner = inner;
		}
		protected override DbConnection DbConnection { get { return connection; } }
		public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
		public override void Commit() { Inner.Commit(); }
		public override void Rollback() { Inner.Rollback(); }
		protected override void Dispose(bool disposing) {
			if( disposing ) Inner.Dispose();
			base.Dispose(disposing);
		}
	}

	public sealed class SqlCeCommand : DbCommand {
		private readonly SqliteCommand inner = new SqliteCommand();
		private SqlCeConnection connection;
		private SqlCeTransaction transaction;

		public override string CommandText { get; set; }
		/// <summary> TableDirect: CommandText is a table name and the whole table comes back.</summary>
		public override CommandType CommandType { get; set; } = CommandType.Text;
		public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get; set; }
		protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
		protected override DbConnection DbConnection {
			get { return connection; }
			set {
				connection = (SqlCeConnection)value;
				inner.Connection = connection == null ? null : connection.Inner;
			}
		}
		protected override DbTransaction DbTransaction {
			get { return transaction; }
			set {
				transaction = (SqlCeTransaction)value;
				inner.Transaction = transaction == null ? null : transaction.Inner;
			}
		}

		public override void Cancel() { inner.Cancel(); }
		public override void Prepare() { }
		protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }
		public override int ExecuteNonQuery() { return Ready().ExecuteNonQuery(); }
		public override object ExecuteScalar() { return Ready().ExecuteScalar(); }
		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) {
			return new SqlCeDataReader(Ready().ExecuteReader(behavior));
		}

		private SqliteCommand Ready() {
			inner.CommandText = CommandType == CommandType.TableDirect ? "SELECT * FROM [" + CommandText + "]" : SqlCeSyntax.ToSqlite(CommandText);
			return inner;
		}
	}

	public sealed class SqlCeDataReader : DbDataReader {
		private readonly SqliteDataReader inner;

		internal SqlCeDataReader(SqliteDataReader inner) { this.inner = inner; }

		public override int Depth { get { return inner.Depth; } }
		public override int FieldCount { get { return inner.FieldCount; } }
		public override bool HasRows { get { return inner.HasRows; } }
		public override bool IsClosed { get { return inner.IsClosed; } }
		public override int RecordsAffected { get { return inner.RecordsAffected; } }
		public override object this[int ordinal] { get { return inner[ordinal]; } }
		public override object this[string name] { get { return inner[name]; } }

		public override void Close() { inner.Close(); }
		public override DataTable GetSchemaTable() { return inner.GetSchemaTable(); }
		public override bool NextResult() { return inner.NextResult(); }
		public override bool Read() { return inner.Read(); }
		public override IEnumerator GetEnumerator() { return inner.GetEnumerator(); }
		public override bool GetBoolean(int ordinal) { return inner.GetBoolean(ordinal); }
		public override byte GetByte(int ordinal) { return inner.GetByte(ordinal); }
		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
		public override char GetChar(int ordinal) { return inner.GetChar(ordinal); }
		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
		public override string GetDataTypeName(int ordinal) { return inner.GetDataTypeName(ordinal); }
		public override DateTime GetDateTime(int ordinal) { return inner.GetDateTime(ordinal); }
		public override decimal GetDecimal(int ordinal) { return inner.GetDecimal(ordinal); }
		public override double GetDouble(int ordinal) { return inner.GetDouble(ordinal); }
		/// <summary>
		/// A column with no declared type (an aggregate, an expression) takes from Mono.Data.Sqlite
		/// the type of its first row's value, so a whole first value would make a DataTable cut the
		/// fractions of every later row. SQL Server Compact types such a number by its expression,
		/// as a decimal for money's arithmetic, so each row keeps its own value.
		/// </summary>
		public override Type GetFieldType(int ordinal) {
			var type = inner.GetFieldType(ordinal);
			return GetDataTypeName(ordinal) == "" && (type == typeof(long) || type == typeof(double)) ? typeof(decimal) : type;
		}
		public override float GetFloat(int ordinal) { return inner.GetFloat(ordinal); }
		public override Guid GetGuid(int ordinal) { return inner.GetGuid(ordinal); }
		public override short GetInt16(int ordinal) { return inner.GetInt16(ordinal); }
		public override int GetInt32(int ordinal) { return inner.GetInt32(ordinal); }
		public override long GetInt64(int ordinal) { return inner.GetInt64(ordinal); }
		public override string GetName(int ordinal) { return inner.GetName(ordinal); }
		public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
		public override string GetString(int ordinal) { return inner.GetString(ordinal); }
		public override object GetValue(int ordinal) { return inner.GetValue(ordinal); }
		public override int GetValues(object[] values) { return inner.GetValues(values); }
		public override bool IsDBNull(int ordinal) { return inner.IsDBNull(ordinal); }
	}

	/// <summary> Rewrites the SQL Server Compact forms that LINQ to SQL writes and SQLite lacks.</summary>
	internal static class SqlCeSyntax {
		public static string ToSqlite(string sql) {
			// SELECT TOP (n) … becomes SELECT … LIMIT n.
			var top = Regex.Match(sql, @"^\s*SELECT\s+TOP\s*\((\d+)\)", RegexOptions.IgnoreCase);
			if( top.Success )
				sql = "SELECT" + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
			// OUTER APPLY (SELECT aggregate AS [value] …) AS [tN]: the applied subquery gives one row
			// of one column, so it stands as a correlated scalar subquery wherever [tN].[value] is used.
			for( int at; (at = sql.IndexOf("OUTER APPLY (", StringComparison.OrdinalIgnoreCase)) >= 0; ) {
				int open = at + "OUTER APPLY ".Length, close = ClosingParenthesis(sql, open);
				var alias = Regex.Match(sql.Substring(close + 1), @"^\s*AS\s*(\[\w+\])");
				string applied = sql.Substring(open, close - open + 1);
				sql = sql.Remove(at, close + 1 + alias.Length - at);
				sql = Regex.Replace(sql, Regex.Escape(alias.Groups[1].Value) + @"\.\[\w+\]", applied.Replace("$", "$$"));
			}
			return Concatenations(sql);
		}

		private static readonly Regex conversion = new Regex(@"\GCONVERT\s*\(\s*NVarChar\s*\(\s*\d+\s*\)\s*,", RegexOptions.IgnoreCase);
		private static readonly Regex conversionAhead = new Regex(@"\G[\s(]*CONVERT\s*\(\s*NVarChar", RegexOptions.IgnoreCase);

		/// <summary>
		/// SQL Server's + also joins text, which SQLite does with ||. LINQ to SQL turns every operand
		/// of a concatenation that is not text into text with CONVERT(NVarChar(n), …), SQLite's
		/// CAST(… AS TEXT), and puts each step in parentheses: so a + joins text when the operand
		/// before it is such a conversion or a group holding one, or the operand after it begins
		/// with one.
		/// </summary>
		private static string Concatenations(string sql) {
			const int Plain = 0, HoldsText = 1, Conversion = 2;
			var output = new StringBuilder();
			var groups = new Stack<int>();
			bool operandIsText = false;
			for( int i = 0; i < sql.Length; i++ ) {
				char c = sql[i];
				var match = conversion.Match(sql, i);
				if( match.Success ) {
					groups.Push(Conversion);
					output.Append("CAST(");
					i += match.Length - 1;
				}
				else if( c == '(' ) {
					groups.Push(Plain);
					output.Append(c);
					operandIsText = false;
				}
				else if( c == ')' && groups.Count > 0 ) {
					int group = groups.Pop();
					output.Append(group == Conversion ? " AS TEXT)" : ")");
					operandIsText = operandIsText || group != Plain;
				}
				else if( c == '+' && (operandIsText || conversionAhead.IsMatch(sql, i + 1)) ) {
					if( groups.Count > 0 && groups.Peek() == Plain ) {
						groups.Pop();
						groups.Push(HoldsText);
					}
					output.Append("||");
					operandIsText = false;
				}
				else {
					if( !char.IsWhiteSpace(c) ) operandIsText = false;
					output.Append(c);
				}
			}
			return output.ToString();
		}

		/// <summary> The index of the parenthesis that closes the one at open.</summary>
		private static int ClosingParenthesis(string sql, int open) {
			int depth = 0;
			for( int i = open; i < sql.Length; i++ ) {
				if( sql[i] == '(' ) depth++;
				else if( sql[i] == ')' && --depth == 0 ) return i;
			}
			throw new ArgumentException("Unbalanced parentheses in: " + sql);
		}
	}
}
