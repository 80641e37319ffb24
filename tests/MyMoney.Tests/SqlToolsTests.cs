/*
 * Tests drive the ledger's SQL features end to end: the query menu built from query.xml, the SQL
 * window with its saved history, running script files, importing an older database, and the
 * SqlTool and Tools helpers called directly. Most tests open a Ledger over a fresh folder, add
 * rows with Pick and Append, click a menu item, and read the resulting window or dialog texts.
 * Dialogs.Answer wraps each action that raises dialogs, receiving the replies to give in order.
 * The lower tests work on a fresh database file from NewDatabase, with no ledger involved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SqlProc;
using ToolProc;
using Xunit;

namespace MyMoney.Tests
{
    /// <summary> The SQL tools and the old-version import, over the OLE DB stand-in.</summary>
    public class SqlToolsTests
    {
        private static readonly DateTime Day = new DateTime(2026, 3, 5);

        /// <summary>
        /// Builds a connection string for a new database file in its own fresh folder, so tests
        /// that share a file name do not share data.
        /// </summary>
        private static string NewDatabase(string name)
        {
            return "Provider=Microsoft.SQLSERVER.CE.OLEDB.3.5;Data Source=" + Path.Combine(Ledger.NewFolder(), name) + ";";
        }

        /// <summary>
        /// Clicks the item and expects exactly one window to open. It closes every opened window
        /// before returning that window's title, so later clicks start with no query windows left
        /// open.
        /// </summary>
        private static string Title(ToolStripMenuItem item)
        {
            var windows = Ledger.Opened(item.PerformClick);
            string title = windows.Single().Text;
            windows.ForEach(w => w.Close());
            return title;
        }

        [Fact]
        public void QueryMenuRunsEachQueryOfTheShippedQueryXml()
        {
            string folder = Ledger.NewFolder();
            // Copies the query.xml from the test output folder, so the menu is built from the real
            // query file rather than a written one.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "query.xml"), Path.Combine(folder, "query.xml"));
            using (var ledger = new Ledger(folder))
            {
                ledger.Pick(Day);
                ledger.Append("Food", "800");
                ledger.Append("Rent", "750.5");
                var menu = ledger.Get<ToolStripMenuItem>("queryToolStripMenuItem");
                var entries = (ToolStripMenuItem)menu.DropDownItems[3];
                Assert.Equal(new[] { "Outgo by Category", "Income by Category", "", "Entries" }, menu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.IsType<ToolStripSeparator>(menu.DropDownItems[2]);
                Assert.Equal(new[] { "Latest 20", "By Person" }, entries.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));

                // All four queries run under Dialogs.Answer, and the collected results are checked
                // to be empty at the end, so none of them may raise a dialog.
                var titles = Dialogs.Answer(() =>
                {
                    // A computed column keeps each row's own value after a whole first row.
                    var outgo = Ledger.Opened(((ToolStripMenuItem)menu.DropDownItems[0]).PerformClick).Single();
                    var grid = outgo.Controls.OfType<DataGridView>().Single();
                    // A query window's title is the row count, then the SQL in parentheses. Two
                    // rows were appended, so Outgo by Category shows 2.
                    Assert.StartsWith("2 ( SELECT Category", outgo.Text);
                    // The second column must read 800, then 750.5. If the first row's value were
                    // repeated, the second cell would also show 800.
                    Assert.Equal(new object[] { "800", "750.5" }, new[] { grid[1, 0].FormattedValue, grid[1, 1].FormattedValue });
                    outgo.Close();
                });
                // Income by Category shows 0 rows because only outgo entries were appended.
                titles.AddRange(Dialogs.Answer(() => Assert.StartsWith("0 ( SELECT Category", Title((ToolStripMenuItem)menu.DropDownItems[1]))));
                titles.AddRange(Dialogs.Answer(() => Assert.StartsWith("2 ( SELECT TOP (20)", Title((ToolStripMenuItem)entries.DropDownItems[0]))));
                titles.AddRange(Dialogs.Answer(() => Assert.StartsWith("1 ( SELECT Person", Title((ToolStripMenuItem)entries.DropDownItems[1]))));
                Assert.Empty(titles);
            }
        }

        [Fact]
        public void QueryMenuTakesQueriesSeparatorsAndNestedQueriesAndSkipsOtherElements()
        {
            string folder = Ledger.NewFolder();
            // The root holds a query, a separator, an unknown element and a nested Queries group.
            // The group holds a query and an empty group, which still appears as a menu item.
            File.WriteAllText(Path.Combine(folder, "query.xml"),
                "<Queries><Query name='Count'>SELECT COUNT(*)\n FROM Normal</Query><Separator /><Other name='x' />" +
                "<Queries name='More'><Query name='Mark'>UPDATE Normal SET Note = 'seen'</Query><Queries name='Empty' /></Queries></Queries>");
            using (var ledger = new Ledger(folder))
            {
                ledger.Pick(Day);
                ledger.Append("Food", "12");
                var menu = ledger.Get<ToolStripMenuItem>("queryToolStripMenuItem");
                // The Other element adds no item, so the root has three items, with the
                // separator's text being empty.
                Assert.Equal(new[] { "Count", "", "More" }, menu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                var more = (ToolStripMenuItem)menu.DropDownItems[2];
                Assert.Equal(new[] { "Mark", "Empty" }, more.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));

                // The newline inside the query becomes a space, and the space after it stays,
                // giving two spaces before FROM.
                Assert.Equal("1 ( SELECT COUNT(*)  FROM Normal )", Title((ToolStripMenuItem)menu.DropDownItems[0]));
                // The title of a non-query command is the affected row count. Here the UPDATE
                // touches the one appended row.
                Assert.Equal("1 ( UPDATE Normal SET Note = 'seen' )", Title((ToolStripMenuItem)more.DropDownItems[0]));
            }
        }

        [Fact]
        public void SqlWindowShowsTheTablesAndRunsQueriesKeepingTheirHistory()
        {
            // Clears the saved history first, so the later check sees only the query this test
            // ran.
            MyMoney.Properties.Settings.Default.QueryText.Clear();
            using (var ledger = new Ledger())
            {
                ledger.Pick(Day);
                ledger.Append("Food", "12");
                var sql = ledger.Get<ToolStripMenuItem>("advanceToolStripMenuItem_SQL");
                var window = Ledger.Opened(sql.PerformClick).Single();
                var tree = window.Controls.OfType<SplitContainer>().Single().Panel1.Controls.OfType<TreeView>().Single();
                var grid = window.Controls.OfType<SplitContainer>().Single().Panel2.Controls.OfType<DataGridView>().Single();
                var query = window.Controls.OfType<ComboBox>().Single();
                // The tree lists each table with its columns as child nodes, labelled "name :
                // type".
                var table = tree.Nodes["Normal"];
                Assert.Equal("Normal : TABLE", table.Text);
                Assert.Equal("Date : datetime", table.Nodes[0].Text);
                Assert.Contains("Amount : decimal", table.Nodes.Cast<TreeNode>().Select(n => n.Text));

                // Double-clicking a column node (Nodes[1]) shows its whole table: 1 row and all 14
                // columns.
                Ledger.Raise(tree, "OnNodeMouseDoubleClick", new TreeNodeMouseClickEventArgs(table.Nodes[1], MouseButtons.Left, 2, 0, 0));
                Assert.Equal("1", window.Text);
                Assert.Equal(14, grid.ColumnCount);

                query.Text = "SELECT Category, Amount FROM Normal";
                // Pressing Return runs the combo box text as SQL.
                Ledger.Raise(query, "OnKeyDown", new KeyEventArgs(Keys.Return));
                Assert.Equal("1", window.Text);
                Assert.Equal("Food", grid[0, 0].Value);
                query.Text = "SELECT Nothing FROM Nowhere";
                Ledger.Raise(query, "OnKeyDown", new KeyEventArgs(Keys.Return));
                // A failing query puts an error text in the title instead of a row count.
                Assert.StartsWith("Error: ", window.Text);
                window.Close();

                // Reload re-reads the stored settings, proving the history was saved when the
                // window closed. Only the successful query is kept; the failing one is not.
                MyMoney.Properties.Settings.Default.Reload();
                Assert.Equal(new[] { "SELECT Category, Amount FROM Normal" }, MyMoney.Properties.Settings.Default.QueryText.Cast<string>());
                window = Ledger.Opened(sql.PerformClick).Single();
                // A newly opened SQL window fills its combo box from that saved history.
                Assert.Equal(new[] { "SELECT Category, Amount FROM Normal" }, window.Controls.OfType<ComboBox>().Single().Items.Cast<string>());
                window.Close();
            }
        }

        [Fact]
        public void RunScriptShowsTheSelectResultsOrSuccessOrTheFailedBatchRolledBack()
        {
            using (var ledger = new Ledger())
            {
                string script = Path.Combine(ledger.Folder, "script.sql");
                var run = ledger.Get<ToolStripMenuItem>("advanceToolStripMenuItem_RunScript");
                // Two GO batches: the first creates the table and inserts a row, the second holds
                // two SELECTs. Only the SELECT statements get result entries in the list.
                File.WriteAllLines(script, new[] { "CREATE TABLE Script (Name NVarChar(20))", "INSERT INTO Script VALUES ('one')", "GO",
                    "SELECT Name FROM Script", "SELECT COUNT(*) AS Rows FROM Script", "GO" });
                List<Form> windows = null;
                Dialogs.Answer(() => windows = Ledger.Opened(run.PerformClick), script + "|Open");
                var list = windows.Single().Controls.OfType<ListBox>().Single();
                Assert.Equal(new[] { "SELECT Name FROM Script", "SELECT COUNT(*) AS Rows FROM Script" }, list.Items.Cast<string>());
                windows.Single().Close();

                File.WriteAllLines(script, new[] { "INSERT INTO Script VALUES ('two')" });
                // With no SELECT in the script, a single dialog follows the file choice, and its
                // second collected text is "Success".
                Assert.Equal("Success", Dialogs.Answer(run.PerformClick, script + "|Open", "OK")[1]);

                // The first batch commits 'three'. The second batch inserts 'four' and then fails
                // on a missing table.
                File.WriteAllLines(script, new[] { "INSERT INTO Script VALUES ('three')", "GO", "INSERT INTO Script VALUES ('four')", "INSERT INTO Nowhere VALUES (1)" });
                Assert.StartsWith("Exception Type:", Dialogs.Answer(run.PerformClick, script + "|Open", "OK")[1]);
                // Only 'four' is absent, so the failed batch was undone as a whole while the batch
                // before it stayed.
                Assert.Equal(new object[] { "one", "two", "three" }, SqlTool.ColumnQuery("SELECT Name FROM Script", ledger.Get<string>("_ado_cnnString")));
            }
        }

        [Fact]
        public void ImportOldVersionMergesOutgoAsOutgoAndIncomeAsIncome()
        {
            string old = Path.Combine(Ledger.NewFolder(), "old.mdb");
            string jet = "Provider=Microsoft.Jet.Oledb.4.0;Data Source=" + old + ";";
            // Builds an older-format database with one outgo row and one income row. The two rows
            // have distinct AppendedTime keys, 9:00 and 10:00 on the test day.
            using (var conn = SqlTool.dbFactory.CreateConnection())
            {
                conn.ConnectionString = jet;
                conn.Open();
                var cmd = conn.CreateCommand();
                foreach (var table in new[] { "NormalOutgo", "NormalIncome" })
                {
                    // NormalIO's own layout of the old version's tables.
                    cmd.CommandText = "CREATE TABLE [" + table + "] ([Date] DateTime NOT NULL, [Category] VarChar(30) NOT NULL, [Item] VarChar(30) NOT NULL, [Amount] Currency NOT NULL, [Person] VarChar(20) NOT NULL, [Note] VarChar(250) NOT NULL, [AppendedTime] DateTime PRIMARY KEY)";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "INSERT INTO [" + table + "] VALUES (@Date, @Category, @Item, @Amount, @Person, @Note, @AppendedTime)";
                    var values = new object[] { Day, table == "NormalOutgo" ? "Rent" : "Salary", "May", 750.5m, "Ann", "old", table == "NormalOutgo" ? Day.AddHours(9) : Day.AddHours(10) };
                    var names = new[] { "@Date", "@Category", "@Item", "@Amount", "@Person", "@Note", "@AppendedTime" };
                    cmd.Parameters.Clear();
                    for (int i = 0; i < names.Length; i++)
                    {
                        var p = cmd.CreateParameter();
                        p.ParameterName = names[i];
                        p.Value = values[i];
                        cmd.Parameters.Add(p);
                    }
                    cmd.ExecuteNonQuery();
                }
            }

            using (var ledger = new Ledger())
            {
                ledger.Pick(Day);
                // The replies answer the file dialog, then a Yes question, then the OK of the
                // closing message, which is the third collected text.
                var messages = Dialogs.Answer(ledger.Get<ToolStripMenuItem>("fileToolStripMenuItem_Import_Old").PerformClick, old + "|Open", "Yes", "OK");
                Assert.Equal("Success!", messages[2]);
                // The outgo grid receives only Rent. Amount 750.5 appears in three formatted
                // columns, and Person and Note come through unchanged.
                Assert.Equal(new[] { "Rent", "", "May", "750.5 /", "1 ", "750.5 ", "", "Ann", "old" }, ledger.Row(0).Take(9));
                Assert.Equal(1, ledger.Grid.RowCount);
                ledger.Get<RadioButton>("radioButton_Income").Checked = true;
                // Switching to the income view shows the income row, so it was not merged into
                // outgo.
                Assert.Equal(new[] { "Salary" }, ledger.Column(0));
            }
        }

        [Fact]
        public void MultiQueryRunsEachGoBatchSkippingCommentsAndBlankLines()
        {
            string cnn = NewDatabase("multi.sdf");
            // Text after "--" is dropped, blank and comment-only lines are skipped, and a
            // lowercase "go" with a trailing comment still ends a batch.
            var tables = SqlTool.MultiQuery("CREATE TABLE T (N int) -- made here\r\n\r\nGO\r\n-- a note\r\nINSERT INTO T VALUES (1)\r\n" +
                "SELECT N FROM T -- the first\r\ngo -- end\r\nINSERT INTO T VALUES (2)\nSELECT COUNT(*) AS C FROM T", cnn);
            // Each result table is named after the SELECT that produced it, with its comment
            // stripped. The CREATE and INSERT statements yield no tables.
            Assert.Equal(new[] { "SELECT N FROM T", "SELECT COUNT(*) AS C FROM T" }, tables.Select(t => t.TableName));
            Assert.Equal(1, tables[0].Rows[0][0]);
            // By then two rows exist, and COUNT(*) comes back as a decimal, hence 2m.
            Assert.Equal(2m, tables[1].Rows[0][0]);

            // A statement may run over several lines.
            var spread = SqlTool.MultiQuery("UPDATE T\r\nSET N = 3\r\nWHERE N = 2\r\nSELECT N\r\nFROM T\r\nORDER BY N DESC", cnn);
            Assert.Equal(3, spread.Single().Rows[0][0]);
        }

        [Fact]
        public void ExecuteQueryGivesSchemaTableSelectAndNonQueryResults()
        {
            string cnn = NewDatabase("execute.sdf");
            SqlTool.NonQuery("CREATE TABLE T (N int)", cnn);
            int rows;
            // For a statement that is not a SELECT, the result is null and the out value holds the
            // affected row count.
            Assert.Null(SqlTool.ExecuteQuery("INSERT INTO T VALUES (7)", cnn, SqlTool.QueryType.SQL, out rows));
            Assert.Equal(1, rows);
            // Leading spaces and a lowercase keyword are still treated as a SELECT. Here rows is
            // the number of rows returned.
            var select = SqlTool.ExecuteQuery("  select N FROM T", cnn, SqlTool.QueryType.SQL, out rows);
            Assert.Equal(7, select.Rows[0]["N"]);
            Assert.Equal(1, rows);
            // Table mode takes a bare table name and returns its rows.
            Assert.Equal(7, SqlTool.ExecuteQuery("T", cnn, SqlTool.QueryType.Table, out rows).Rows[0]["N"]);
            // Schema mode with empty text lists the schema collections, and one of them is
            // "Tables". Passing that name lists the tables themselves.
            Assert.Contains("Tables", SqlTool.ExecuteQuery("", cnn, SqlTool.QueryType.Schema, out rows).Rows.Cast<DataRow>().Select(r => r[0]));
            var tables = SqlTool.ExecuteQuery("Tables", cnn, SqlTool.QueryType.Schema, out rows);
            Assert.Equal(new object[] { "T", "TABLE" }, new[] { tables.Rows[0]["TABLE_NAME"], tables.Rows[0]["TABLE_TYPE"] });
        }

        [Fact]
        public void TransactionQueryRollsBackEveryStatementWhenOneFails()
        {
            string cnn = NewDatabase("transaction.sdf");
            SqlTool.NonQuery("CREATE TABLE T (N int)", cnn);
            // The second statement fails, so the first insert must be rolled back too.
            Assert.ThrowsAny<Exception>(() => SqlTool.TransactionQuery(new List<string> { "INSERT INTO T VALUES (1)", "INSERT INTO Nowhere VALUES (1)" }, cnn));
            // ScalarQuery returns COUNT(*) here as a long, so the expected value is 0L.
            Assert.Equal(0L, SqlTool.ScalarQuery("SELECT COUNT(*) FROM T", cnn));
            // On success, one table is returned for the SELECT, and it sees the insert made
            // earlier in the same transaction.
            var done = SqlTool.TransactionQuery(new List<string> { "INSERT INTO T VALUES (1)", "SELECT N FROM T" }, cnn);
            Assert.Equal(1, done.Single().Rows.Count);
        }

        [Fact]
        public void InputBoxReturnsTheTextOnOkAndNullOnCancel()
        {
            string text = "unset";
            // "Bob|OK" types Bob and presses OK. The only text collected is the prompt itself.
            Assert.Equal(new[] { "Name?" }, Dialogs.Answer(() => text = Tools.InputBox("Name?", "Ann"), "Bob|OK"));
            Assert.Equal("Bob", text);
            // Cancel returns null even though text was typed, overwriting "Bob".
            Dialogs.Answer(() => text = Tools.InputBox("Name?", "Ann"), "Carl|Cancel");
            Assert.Null(text);
        }
    }
}
