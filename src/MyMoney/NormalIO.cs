/*
 * Stores money records in one table of an Access database, reached through the Jet OLE DB
 * provider, and builds a free-form query window over the same database. The constructor makes sure
 * the table exists, so it must run before the other members use it. Each record is keyed by the
 * time it was added: Insert stamps that time, and Delete and Update find the row by it. Most reads
 * and writes build SQL text by hand and pass it, with the shared connection string, to
 * SqlProc.SqlTool.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace MyMoney
{
    public class NormalIO
    {
        /// <summary>
        /// |DataDirectory| is filled in from the application's data directory, so the file path is
        /// not fixed here.
        /// </summary>
        public static string _cnnString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=|DataDirectory|\\MyMoney.mdb";
        private string _tableName;

        public NormalIO(string tableName) {
            _tableName = tableName;
            using (OleDbConnection cnn = new OleDbConnection(_cnnString)) 
            {
                cnn.Open();
                // The schema table lists every table in the database; the row filter looks for one
                // whose name matches exactly.
                DataTable tables = cnn.GetSchema("Tables");
                string tableFilter = "TABLE_NAME='" + tableName + "'";
                if (tables.Select(tableFilter).Length == 0){
                    // AppendedTime is the primary key, so no two records can share the same
                    // timestamp.
                    string sqlText = "CREATE TABLE [" + tableName + "] ([Date] DateTime NOT NULL, [Category] VarChar(30) NOT NULL, [Item] VarChar(30) NOT NULL, [Amount] Currency NOT NULL, [Person] VarChar(20) NOT NULL, [Note] VarChar(250) NOT NULL, [AppendedTime] DateTime PRIMARY KEY)";
                    OleDbCommand cmmd = new OleDbCommand(sqlText, cnn);
                    cmmd.ExecuteNonQuery();
                }
            }
        }
            
        public object[] GetColumn(string columnName) {
            // Returns each distinct value once, most used first; if "Food" appears five times and
            // "Rent" twice, "Food" comes first.
            string sqlText = string.Format("SELECT [{0}] FROM [{1}] GROUP BY [{0}] ORDER BY count([{0}]) DESC", columnName, _tableName);
            return SqlProc.SqlTool.ColumnQuery(sqlText, _cnnString);
        }

        public object[] GetItem(string categoryName) {
            // Same frequency order as GetColumn, but only for items recorded under the given
            // category.
            string sqlText = string.Format("SELECT [{0}] FROM [{1}] WHERE [Category]='{2}' GROUP BY [{0}] ORDER BY count([{0}]) DESC", "Item", _tableName, EscapeText(categoryName));
            return SqlProc.SqlTool.ColumnQuery(sqlText, _cnnString);
        }

        public string InsertCommandText(
            DateTime Date, 
            string Category, 
            string Item, 
            decimal Amount, 
            string Person, 
            string Note,
            DateTime AppendedTime) {
            // There is no column list, so the values must stay in the CREATE TABLE column order.
            // The "d" format keeps only the date part of Date, while AppendedTime keeps its time
            // of day.
            string sqlText = string.Format(
                "INSERT INTO [{0}] VALUES (#{1:d}#,'{2}','{3}',{4},'{5}','{6}',#{7}#)",
                _tableName,//0
                Date,//1
                EscapeText(Category),//2
                EscapeText(Item),//3
                Amount,//4
                EscapeText(Person),//5
                EscapeText(Note),//6
                AppendedTime);//7
            return sqlText;
        }

        public bool Insert(DateTime Date, string Category, string Item, decimal Amount, string Person, string Note)
        {
            using (OleDbConnection cnn = new OleDbConnection(_cnnString)) 
            {
                OleDbCommand cmmd = new OleDbCommand();
                cmmd.Connection = cnn; 
                cnn.Open();
                // The current time becomes the record key that Delete and Update later match on.
                DateTime AppendedTime = System.DateTime.Now;
                // Checks whether a row already has this timestamp as written into the SQL text; if
                // one exists, nothing is inserted and false is returned.
                cmmd.CommandText = string.Format("SELECT COUNT(*) FROM [{0}] WHERE [AppendedTime]=#{1}#", _tableName, AppendedTime);
                if ((int)cmmd.ExecuteScalar() == 0){
                    cmmd.CommandText = InsertCommandText(Date, Category, Item, Amount, Person, Note, AppendedTime);
                    cmmd.ExecuteNonQuery();
                    return true;
                }
                return false;
            }
        }

        public DataTable GetData(DateTime Date) {
            // Matches on the date part only, so every record entered for that day is returned.
            string sqlText = string.Format("SELECT [Category],[Item],[Amount],[Person],[Note],[AppendedTime] FROM [{0}] WHERE [Date]=#{1:d}#", _tableName, Date);
            return SqlProc.SqlTool.TextQuery(sqlText, _cnnString);
        }

        public void Delete(DateTime AppendedTime) {
            // Removes at most one row, since AppendedTime is the primary key.
            string sqlText = string.Format("DELETE FROM [{0}] WHERE [AppendedTime]=#{1}#", _tableName, AppendedTime);
            SqlProc.SqlTool.NonQuery(sqlText, _cnnString);
        }

        public void Update(DateTime AppendedTime, string Category, string Item, decimal Total, string Person, string Note) {
            // Date is not changed; only the other fields of the row with that key are rewritten.
            string sqlText = string.Format("UPDATE [{0}] SET [Category]='{1}',[Item]='{2}',[Amount]={3},[Person]='{4}',[Note]='{5}' WHERE [AppendedTime]=#{6}#", _tableName, EscapeText(Category), EscapeText(Item), Total, EscapeText(Person), EscapeText(Note), AppendedTime);
            SqlProc.SqlTool.NonQuery(sqlText, _cnnString);
        }
        
        public string GetTotalAmount(DateTime Date) {
            string sqlText = string.Format("SELECT SUM([Amount]) FROM [{0}] WHERE [Date]=#{1:d}#", _tableName, Date);
            // The scalar result is turned into text for display.
            return SqlProc.SqlTool.ScalarQuery(sqlText, _cnnString).ToString();
        }

        public static Form ShowQueryForm(string cnnString) {
            // 初始化窗体控件
            Form form = new Form();
            DataGridView datagrid = new DataGridView();
            datagrid.Dock = DockStyle.Fill;
            datagrid.ReadOnly = true;
            datagrid.AllowUserToAddRows = false;
            datagrid.AllowUserToDeleteRows = false;
            ComboBox input = new ComboBox();
            input.Dock = DockStyle.Top;
            input.Font = new System.Drawing.Font("Courier New", 9.75f);
            // Previously run queries are loaded from user settings as dropdown choices.
            foreach (string s in MyMoney.Properties.Settings.Default.QueryText)
            {
                input.Items.Add(s);
            }

            // 当按下回车键，执行 SELECT 命令并显示
            input.KeyDown += (sender, e) => {
                if (e.KeyCode == Keys.Return) {// 如果键值是回车键
                    // Stops the Return key from being handled any further by the combo box.
                    e.SuppressKeyPress = true;
                    // 执行查询
                    datagrid.DataSource = SqlProc.SqlTool.TextQuery(input.Text, cnnString);
                    // The window title shows how many rows the query returned.
                    form.Text = datagrid.RowCount.ToString();
                    // 如果不存在这条命令
                    if (!input.Items.Contains(input.Text)) 
                    {
                        input.Items.Add(input.Text);
                        // New queries are saved to settings so they appear again the next time the
                        // window opens.
                        MyMoney.Properties.Settings.Default.QueryText.Add(input.Text);
                        MyMoney.Properties.Settings.Default.Save();
                    }
                }
            };

            // 双击TreeView的表名节点执行查询并显示
            TreeView treeview = new TreeView();
            treeview.Dock = DockStyle.Fill;
            treeview.NodeMouseDoubleClick += (sender, e) => {
                TreeNode node = e.Node;
                if (node != null) 
                {
                    // A top-level node names a table itself; for a child node the parent's table
                    // is shown instead.
                    if (node.Parent == null)
                        datagrid.DataSource = SqlProc.SqlTool.TableQuery(node.Name, cnnString);
                    else
                        datagrid.DataSource = SqlProc.SqlTool.TableQuery(node.Parent.Name, cnnString);
                    form.Text = datagrid.RowCount.ToString();
                }
            };

            // 构建树节点
            SqlProc.SqlTool.BuildTree(treeview, cnnString);

            // 显示窗体控件
            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            split.Panel1.Controls.Add(treeview);
            split.Panel2.Controls.Add(datagrid);
            // The split is added before the combo box so the combo box docks to the top first and
            // the split fills the rest of the window.
            form.Controls.Add(split);
            form.Controls.Add(input);
            form.Show();
            input.Focus();
            return form;
        }

        private static string EscapeText(string value) {
            // Doubling each single quote lets the text sit inside a single-quoted SQL literal;
            // O'Neil becomes O''Neil. A null value is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
