/*
 * Database helpers, and simple windows that display their results, all built on the provider
 * factory held in SqlTool.dbFactory. The SqlTool helpers each open a fresh connection per call
 * from a connection string. ExecuteQuery dispatches on QueryType. MultiQuery and FileQuery split
 * script lines into batches separated by GO, and TransactionQuery runs each batch in one
 * transaction. SqlForm shows results in read-only DataGridView windows, and ShowQueryForm combines
 * a query box with history, a tree of tables and columns from BuildTree, and a grid. When
 * DefaultRect is set, it places and sizes every new window.
 */
namespace SqlProc {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Data.OleDb;
	using System.Data.SqlClient;
	using System.Data.Common;
	using System.Drawing;
	using System.IO;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;


	/// <summary>
	/// Every helper opens its own connection through dbFactory, so reassigning dbFactory switches
	/// the provider for all of them except TextQuery_OleDb. Where the framework has no OLE DB
	/// (under Mono OleDbFactory.Instance is null, and System.Data.OleDb can't be mapped in a
	/// config file), the provider that the config file registers as SqlProc.OleDb serves.
	/// </summary>
	public static class SqlTool {
		public static DbProviderFactory dbFactory = OleDbFactory.Instance ?? DbProviderFactories.GetFactory("SqlProc.OleDb");
		public enum QueryType { Schema, Table, SQL };
			
		/// <summary>
		/// Fills tv with one node per table or view, keyed by table name, and one child per column
		/// in the form "name : type". It reads three schema collections: Tables maps each name to
		/// its table type, DataTypes maps native type codes to type names, and Columns supplies the
		/// rows.
		/// </summary>
		public static void BuildTree(TreeView tv, string cnnString) {
			using( var conn = dbFactory.CreateConnection() ) {
				conn.ConnectionString = cnnString;
				conn.Open();

				// Tables
				Dictionary<string, string> tables = new Dictionary<string,string>();
				using( DataTable dt = conn.GetSchema("Tables") ) {
					foreach(DataRow dr in dt.Rows) {
						// A duplicate table name in the Tables collection makes Add throw.
						tables.Add((string)dr["TABLE_NAME"], (string)dr["TABLE_TYPE"]);
					}
				}

				// Columns
				SortedList<int, string> dtype = new SortedList<int, string>();
				using( DataTable dt = conn.GetSchema("DataTypes") ) {
					foreach( DataRow dr in dt.Rows ) {
						short code = (short)dr["NativeDataType"];
						// When several type names share a native code, the first one listed wins.
						if( !dtype.ContainsKey(code) )
							dtype.Add(code, (string)dr["TypeName"]);
					}
				}
				using( DataTable dt = conn.GetSchema("Columns") ) {
					// BeginUpdate holds off repainting while the tree is rebuilt. Clearing first
					// means a repeat call replaces the nodes rather than appending to them.
					tv.BeginUpdate();
					tv.Nodes.Clear();
					// Sorting by ORDINAL_POSITION across all tables keeps each table's children in
					// column order, and a table's node is created when its first column is
					// reached.
					foreach(DataRow dr in dt.Select(null, "ORDINAL_POSITION ASC")) {
						string tablename = (string)dr["TABLE_NAME"];
						// Every column's table must be present in the Tables collection, or the
						// indexer throws. Columns of any other table type are skipped.
						string ttype = tables[tablename];
						if( ttype=="TABLE" || ttype=="VIEW" ) {
							if( !tv.Nodes.ContainsKey(tablename) ) {
								tv.Nodes.Add(tablename, tablename+" : "+ttype);
							}
							// The code was stored under an int key by widening from short, which
							// matches the int cast on DATA_TYPE here.
							tv.Nodes[tablename].Nodes.Add((string)dr["COLUMN_NAME"]+" : "+dtype[(int)dr["DATA_TYPE"]] );
						}
					}
					tv.EndUpdate();
				}
			}
		}

