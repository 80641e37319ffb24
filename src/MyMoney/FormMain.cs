/*
 * Keeps a ledger of income and outgo entries in a local database file through a LINQ to SQL
 * context. The constructor opens or creates the file; Load builds the Query menu from an XML file
 * and checks Outgo, whose CheckedChanged handler sets the shared _normal query to one direction
 * and calls RefreshAll. RefreshAll refills the pick lists and calendar bolding, then RefreshGrid
 * shows the selected day's rows and resets the entry fields. Clicking a grid row copies it into
 * the inputs and enables Modify and Delete, which find the stored row by its AppendedTime, while
 * the three CalInput controls keep Amount equal to Price times Quantity.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;

namespace MyMoney
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Every read and write goes through this context; each append, edit, delete and import is
        /// persisted by SubmitChanges on it.
        /// </summary>
        private Money _db;
        /// <summary>
        /// Every pick list, grid and total is built on this query, so it is null until the Outgo
        /// radio handler first runs, and RefreshAll or RefreshGrid cannot run before that.
        /// </summary>
        private IQueryable<Normal> _normal;
        /// <summary>
        /// The database file path, used as the LINQ context's connection string.
        /// </summary>
        private string _cnnString;
        /// <summary>
        /// OLE DB connection string for the same file, handed to the SqlProc query window, the
        /// script runner and each XML-defined query item.
        /// </summary>
        private string _ado_cnnString;

        public FormMain()
        {
            InitializeComponent();
            // The file is resolved against the working directory at start-up, so launching from
            // another folder opens or creates a different database.
            _cnnString = Environment.CurrentDirectory + "\\MyMoney.sdf";
            _ado_cnnString = "Provider=Microsoft.SQLSERVER.CE.OLEDB.3.5;Data Source=" + _cnnString + ";";
            _db = new Money(_cnnString);
            // A new file gets its schema here, so the later queries always have a table to read.
            if (!_db.DatabaseExists())
                _db.CreateDatabase();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            CreateQueryMenu();
            // The designer leaves both radio buttons unchecked, so setting this raises
            // radioButton_Outgo_CheckedChanged; that builds _normal and fills the whole form for
            // the first time.
            radioButton_Outgo.Checked = true;
            // Tag holds the day currently shown, which lets DateChanged skip events that leave the
            // selected day unchanged.
            monthCalendar_Date.Tag = monthCalendar_Date.SelectionStart;
        }

        private void radioButton_Outgo_CheckedChanged(object sender, EventArgs e)
        {
            // The handler runs both when Outgo gains and when it loses its check. Comparing
            // IsIncome with the Income radio means that switching direction swaps the row set
            // behind every later list, grid and total.
            _normal = from d in _db.NormalIO where radioButton_Income.Checked == d.IsIncome select d;
            RefreshAll();
        }

        private void monthCalendar_Date_DateChanged(object sender, DateRangeEventArgs e)
        {
            // The grid is refreshed only when the selection start differs from the day stored in
            // Tag.
            if ((DateTime)monthCalendar_Date.Tag != monthCalendar_Date.SelectionStart)
            {
                monthCalendar_Date.Tag = monthCalendar_Date.SelectionStart;
                RefreshGrid();
            }
        }

        /// <summary>
        /// Each list is cleared and then rebound, so earlier typed text does not linger against the
        /// new row set.
        /// </summary>
        private void RefreshAll()
        {
            comboBox_Category.Text = null;
            // Each distinct value is ordered by the latest AppendedTime among its rows. For
            // example, if "Rent" was last appended today and "Food" yesterday, "Rent" is listed
            // first.
            comboBox_Category.DataSource = (from d in _normal select d.Category).Distinct().OrderByDescending(d => _normal.Where(dd => dd.Category == d).Select(dd => dd.AppendedTime).Max());
            comboBox_Place.Text = null;
            comboBox_Place.DataSource = (from d in _normal select d.Place).Distinct().OrderByDescending(d => _normal.Where(dd => dd.Place == d).Select(dd => dd.AppendedTime).Max());
            comboBox_Person.Text = null;
            comboBox_Person.DataSource = (from d in _normal select d.Person).Distinct().OrderByDescending(d => _normal.Where(dd => dd.Person == d).Select(dd => dd.AppendedTime).Max());
            comboBox_PriceUnit.Text = null;
            comboBox_PriceUnit.DataSource = (from d in _normal select d.PriceUnit).Distinct().OrderByDescending(d => _normal.Where(dd => dd.PriceUnit == d).Select(dd => dd.AppendedTime).Max());
            comboBox_QuantityUnit.Text = null;
            comboBox_QuantityUnit.DataSource = (from d in _normal select d.QuantityUnit).Distinct().OrderByDescending(d => _normal.Where(dd => dd.QuantityUnit == d).Select(dd => dd.AppendedTime).Max());
            // Bolds every day that has at least one entry of the current direction.
            monthCalendar_Date.BoldedDates = (from d in _normal select d.Date).Distinct().ToArray();
            RefreshGrid();
        }

        /// <summary>
        /// Shows only the rows for the selected day, newest first, together with that day's total
        /// and row count, and then resets the entry fields for a fresh entry.
        /// </summary>
        private void RefreshGrid()
        {
            var date = monthCalendar_Date.SelectionStart;
            dataGridView_Day.DataSource =
                from d in _normal
                where d.Date == date
                orderby d.AppendedTime descending
                select new
                {
                    // The selection handler, Delete and Modify read these columns by index (0 to
                    // 9), so the order must stay as it is, AppendedTime must stay at index 9, and
                    // the value strings must keep their single-space "value unit" form. For
                    // example, Price 2.5 in USD per kg shows as "2.5 USD/kg" and Amount 5 as "5
                    // USD".
                    Catogory = d.Category,
                    Class = d.Class,
                    Item = d.Item,
                    Price = d.Price + " " + d.PriceUnit + "/" + d.QuantityUnit,
                    Quantity = d.Quantity + " " + d.QuantityUnit,
                    Amount = d.Amount + " " + d.PriceUnit,
                    Place = d.Place,
                    Person = d.Person,
                    Note = d.Note,
                    AppendedTime = d.AppendedTime,
                };
            textBox_TotalAmount.Text = (from d in _normal where d.Date == date select d.Amount).Sum().ToString();
            // Because AllowUserToAddRows is off, RowCount equals the number of entries bound for
            // the day.
            textBox_TotalRows.Text = dataGridView_Day.RowCount.ToString();
            calInput_Price.Text = null;
            // A new entry starts with quantity 1, so typing a price or an amount alone fills in
            // the other.
            calInput_Quantity.Text = "1";
            calInput_Amount.Text = null;
            textBox_Note.Text = null;
        }

        private void comboBox_Category_TextChanged(object sender, EventArgs e)
        {
            comboBox_Class.Text = null;
            // Class choices are limited to the chosen Category. Clearing Class does not always fire
            // its TextChanged (Mono's ComboBox can take a new list's first item silently), so the
            // Item list is refreshed here for the Class now shown.
            comboBox_Class.DataSource = (from d in _normal where d.Category == comboBox_Category.Text select d.Class).Distinct().OrderByDescending(d => _normal.Where(dd => dd.Class == d && dd.Category == comboBox_Category.Text).Select(dd => dd.AppendedTime).Max());
            comboBox_Class_TextChanged(sender, e);
        }

        /// <summary>
        /// Narrows the Item list to items seen under both the current Category and Class, most
        /// recently appended first.
        /// </summary>
        private void comboBox_Class_TextChanged(object sender, EventArgs e)
        {
            comboBox_Item.Text = null;
            comboBox_Item.DataSource = (from d in _normal where d.Category == comboBox_Category.Text && d.Class == comboBox_Class.Text select d.Item).Distinct().OrderByDescending(d => _normal.Where(dd => dd.Item == d && dd.Class == comboBox_Class.Text && dd.Category == comboBox_Category.Text).Select(dd => dd.AppendedTime).Max());
        }

        private void comboBox_Item_TextChanged(object sender, EventArgs e)
        {
        }

        #region CustomControl

        /// <summary>
        /// Index of the row last pressed, or -1 when there is none. Pressing the same row twice
        /// clears the selection instead of reselecting it.
        /// </summary>
        private int curRowIndex = -1;
        /// <summary>
        /// Set on mouse-down so SelectionChanged can tell a user click from a selection caused by
        /// rebinding the grid.
        /// </summary>
        private bool cellClicked = false;

        /// <summary>
        /// A header press reports RowIndex -1, which then falls into the clearing branch of
        /// SelectionChanged.
        /// </summary>
        private void dataGridView_Day_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (curRowIndex != e.RowIndex)
            {
                curRowIndex = e.RowIndex;
                cellClicked = true;
            }
            else
            {
                curRowIndex = -1;
                dataGridView_Day.ClearSelection();
            }
        }

        private void dataGridView_Day_SelectionChanged(object sender, EventArgs e)
        {
            if (cellClicked && curRowIndex >= 0 && curRowIndex < dataGridView_Day.Rows.Count)
            {
                comboBox_Category.SelectedItem = dataGridView_Day[0, curRowIndex].Value;
                comboBox_Class.SelectedItem = dataGridView_Day[1, curRowIndex].Value;
                comboBox_Item.SelectedItem = dataGridView_Day[2, curRowIndex].Value;
                // Splitting "2.5 USD/kg" on whitespace gives the number "2.5" as token 0.
                calInput_Price.Text = dataGridView_Day[3, curRowIndex].Value.ToString().Split()[0];
                // The price unit comes from the Amount cell ("5 USD"), whose second token is the
                // bare unit. The Price cell's second token would be "USD/kg".
                comboBox_PriceUnit.SelectedItem = dataGridView_Day[5, curRowIndex].Value.ToString().Split()[1];
                calInput_Quantity.Text = dataGridView_Day[4, curRowIndex].Value.ToString().Split()[0];
                comboBox_QuantityUnit.SelectedItem = dataGridView_Day[4, curRowIndex].Value.ToString().Split()[1];
                calInput_Amount.Text = dataGridView_Day[5, curRowIndex].Value.ToString().Split()[0];
                comboBox_Place.SelectedItem = dataGridView_Day[6, curRowIndex].Value;
                comboBox_Person.SelectedItem = dataGridView_Day[7, curRowIndex].Value;
                textBox_Note.Text = (string)dataGridView_Day[8, curRowIndex].Value;
                button_Delete.Enabled = true;
                button_Modify.Enabled = true;
            }
            else
            {
                // A selection that did not come from a click, such as one made by rebinding, is
                // removed, which keeps Modify and Delete off.
                dataGridView_Day.ClearSelection();
                dataGridView_Day.CurrentCell = null;
                button_Delete.Enabled = false;
                button_Modify.Enabled = false;
            }
            // The flag is reset so the next selection change is again treated as not coming from a
            // click.
            cellClicked = false;
        }

        /// <summary>
        /// Slot 0 holds the CalInput edited most recently and slot 1 the one edited before it. The
        /// pair decides which value is computed from the other two.
        /// </summary>
        private object[] cal_last = new object[2];
        /// <summary>
        /// Guards against re-entry while this handler writes into the other CalInputs, which share
        /// it as their ValueChanged handler.
        /// </summary>
        private bool cal_lock = false;

        /// <summary>
        /// If Amount is not among the last two edits, Amount is set to Price times Quantity: Price
        /// 2 then Quantity 3 gives 6. If Amount and Quantity were edited last, Price becomes Amount
        /// divided by Quantity: 10 and 4 give 2.5. If Amount and Price were edited last, Quantity
        /// becomes Amount divided by Price: 10 and 2 give 5.
        /// </summary>
        private void calInput_ValueChanged(object sender, EventArgs e)
        {
            if (cal_lock)
                return;
            cal_lock = true;
            if (sender != cal_last[0])
            {
                cal_last[1] = cal_last[0];
                cal_last[0] = sender;
            }
            if (cal_last.Contains(calInput_Amount))
            {
                if (!cal_last.Contains(calInput_Price))
                {
                    // A zero quantity cannot divide, so price takes the whole amount. Quantity is
                    // reset to 1 only when Amount itself was just edited.
                    if (calInput_Quantity.Value == 0m)
                    {
                        if (sender == calInput_Amount)
                            calInput_Quantity.Text = "1";
                        calInput_Price.Text = calInput_Amount.Value.ToString(CultureInfo.InvariantCulture);
                    }
                    else
                        calInput_Price.Text = (calInput_Amount.Value / calInput_Quantity.Value).ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    // With a zero price and a fresh amount, price takes the amount and slot 1
                    // becomes Quantity. The next edit to Amount then recomputes Price instead of
                    // Quantity.
                    if (calInput_Price.Value == 0m)
                    {
                        if (sender == calInput_Amount)
                        {
                            calInput_Price.Text = calInput_Amount.Value.ToString(CultureInfo.InvariantCulture);
                            cal_last[1] = calInput_Quantity;
                        }
                        calInput_Quantity.Text = "1";
                    }
                    else
                        calInput_Quantity.Text = (calInput_Amount.Value / calInput_Price.Value).ToString(CultureInfo.InvariantCulture);
                }
            }
            else
                calInput_Amount.Text = (calInput_Price.Value * calInput_Quantity.Value).ToString(CultureInfo.InvariantCulture);
            cal_lock = false;
        }

        /// <summary>
        /// A zero amount is ignored. A zero price or quantity is derived from the amount.
        /// AppendedTime set to DateTime.Now is the value that Modify and Delete later use to find
        /// the row.
        /// </summary>
        private void button_Append_Click(object sender, EventArgs e)
        {
            if (calInput_Amount.Value == 0m) return;
            _db.NormalIO.InsertOnSubmit(new Normal
            {
                AppendedTime = DateTime.Now,
                Date = monthCalendar_Date.SelectionStart,
                Category = comboBox_Category.Text.Trim(),
                Class = comboBox_Class.Text.Trim(),
                Item = comboBox_Item.Text.Trim(),
                Price = calInput_Price.Value == 0m ? calInput_Amount.Value / calInput_Quantity.Value : calInput_Price.Value,
                PriceUnit = comboBox_PriceUnit.Text.Trim(),
                Quantity = calInput_Quantity.Value == 0m ? calInput_Amount.Value / calInput_Price.Value : calInput_Quantity.Value,
                QuantityUnit = comboBox_QuantityUnit.Text.Trim(),
                Amount = calInput_Amount.Value,
                IsIncome = radioButton_Income.Checked,
                Place = comboBox_Place.Text.Trim(),
                Person = comboBox_Person.Text.Trim(),
                Note = textBox_Note.Text.Trim()
            });
            _db.SubmitChanges();
            RefreshAll();
        }

        private void button_Delete_Click(object sender, EventArgs e)
        {
            // The row clicked last is found through its AppendedTime in column 9. The button is
            // enabled only after a click has set curRowIndex.
            var appendedTime = (DateTime)dataGridView_Day[9, curRowIndex].Value;
            _db.NormalIO.DeleteOnSubmit((from d in _normal where d.AppendedTime == appendedTime select d).First());
            _db.SubmitChanges();
            RefreshAll();
        }

        /// <summary>
        /// Overwrites the clicked row's text and number fields with the inputs as shown. Date,
        /// IsIncome and AppendedTime stay unchanged, and a zero price or quantity is stored as zero
        /// rather than derived.
        /// </summary>
        private void button_Modify_Click(object sender, EventArgs e)
        {
            if (calInput_Amount.Value == 0m) return;
            var appendedTime = (DateTime)dataGridView_Day[9, curRowIndex].Value;
            var t = (from d in _normal where d.AppendedTime == appendedTime select d).First();
            t.Category = comboBox_Category.Text.Trim();
            t.Class = comboBox_Class.Text.Trim();
            t.Item = comboBox_Item.Text.Trim();
            t.Price = calInput_Price.Value;
            t.Quantity = calInput_Quantity.Value;
            t.Amount = calInput_Amount.Value;
            t.PriceUnit = comboBox_PriceUnit.Text.Trim();
            t.Place = comboBox_Place.Text.Trim();
            t.QuantityUnit = comboBox_QuantityUnit.Text.Trim();
            t.Person = comboBox_Person.Text.Trim();
            t.Note = textBox_Note.Text.Trim();
            _db.SubmitChanges();
            RefreshAll();
        }

        private void fileToolStripMenuItem_Exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void fileToolStripMenuItem_Import_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "SQL Server Compact Databases (*.sdf)|*.sdf|All Files (*.*)|*.*";
            if (ofd.ShowDialog() == DialogResult.OK &&
                MessageBox.Show("Are you sure you want to merge " + ofd.FileName + " into the database?",
                                "Confirm Merge", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // A second context on the chosen file supplies every one of its rows, which are
                // queued as inserts into the open database.
                Money m = new Money(ofd.FileName);
                _db.NormalIO.InsertAllOnSubmit(m.NormalIO);
                _db.SubmitChanges();
                RefreshAll();
                MessageBox.Show("Success!");
            }
        }

        private void fileToolStripMenuItem_Import_Old_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Access Databases (*.mdb)|*.mdb|All Files (*.*)|*.*";
            if (ofd.ShowDialog() == DialogResult.OK &&
                MessageBox.Show("Are you sure you want to merge " + ofd.FileName + " into the database?",
                                "Confirm Merge", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // Rows from the older file's two tables are mapped into the current shape: Class,
                // units and Place are left empty, Quantity is 1, Price equals Amount, and IsIncome
                // comes from which table the row came from.
                string cnnString = "Provider=Microsoft.Jet.Oledb.4.0;Data Source=" + ofd.FileName + ";";
                var r = SqlProc.SqlTool.ReaderQuery(
                    "select * from NormalOutgo",
                    cnnString);
                // Closing each reader also closes its connection to the old file.
                using (r)
                while (r.Read())
                    _db.NormalIO.InsertOnSubmit(new Normal
                    {
                        AppendedTime = (DateTime)r["AppendedTime"],
                        Date = (DateTime)r["Date"],
                        Category = (string)r["Category"],
                        Class = "",
                        Item = (string)r["Item"],
                        Price = (decimal)r["Amount"],
                        PriceUnit = "",
                        Quantity = 1,
                        QuantityUnit = "",
                        Amount = (decimal)r["Amount"],
                        IsIncome = false,
                        Place = "",
                        Person = (string)r["Person"],
                        Note = (string)r["Note"],
                    });
                // The outgo reader has already been disposed by its using block, so the variable
                // is reused for the income table.
                r = SqlProc.SqlTool.ReaderQuery(
                    "select * from NormalIncome",
                    cnnString);
                using (r)
                while (r.Read())
                    _db.NormalIO.InsertOnSubmit(new Normal
                    {
                        AppendedTime = (DateTime)r["AppendedTime"],
                        Date = (DateTime)r["Date"],
                        Category = (string)r["Category"],
                        Class = "",
                        Item = (string)r["Item"],
                        Price = (decimal)r["Amount"],
                        PriceUnit = "",
                        Quantity = 1,
                        QuantityUnit = "",
                        Amount = (decimal)r["Amount"],
                        IsIncome = true,
                        Place = "",
                        Person = (string)r["Person"],
                        Note = (string)r["Note"],
                    });
                // One submit writes the rows from both tables together.
                _db.SubmitChanges();
                RefreshAll();
                MessageBox.Show("Success!");
            }
        }
        /// <summary>
        /// Walks the XML children in document order. A Query element becomes an item named by its
        /// name attribute that runs its text as SQL, with newlines flattened to spaces. A Separator
        /// element adds a divider. A Queries element adds a named submenu and recurses into it.
        /// Elements with any other name are ignored.
        /// </summary>
        private void CreateQueryMenu(ToolStripMenuItem menu, XElement xe)
        {
            foreach (var i in xe.Elements())
            {
                if (i.Name == "Query")
                {
                    string name = i.Attribute("name").Value;
                    string sql = i.Value.Replace("\n", " ").Trim();
                    var tsi = new ToolStripMenuItem(name);
                    // Each item keeps its own sql string, so each click runs the query that was
                    // read for that item.
                    tsi.Click += (sender, e) => SqlProc.SqlForm.ShowQueryResult(sql, this._ado_cnnString);
                    menu.DropDownItems.Add(tsi);
                }
                else if (i.Name == "Separator")
                {
                    menu.DropDownItems.Add(new ToolStripSeparator());
                }
                else if (i.Name == "Queries")
                {
                    string name = i.Attribute("name").Value;
                    var tsi = new ToolStripMenuItem(name);
                    menu.DropDownItems.Add(tsi);
                    CreateQueryMenu(tsi, i);
                }
            }
        }
        /// <summary>
        /// The Query menu is filled only when query.xml exists in the working directory; otherwise
        /// it stays empty.
        /// </summary>
        private void CreateQueryMenu()
        {
            string xmlfile = Environment.CurrentDirectory + "\\query.xml";
            if (System.IO.File.Exists(xmlfile))
            {
                // Sets the SqlProc window size before any query window can be opened from this
                // menu.
                SqlProc.SqlForm.DefaultRect.Size = new Size(680, 480);
                CreateQueryMenu(queryToolStripMenuItem, XElement.Load(xmlfile));
            }
        }

        private void advanceToolStripMenuItem_SQL_Click(object sender, EventArgs e)
        {
            // The same window size is set here, so the SQL window opens at that size even when
            // query.xml is absent.
            SqlProc.SqlForm.DefaultRect.Size = new Size(680, 480);
            SqlProc.SqlForm.ShowQueryForm(_ado_cnnString, MyMoney.Properties.Settings.Default);
        }

        private void advanceToolStripMenuItem_RunScript_Click(object sender, EventArgs e)
        {
            SqlProc.SqlForm.RunScript(_ado_cnnString);
        }

        private void helpToolStripMenuItem_About_Click(object sender, EventArgs e)
        {
            // The version shown is read from the running assembly.
            MessageBox.Show(string.Format("MyMoney v{0}\r\nCopyright(C) Jan Novak\r\njnovak@mail.example", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version), "About MyMoney", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion
    }
}