		/// <summary>
		/// Returns a DataTable for Schema, Table and SELECT queries and sets rows to its row count.
		/// For any other SQL it returns null, and rows holds the count that NonQuery reports.
		/// </summary>
		public static DataTable ExecuteQuery(string queryString, string cnnString, QueryType qtype, out int rows ) 
		{
			DataTable dt = null;
			switch( qtype ) 
			{
				case QueryType.Schema:
					using( var conn = dbFactory.CreateConnection() ) {
						conn.ConnectionString = cnnString;
						conn.Open();
						// An empty queryString returns the provider's list of schema collections
						// instead of one collection.
						dt = queryString == "" ? conn.GetSchema() : conn.GetSchema(queryString) ;
						rows = dt.Rows.Count;
					}
					break;

				case QueryType.Table:
					dt = TableQuery( queryString, cnnString );
					rows = dt.Rows.Count;
					break;

				case QueryType.SQL:
					// Example: "  select * from T" counts as a query, but "SELECT\t*" or "WITH
					// ..." goes to NonQuery, because the check needs "SELECT" followed by a space.
					if( queryString.TrimStart().StartsWith("SELECT ", StringComparison.OrdinalIgnoreCase) ) {
						dt = TextQuery( queryString, cnnString );
						rows = dt.Rows.Count;
					}
					else {
						rows = NonQuery( queryString, cnnString );
					}
					break;

				default:
					rows = 0;
					break;
			}
			return dt;
		}

		/// <summary>
		/// With CommandType.TableDirect, queryString is taken as a table name, and the table's rows
		/// are returned.
		/// </summary>
		public static DataTable TableQuery(string queryString, string cnnString) {
			DataTable dt = new DataTable();
			using( var conn = dbFactory.CreateConnection() ) {
				var cmd = dbFactory.CreateCommand();
				var da = dbFactory.CreateDataAdapter();
				conn.ConnectionString = cnnString;
				conn.Open();
				cmd.Connection = conn;
				cmd.CommandText = queryString;
				cmd.CommandType = CommandType.TableDirect;
				da.SelectCommand = cmd;
				da.Fill(dt);
			}
			return dt;
		}

		public static DataTable TextQuery(string queryString, string cnnString) {
			DataTable dt = new DataTable();
			using( var conn = dbFactory.CreateConnection() ) {
				var cmd = dbFactory.CreateCommand();
				var da = dbFactory.CreateDataAdapter();
				conn.ConnectionString = cnnString;
				conn.Open();
				cmd.Connection = conn;
				cmd.CommandText = queryString;
				cmd.CommandType = CommandType.Text;
				da.SelectCommand = cmd;
				da.Fill(dt);
			}
			return dt;
		}
		/// <summary>
		/// Bypasses dbFactory and always uses OLE DB. The adapter opens and closes its own
		/// connection during Fill.
		/// </summary>
		public static DataTable TextQuery_OleDb(string queryString, string cnnString) {
			var dt = new DataTable();
			using( var da = new OleDbDataAdapter(queryString, cnnString) ) {
				da.Fill(dt);
			}
			return dt;
		}


		/// <summary>
		/// Runs a command of the default Text type and returns the row count from ExecuteNonQuery.
		/// </summary>
		public static int NonQuery(string queryString, string cnnString) {
			using( var conn = dbFactory.CreateConnection() ) {
				conn.ConnectionString = cnnString;
				conn.Open();
				var cmd = dbFactory.CreateCommand();
				cmd.Connection = conn;
				cmd.CommandText = queryString;
				return cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Returns the first column of the first row, as ExecuteScalar gives it.
		/// </summary>
		public static object ScalarQuery(string queryString, string cnnString) {
			using( var conn = dbFactory.CreateConnection() ) {
				conn.ConnectionString = cnnString;
				conn.Open();
				var cmd = dbFactory.CreateCommand();
				cmd.Connection = conn;
				cmd.CommandText = queryString;
				return cmd.ExecuteScalar();
			}
		}

		/// <summary>
		/// The caller owns the returned reader. CloseConnection makes closing the reader close the
		/// connection, so the connection lives until the reader is disposed.
		/// </summary>
		public static DbDataReader ReaderQuery(string queryString, string cnnString) {
			var conn = dbFactory.CreateConnection();
			conn.ConnectionString = cnnString;
			conn.Open();
			var cmd = dbFactory.CreateCommand();
			cmd.Connection = conn;
			cmd.CommandText = queryString;
			try {
				return cmd.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch {
				// No reader holds the connection, so it is closed here.
				conn.Dispose();
				throw;
			}
		}

		/// <summary>
		/// Returns the first row's values as an array sized to the field count, or null when there
		/// are no rows.
		/// </summary>
		public static object[] RowQuery(string queryString, string cnnString) {
			using( var conn = dbFactory.CreateConnection() ) {
				conn.ConnectionString = cnnString;
				conn.Open();
				var cmd = dbFactory.CreateCommand();
				cmd.Connection = conn;
				cmd.CommandText = queryString;
				var reader = cmd.ExecuteReader(CommandBehavior.SingleResult | CommandBehavior.SingleRow);
				if( reader.Read() ) {
					object[] row = new object[reader.FieldCount];
					reader.GetValues(row);
					return row;
				}
				else {
					return null;
				}
			}
		}

		/// <summary>
		/// Collects the first column of every row; if there are no rows the array is empty.
		/// </summary>
		public static object[] ColumnQuery(string queryString, string cnnString) {
			using( var conn = dbFactory.CreateConnection() ) {
				conn.ConnectionString = cnnString;
				conn.Open();
				var cmd = dbFactory.CreateCommand();
				cmd.Connection = conn;
				cmd.CommandText = queryString;
				var reader = cmd.ExecuteReader(CommandBehavior.SingleResult);
				var sa = new System.Collections.ArrayList();
				while( reader.Read() ) {
					sa.Add(reader[0]);
				}
				reader.Close();
				return sa.ToArray();
			}
		}

		/// <summary>組交易</summary>
		/// <param name="queries">每次執行一個SQL指令。<para>若為SELECT開頭的敘述，會做一次Foreach，所以對中間有單引號'的請用兩個單引號''搭配</para></param>
		public static List<DataTable> TransactionQuery(List<string> queries, string cnnString) {
			using( var conn = dbFactory.CreateConnection() ) {
				conn.ConnectionString = cnnString;
				conn.Open();
				var cmd = dbFactory.CreateCommand();
				cmd.Connection = conn;
				var da = dbFactory.CreateDataAdapter();
				da.SelectCommand = cmd;
				// Query

				var dts = new List<DataTable>();
				var tran = conn.BeginTransaction();
				// The shared command must carry the transaction so that every query, including the
				// adapter's fills, runs inside it.
				cmd.Transaction = tran;
				try {
					foreach( string q in queries ) {
						cmd.CommandText = q;
						if( q.TrimStart().StartsWith("SELECT ",StringComparison.OrdinalIgnoreCase) ) {
							DataTable dt = new DataTable();
							// Naming each table after its query text is what lets
							// ShowQueryResult's list box tell the results apart.
							dt.TableName = q;
							da.Fill(dt);
							dts.Add(dt);
						}
						else {
							cmd.ExecuteNonQuery();
						}
					}
					tran.Commit();
					return dts;
				}
				catch( Exception ex ) {
					tran.Rollback();
					throw ex;
				}
			}
		}


		/// <summary>多指令 (同TransactionQuery，分GO段)</summary>
		public static List<DataTable> MultiQuery(List<string> queries, string cnnString) {
			var dts = new List<DataTable>();
			var list = new List<string>();
			queries.Add("GO");
			foreach(string q in queries ) {
				// A comment begins at "--" outside quotes.
				string line = Regex.Match(q, @"^(?:[^'-]|'[^']*'?|-(?!-))*").Value.Trim();
				if( line == "" ) continue;
				// A GO line, in any case, runs everything collected so far as one transaction and
				// then starts a new batch.
				if( line.ToUpper() == "GO" ) {
					dts.AddRange(TransactionQuery(list, cnnString));
					list.Clear();
				}
				// A line that begins no statement goes on with the statement above it.
				else if( list.Count > 0 && !Regex.IsMatch(line, @"^(SELECT|INSERT|UPDATE|DELETE|CREATE|DROP|ALTER)\b", RegexOptions.IgnoreCase) ) {
					// Example: the lines "SELECT *" and "FROM T" become "SELECT * FROM T". Because
					// of \b, a line starting "SELECTED" does not count as a new statement.
					list[list.Count - 1] += " " + line;
				}
				else {
					list.Add(line);
				}
			}
			return dts;
		}

		public static List<DataTable> MultiQuery(string queryText, string cnnString) {
			// Splitting on both '\r' and '\n' leaves an empty item at each CRLF, and MultiQuery
			// skips those.
			return MultiQuery(new List<string>(queryText.Split(new char[] { '\r', '\n' })), cnnString);
		}

		public static List<DataTable> FileQuery(string filename, string cnnString) {
			return MultiQuery(new List<string>(File.ReadAllLines(filename)), cnnString);
		}
	}

	public static class SqlForm {
		/// <summary> Default Window Location and Size for new Form.</summary>
		public static Rectangle DefaultRect;

		/// <summary>
		/// The location is applied only when it is not (0,0), so a default at the screen origin is
		/// treated as unset.
		/// </summary>
		private static Form _createForm() {
			var form = new Form();
			if( !DefaultRect.Location.IsEmpty ) {
				form.StartPosition = FormStartPosition.Manual;
				form.Left = DefaultRect.Left;
				form.Top = DefaultRect.Top;
			}
			if( !DefaultRect.Size.IsEmpty ) {
				form.Size = DefaultRect.Size;
			}
			return form;
		}
		private static DataGridView _createDataGrid()
		{
			var grid = new DataGridView();
			grid.Dock = DockStyle.Fill;
			grid.ReadOnly = true;
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			return grid;
		}

		/// <summary>
		/// Runs the chosen file as a script. It shows "Success" when the script returned no SELECT
		/// results, otherwise one window that lists every result, and any exception appears in an
		/// error box.
		/// </summary>
		public static void RunScript(string cnnString) {
			var dlg = new OpenFileDialog();
			dlg.Filter = "SQL Script (*.sql)|*.sql|All Files (*.*)|*.*";
			if( dlg.ShowDialog() == DialogResult.OK ) {
				try {
					var dts = SqlTool.FileQuery(dlg.FileName, cnnString);
					if( dts.Count == 0 ) MessageBox.Show("Success");
					else ShowQueryResult(dts.ToArray());
				}
				catch( Exception ex ) {
					MessageBox.Show(string.Format("Exception Type: {0}\r\nMessage: {1}", ex.GetType(), ex.Message), "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		public static Form ShowQueryResult(DataTable[] dts) {
			DataSet ds = new DataSet();
			// A DataTable that already belongs to another DataSet makes AddRange throw.
			ds.Tables.AddRange(dts);
			return ShowQueryResult(ds);
		}

		public static Form ShowQueryResult(DataSet ds) {
			var form = _createForm();
			var datagrid = _createDataGrid();
			var listbox = new ListBox();
			listbox.Dock = DockStyle.Left;
			listbox.HorizontalScrollbar = true;
			for( int i = 0; i < ds.Tables.Count; i++ ) {
				listbox.Items.Add(ds.Tables[i].TableName);
			}
			// Selecting a name shows that table and puts its row count in the title. Nothing is
			// selected at first, so the grid starts empty.
			listbox.SelectedIndexChanged += (sender, e) => {
				var dt = ds.Tables[listbox.SelectedIndex];
				datagrid.DataSource = dt;
				form.Text = dt.Rows.Count.ToString();
			};
			// The Fill grid is added before the Left list box, so the list box takes its strip and
			// the grid fills what remains.
			form.Controls.Add(datagrid);
			form.Controls.Add(listbox);
			form.Show();
			return form;
		}

		public static Form ShowQueryResult(IDataReader reader) {
			var dt = new DataTable();
			// Load reads through the whole reader; closing it stays the caller's job.
			dt.Load(reader);
			return ShowQueryResult(dt);
		}

		public static Form ShowQueryResult(DataTable dt) {
			var form = _createForm();
			var datagrid = _createDataGrid();
			datagrid.DataSource = dt;
			form.Controls.Add(datagrid);
			// dt is null for non-SELECT statements from ExecuteQuery, which leaves an empty grid.
			if( dt != null ) {
				form.Text = dt.Rows.Count.ToString();
			}
			form.Show();
			return form;
		}

		public static Form ShowQueryResult(string queryString, string cnnString) {
			try {
				int rows;
				var form = ShowQueryResult( SqlTool.ExecuteQuery(queryString, cnnString, SqlTool.QueryType.SQL, out rows) );
				// The title reads "rows ( query )". For a statement that is not a SELECT, the rows
				// value is the affected count.
				form.Text = string.Format("{0} ( {1} )", rows, queryString);
				return form;
			}
			catch( Exception ex ) {
				MessageBox.Show(string.Format("Query: {0}\r\nException Type: {1}\r\nMessage: {2}", queryString, ex.GetType(), ex.Message), "Error");
				return null;
			}
		}

		/// <summary>
		/// Builds a window with a combo box at the top for SQL, a table tree on the left and the
		/// grid on the right. Enter runs the text through TextQuery. Double-clicking a node loads
		/// that whole table.
		/// </summary>
		public static Form ShowQueryForm(string cnnString, System.Collections.Specialized.StringCollection queryhistory) {
			var form = _createForm();
			var datagrid = _createDataGrid();

			var cb = new ComboBox();
			cb.Dock = DockStyle.Top;
			cb.Font = new Font("Courier New", 9.75f);
			if( queryhistory != null ) {
				foreach( var q in queryhistory ) {
					cb.Items.Add(q);
				}
			}
			cb.KeyDown += (sender, e) => {
				if( e.KeyCode == Keys.Return ) {
					// Keeps the Enter key from being processed any further by the combo box.
					e.SuppressKeyPress = true;
					try {
						string q = cb.Text.Trim();
						if( q == "" ) return;
						// q is removed first and inserted again at index 0 only after the query
						// succeeds, so each entry appears once, most recent first. If the query
						// throws, the entry stays removed.
						cb.Items.Remove(q);
						if( queryhistory != null ) {
							queryhistory.Remove(q);
						}
						datagrid.DataSource = SqlTool.TextQuery(q, cnnString);
						cb.Items.Insert(0, q);
						if( queryhistory != null ) {
							queryhistory.Insert(0, q);
						}
						cb.SelectedIndex = 0;
						// With user row adding off, RowCount equals the number of data rows.
						form.Text = datagrid.RowCount.ToString();
					}
					catch( Exception ex ) {
						System.Media.SystemSounds.Beep.Play();
						form.Text = "Error: " + ex.Message;
					}
				}
			};
			var tv = new TreeView();
			tv.Dock = DockStyle.Fill;
			tv.NodeMouseDoubleClick += (sender, e) => {
				var n = e.Node;
				if( n != null ) {
					// Only table nodes carry a Name (their key), so for a column node the parent's
					// name is used. Afterwards the tree is rebuilt and expanded again.
					datagrid.DataSource = SqlTool.TableQuery(n.Parent==null?n.Name:n.Parent.Name, cnnString);
					form.Text = datagrid.RowCount.ToString();
					SqlTool.BuildTree(tv, cnnString);
					tv.ExpandAll();
				}
			};
			SqlTool.BuildTree(tv, cnnString);
			{
				var split = new SplitContainer();
				split.Dock = DockStyle.Fill;
				split.Panel1.Controls.Add(tv);
				split.Panel2.Controls.Add(datagrid);
				split.FixedPanel = FixedPanel.Panel1;
				// The Fill split is added before the Top combo box, so the combo keeps its strip
				// above it.
				form.Controls.Add(split);
				form.Controls.Add(cb);

				tv.ExpandAll();
				// After ExpandAll, the widest node edge plus the splitter width gives a tree panel
				// that fits every label, and FixedPanel keeps that width when the window resizes.
				split.SplitterDistance = ToolProc.Tools.SuitableSize(tv).Width + split.SplitterWidth;


				form.Show();
				cb.Focus();
				return form;
			}
		}

		public static Form ShowQueryForm(string cnnString, System.Configuration.ApplicationSettingsBase settings) {
			// Query history lives in the "QueryText" setting; the cast throws if that setting is
			// not a StringCollection.
			var f = ShowQueryForm(cnnString, (System.Collections.Specialized.StringCollection)settings["QueryText"]);
			// Saving on close writes back any history changed while the window was open.
			f.FormClosed += (sender, e) => {
				settings.Save();
			};
			return f;
		}

		public static Form ShowQueryForm(string cnnString) {
			return ShowQueryForm(cnnString, (System.Collections.Specialized.StringCollection)null);
		}

	}

}
