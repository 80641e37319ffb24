namespace MyMoney
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.menuStrip_Main = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripMenuItem_Import_Old = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripMenuItem_Import = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.fileToolStripMenuItem_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.queryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.advanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.advanceToolStripMenuItem_SQL = new System.Windows.Forms.ToolStripMenuItem();
            this.advanceToolStripMenuItem_RunScript = new System.Windows.Forms.ToolStripMenuItem();
            this.radioButton_Income = new System.Windows.Forms.RadioButton();
            this.groupBox_Type = new System.Windows.Forms.GroupBox();
            this.radioButton_Outgo = new System.Windows.Forms.RadioButton();
            this.comboBox_Person = new System.Windows.Forms.ComboBox();
            this.comboBox_Category = new System.Windows.Forms.ComboBox();
            this.comboBox_Item = new System.Windows.Forms.ComboBox();
            this.textBox_TotalAmount = new System.Windows.Forms.TextBox();
            this.label_Person = new System.Windows.Forms.Label();
            this.label_Item = new System.Windows.Forms.Label();
            this.label_Category = new System.Windows.Forms.Label();
            this.label_Amount = new System.Windows.Forms.Label();
            this.label_TotalAmount = new System.Windows.Forms.Label();
            this.dataGridView_Day = new System.Windows.Forms.DataGridView();
            this.button_Append = new System.Windows.Forms.Button();
            this.textBox_Note = new System.Windows.Forms.TextBox();
            this.label_Note = new System.Windows.Forms.Label();
            this.button_Delete = new System.Windows.Forms.Button();
            this.button_Modify = new System.Windows.Forms.Button();
            this.panel_Main = new System.Windows.Forms.Panel();
            this.label_Place = new System.Windows.Forms.Label();
            this.comboBox_Place = new System.Windows.Forms.ComboBox();
            this.comboBox_QuantityUnit = new System.Windows.Forms.ComboBox();
            this.comboBox_PriceUnit = new System.Windows.Forms.ComboBox();
            this.label_Quantity = new System.Windows.Forms.Label();
            this.label_Price = new System.Windows.Forms.Label();
            this.monthCalendar_Date = new System.Windows.Forms.MonthCalendar();
            this.comboBox_Class = new System.Windows.Forms.ComboBox();
            this.label_TotalRows = new System.Windows.Forms.Label();
            this.label_QuantityUnit = new System.Windows.Forms.Label();
            this.label_PriceUnit = new System.Windows.Forms.Label();
            this.textBox_TotalRows = new System.Windows.Forms.TextBox();
            this.label_Class = new System.Windows.Forms.Label();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calInput_Amount = new MyMoney.CalInput();
            this.calInput_Quantity = new MyMoney.CalInput();
            this.calInput_Price = new MyMoney.CalInput();
            this.helpToolStripMenuItem_About = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip_Main.SuspendLayout();
            this.groupBox_Type.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Day)).BeginInit();
            this.panel_Main.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip_Main
            // 
            this.menuStrip_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.queryToolStripMenuItem,
            this.advanceToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip_Main.Location = new System.Drawing.Point(0, 0);
            this.menuStrip_Main.Name = "menuStrip_Main";
            this.menuStrip_Main.Size = new System.Drawing.Size(791, 24);
            this.menuStrip_Main.TabIndex = 0;
            this.menuStrip_Main.Text = "menuStrip_Main";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem_Import_Old,
            this.fileToolStripMenuItem_Import,
            this.toolStripSeparator1,
            this.fileToolStripMenuItem_Exit});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // fileToolStripMenuItem_Import_Old
            // 
            this.fileToolStripMenuItem_Import_Old.Name = "fileToolStripMenuItem_Import_Old";
            this.fileToolStripMenuItem_Import_Old.Size = new System.Drawing.Size(183, 22);
            this.fileToolStripMenuItem_Import_Old.Text = "Import (Old Verison)...";
            this.fileToolStripMenuItem_Import_Old.Click += new System.EventHandler(this.fileToolStripMenuItem_Import_Old_Click);
            // 
            // fileToolStripMenuItem_Import
            // 
            this.fileToolStripMenuItem_Import.Name = "fileToolStripMenuItem_Import";
            this.fileToolStripMenuItem_Import.Size = new System.Drawing.Size(183, 22);
            this.fileToolStripMenuItem_Import.Text = "Import...";
            this.fileToolStripMenuItem_Import.Click += new System.EventHandler(this.fileToolStripMenuItem_Import_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(180, 6);
            // 
            // fileToolStripMenuItem_Exit
            // 
            this.fileToolStripMenuItem_Exit.Name = "fileToolStripMenuItem_Exit";
            this.fileToolStripMenuItem_Exit.Size = new System.Drawing.Size(183, 22);
            this.fileToolStripMenuItem_Exit.Text = "Exit";
            this.fileToolStripMenuItem_Exit.Click += new System.EventHandler(this.fileToolStripMenuItem_Exit_Click);
            // 
            // queryToolStripMenuItem
            // 
            this.queryToolStripMenuItem.Name = "queryToolStripMenuItem";
            this.queryToolStripMenuItem.Size = new System.Drawing.Size(49, 20);
            this.queryToolStripMenuItem.Text = "Query";
            // 
            // advanceToolStripMenuItem
            // 
            this.advanceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.advanceToolStripMenuItem_SQL,
            this.advanceToolStripMenuItem_RunScript});
            this.advanceToolStripMenuItem.Name = "advanceToolStripMenuItem";
            this.advanceToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.advanceToolStripMenuItem.Text = "Advance";
            // 
            // advanceToolStripMenuItem_SQL
            // 
            this.advanceToolStripMenuItem_SQL.Name = "advanceToolStripMenuItem_SQL";
            this.advanceToolStripMenuItem_SQL.Size = new System.Drawing.Size(152, 22);
            this.advanceToolStripMenuItem_SQL.Text = "SQL";
            this.advanceToolStripMenuItem_SQL.Click += new System.EventHandler(this.advanceToolStripMenuItem_SQL_Click);
            // 
            // advanceToolStripMenuItem_RunScript
            // 
            this.advanceToolStripMenuItem_RunScript.Name = "advanceToolStripMenuItem_RunScript";
            this.advanceToolStripMenuItem_RunScript.Size = new System.Drawing.Size(152, 22);
            this.advanceToolStripMenuItem_RunScript.Text = "Run Script...";
            this.advanceToolStripMenuItem_RunScript.Click += new System.EventHandler(this.advanceToolStripMenuItem_RunScript_Click);
            // 
            // radioButton_Income
            // 
            this.radioButton_Income.AutoSize = true;
            this.radioButton_Income.Location = new System.Drawing.Point(5, 9);
            this.radioButton_Income.Name = "radioButton_Income";
            this.radioButton_Income.Size = new System.Drawing.Size(60, 17);
            this.radioButton_Income.TabIndex = 0;
            this.radioButton_Income.TabStop = true;
            this.radioButton_Income.Text = "Income";
            this.radioButton_Income.UseVisualStyleBackColor = true;
            // 
            // groupBox_Type
            // 
            this.groupBox_Type.Controls.Add(this.radioButton_Outgo);
            this.groupBox_Type.Controls.Add(this.radioButton_Income);
            this.groupBox_Type.Location = new System.Drawing.Point(34, 0);
            this.groupBox_Type.Name = "groupBox_Type";
            this.groupBox_Type.Size = new System.Drawing.Size(121, 29);
            this.groupBox_Type.TabIndex = 9;
            this.groupBox_Type.TabStop = false;
            // 
            // radioButton_Outgo
            // 
            this.radioButton_Outgo.AutoSize = true;
            this.radioButton_Outgo.Location = new System.Drawing.Point(65, 9);
            this.radioButton_Outgo.Name = "radioButton_Outgo";
            this.radioButton_Outgo.Size = new System.Drawing.Size(54, 17);
            this.radioButton_Outgo.TabIndex = 1;
            this.radioButton_Outgo.TabStop = true;
            this.radioButton_Outgo.Text = "Outgo";
            this.radioButton_Outgo.UseVisualStyleBackColor = true;
            this.radioButton_Outgo.CheckedChanged += new System.EventHandler(this.radioButton_Outgo_CheckedChanged);
            // 
            // comboBox_Person
            // 
            this.comboBox_Person.FormattingEnabled = true;
            this.comboBox_Person.Location = new System.Drawing.Point(658, 11);
            this.comboBox_Person.MaxLength = 20;
            this.comboBox_Person.Name = "comboBox_Person";
            this.comboBox_Person.Size = new System.Drawing.Size(121, 21);
            this.comboBox_Person.TabIndex = 0;
            // 
            // comboBox_Category
            // 
            this.comboBox_Category.FormattingEnabled = true;
            this.comboBox_Category.Location = new System.Drawing.Point(255, 37);
            this.comboBox_Category.MaxDropDownItems = 20;
            this.comboBox_Category.MaxLength = 30;
            this.comboBox_Category.Name = "comboBox_Category";
            this.comboBox_Category.Size = new System.Drawing.Size(121, 21);
            this.comboBox_Category.TabIndex = 2;
            this.comboBox_Category.TextChanged += new System.EventHandler(this.comboBox_Category_TextChanged);
            // 
            // comboBox_Item
            // 
            this.comboBox_Item.FormattingEnabled = true;
            this.comboBox_Item.Location = new System.Drawing.Point(658, 37);
            this.comboBox_Item.MaxDropDownItems = 40;
            this.comboBox_Item.MaxLength = 30;
            this.comboBox_Item.Name = "comboBox_Item";
            this.comboBox_Item.Size = new System.Drawing.Size(121, 21);
            this.comboBox_Item.TabIndex = 1;
            this.comboBox_Item.TextChanged += new System.EventHandler(this.comboBox_Item_TextChanged);
            // 
            // textBox_TotalAmount
            // 
            this.textBox_TotalAmount.Location = new System.Drawing.Point(461, 11);
            this.textBox_TotalAmount.Name = "textBox_TotalAmount";
            this.textBox_TotalAmount.ReadOnly = true;
            this.textBox_TotalAmount.Size = new System.Drawing.Size(121, 20);
            this.textBox_TotalAmount.TabIndex = 7;
            // 
            // label_Person
            // 
            this.label_Person.AutoSize = true;
            this.label_Person.Location = new System.Drawing.Point(610, 15);
            this.label_Person.Name = "label_Person";
            this.label_Person.Size = new System.Drawing.Size(40, 13);
            this.label_Person.TabIndex = 16;
            this.label_Person.Text = "Person";
            // 
            // label_Item
            // 
            this.label_Item.AutoSize = true;
            this.label_Item.Location = new System.Drawing.Point(623, 41);
            this.label_Item.Name = "label_Item";
            this.label_Item.Size = new System.Drawing.Size(27, 13);
            this.label_Item.TabIndex = 17;
            this.label_Item.Text = "Item";
            // 
            // label_Category
            // 
            this.label_Category.AutoSize = true;
            this.label_Category.Location = new System.Drawing.Point(200, 41);
            this.label_Category.Name = "label_Category";
            this.label_Category.Size = new System.Drawing.Size(49, 13);
            this.label_Category.TabIndex = 18;
            this.label_Category.Text = "Category";
            // 
            // label_Amount
            // 
            this.label_Amount.AutoSize = true;
            this.label_Amount.Location = new System.Drawing.Point(607, 107);
            this.label_Amount.Name = "label_Amount";
            this.label_Amount.Size = new System.Drawing.Size(43, 13);
            this.label_Amount.TabIndex = 19;
            this.label_Amount.Text = "Amount";
            // 
            // label_TotalAmount
            // 
            this.label_TotalAmount.AutoSize = true;
            this.label_TotalAmount.Location = new System.Drawing.Point(385, 15);
            this.label_TotalAmount.Name = "label_TotalAmount";
            this.label_TotalAmount.Size = new System.Drawing.Size(70, 13);
            this.label_TotalAmount.TabIndex = 15;
            this.label_TotalAmount.Text = "Total Amount";
            // 
            // dataGridView_Day
            // 
            this.dataGridView_Day.AllowUserToAddRows = false;
            this.dataGridView_Day.AllowUserToDeleteRows = false;
            this.dataGridView_Day.AllowUserToResizeRows = false;
            this.dataGridView_Day.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_Day.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_Day.Location = new System.Drawing.Point(0, 221);
            this.dataGridView_Day.MultiSelect = false;
            this.dataGridView_Day.Name = "dataGridView_Day";
            this.dataGridView_Day.ReadOnly = true;
            this.dataGridView_Day.RowTemplate.Height = 23;
            this.dataGridView_Day.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_Day.Size = new System.Drawing.Size(791, 335);
            this.dataGridView_Day.TabIndex = 1;
            this.dataGridView_Day.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_Day_CellMouseDown);
            this.dataGridView_Day.SelectionChanged += new System.EventHandler(this.dataGridView_Day_SelectionChanged);
            // 
            // button_Append
            // 
            this.button_Append.Location = new System.Drawing.Point(544, 152);
            this.button_Append.Name = "button_Append";
            this.button_Append.Size = new System.Drawing.Size(75, 23);
            this.button_Append.TabIndex = 10;
            this.button_Append.Text = "Append";
            this.button_Append.UseVisualStyleBackColor = true;
            this.button_Append.Click += new System.EventHandler(this.button_Append_Click);
            // 
            // textBox_Note
            // 
            this.textBox_Note.Location = new System.Drawing.Point(255, 141);
            this.textBox_Note.MaxLength = 250;
            this.textBox_Note.Multiline = true;
            this.textBox_Note.Name = "textBox_Note";
            this.textBox_Note.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox_Note.Size = new System.Drawing.Size(269, 44);
            this.textBox_Note.TabIndex = 4;
            // 
            // label_Note
            // 
            this.label_Note.AutoSize = true;
            this.label_Note.Location = new System.Drawing.Point(210, 157);
            this.label_Note.Name = "label_Note";
            this.label_Note.Size = new System.Drawing.Size(30, 13);
            this.label_Note.TabIndex = 20;
            this.label_Note.Text = "Note";
            // 
            // button_Delete
            // 
            this.button_Delete.Enabled = false;
            this.button_Delete.Location = new System.Drawing.Point(704, 152);
            this.button_Delete.Name = "button_Delete";
            this.button_Delete.Size = new System.Drawing.Size(75, 23);
            this.button_Delete.TabIndex = 12;
            this.button_Delete.Text = "Delete";
            this.button_Delete.UseVisualStyleBackColor = true;
            this.button_Delete.Click += new System.EventHandler(this.button_Delete_Click);
            // 
            // button_Modify
            // 
            this.button_Modify.Enabled = false;
            this.button_Modify.Location = new System.Drawing.Point(624, 152);
            this.button_Modify.Name = "button_Modify";
            this.button_Modify.Size = new System.Drawing.Size(75, 23);
            this.button_Modify.TabIndex = 11;
            this.button_Modify.Text = "Modify";
            this.button_Modify.UseVisualStyleBackColor = true;
            this.button_Modify.Click += new System.EventHandler(this.button_Modify_Click);
            // 
            // panel_Main
            // 
            this.panel_Main.Controls.Add(this.label_Place);
            this.panel_Main.Controls.Add(this.comboBox_Place);
            this.panel_Main.Controls.Add(this.calInput_Amount);
            this.panel_Main.Controls.Add(this.comboBox_QuantityUnit);
            this.panel_Main.Controls.Add(this.comboBox_PriceUnit);
            this.panel_Main.Controls.Add(this.label_Quantity);
            this.panel_Main.Controls.Add(this.label_Price);
            this.panel_Main.Controls.Add(this.calInput_Quantity);
            this.panel_Main.Controls.Add(this.calInput_Price);
            this.panel_Main.Controls.Add(this.monthCalendar_Date);
            this.panel_Main.Controls.Add(this.groupBox_Type);
            this.panel_Main.Controls.Add(this.button_Modify);
            this.panel_Main.Controls.Add(this.label_Person);
            this.panel_Main.Controls.Add(this.button_Delete);
            this.panel_Main.Controls.Add(this.button_Append);
            this.panel_Main.Controls.Add(this.comboBox_Person);
            this.panel_Main.Controls.Add(this.textBox_Note);
            this.panel_Main.Controls.Add(this.comboBox_Class);
            this.panel_Main.Controls.Add(this.comboBox_Category);
            this.panel_Main.Controls.Add(this.label_TotalRows);
            this.panel_Main.Controls.Add(this.label_TotalAmount);
            this.panel_Main.Controls.Add(this.label_QuantityUnit);
            this.panel_Main.Controls.Add(this.comboBox_Item);
            this.panel_Main.Controls.Add(this.label_PriceUnit);
            this.panel_Main.Controls.Add(this.label_Note);
            this.panel_Main.Controls.Add(this.textBox_TotalRows);
            this.panel_Main.Controls.Add(this.label_Item);
            this.panel_Main.Controls.Add(this.textBox_TotalAmount);
            this.panel_Main.Controls.Add(this.label_Class);
            this.panel_Main.Controls.Add(this.label_Amount);
            this.panel_Main.Controls.Add(this.label_Category);
            this.panel_Main.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_Main.Location = new System.Drawing.Point(0, 24);
            this.panel_Main.Name = "panel_Main";
            this.panel_Main.Size = new System.Drawing.Size(791, 197);
            this.panel_Main.TabIndex = 2;
            // 
            // label_Place
            // 
            this.label_Place.AutoSize = true;
            this.label_Place.Location = new System.Drawing.Point(616, 68);
            this.label_Place.Name = "label_Place";
            this.label_Place.Size = new System.Drawing.Size(34, 13);
            this.label_Place.TabIndex = 30;
            this.label_Place.Text = "Place";
            // 
            // comboBox_Place
            // 
            this.comboBox_Place.FormattingEnabled = true;
            this.comboBox_Place.Location = new System.Drawing.Point(658, 64);
            this.comboBox_Place.MaxLength = 20;
            this.comboBox_Place.Name = "comboBox_Place";
            this.comboBox_Place.Size = new System.Drawing.Size(121, 21);
            this.comboBox_Place.TabIndex = 29;
            // 
            // comboBox_QuantityUnit
            // 
            this.comboBox_QuantityUnit.FormattingEnabled = true;
            this.comboBox_QuantityUnit.Location = new System.Drawing.Point(461, 64);
            this.comboBox_QuantityUnit.MaxDropDownItems = 20;
            this.comboBox_QuantityUnit.MaxLength = 30;
            this.comboBox_QuantityUnit.Name = "comboBox_QuantityUnit";
            this.comboBox_QuantityUnit.Size = new System.Drawing.Size(121, 21);
            this.comboBox_QuantityUnit.TabIndex = 27;
            // 
            // comboBox_PriceUnit
            // 
            this.comboBox_PriceUnit.FormattingEnabled = true;
            this.comboBox_PriceUnit.Location = new System.Drawing.Point(255, 64);
            this.comboBox_PriceUnit.MaxDropDownItems = 20;
            this.comboBox_PriceUnit.MaxLength = 30;
            this.comboBox_PriceUnit.Name = "comboBox_PriceUnit";
            this.comboBox_PriceUnit.Size = new System.Drawing.Size(121, 21);
            this.comboBox_PriceUnit.TabIndex = 27;
            // 
            // label_Quantity
            // 
            this.label_Quantity.AutoSize = true;
            this.label_Quantity.Location = new System.Drawing.Point(409, 107);
            this.label_Quantity.Name = "label_Quantity";
            this.label_Quantity.Size = new System.Drawing.Size(46, 13);
            this.label_Quantity.TabIndex = 26;
            this.label_Quantity.Text = "Quantity";
            // 
            // label_Price
            // 
            this.label_Price.AutoSize = true;
            this.label_Price.Location = new System.Drawing.Point(218, 107);
            this.label_Price.Name = "label_Price";
            this.label_Price.Size = new System.Drawing.Size(31, 13);
            this.label_Price.TabIndex = 26;
            this.label_Price.Text = "Price";
            // 
            // monthCalendar_Date
            // 
            this.monthCalendar_Date.Location = new System.Drawing.Point(6, 33);
            this.monthCalendar_Date.MaxSelectionCount = 1;
            this.monthCalendar_Date.Name = "monthCalendar_Date";
            this.monthCalendar_Date.TabIndex = 21;
            this.monthCalendar_Date.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendar_Date_DateChanged);
            // 
            // comboBox_Class
            // 
            this.comboBox_Class.FormattingEnabled = true;
            this.comboBox_Class.Location = new System.Drawing.Point(461, 37);
            this.comboBox_Class.MaxDropDownItems = 20;
            this.comboBox_Class.MaxLength = 30;
            this.comboBox_Class.Name = "comboBox_Class";
            this.comboBox_Class.Size = new System.Drawing.Size(121, 21);
            this.comboBox_Class.TabIndex = 2;
            this.comboBox_Class.TextChanged += new System.EventHandler(this.comboBox_Class_TextChanged);
            // 
            // label_TotalRows
            // 
            this.label_TotalRows.AutoSize = true;
            this.label_TotalRows.Location = new System.Drawing.Point(188, 15);
            this.label_TotalRows.Name = "label_TotalRows";
            this.label_TotalRows.Size = new System.Drawing.Size(61, 13);
            this.label_TotalRows.TabIndex = 14;
            this.label_TotalRows.Text = "Total Rows";
            // 
            // label_QuantityUnit
            // 
            this.label_QuantityUnit.AutoSize = true;
            this.label_QuantityUnit.Location = new System.Drawing.Point(387, 68);
            this.label_QuantityUnit.Name = "label_QuantityUnit";
            this.label_QuantityUnit.Size = new System.Drawing.Size(68, 13);
            this.label_QuantityUnit.TabIndex = 20;
            this.label_QuantityUnit.Text = "Quantity Unit";
            // 
            // label_PriceUnit
            // 
            this.label_PriceUnit.AutoSize = true;
            this.label_PriceUnit.Location = new System.Drawing.Point(196, 68);
            this.label_PriceUnit.Name = "label_PriceUnit";
            this.label_PriceUnit.Size = new System.Drawing.Size(53, 13);
            this.label_PriceUnit.TabIndex = 20;
            this.label_PriceUnit.Text = "Price Unit";
            // 
            // textBox_TotalRows
            // 
            this.textBox_TotalRows.Location = new System.Drawing.Point(255, 11);
            this.textBox_TotalRows.Name = "textBox_TotalRows";
            this.textBox_TotalRows.ReadOnly = true;
            this.textBox_TotalRows.Size = new System.Drawing.Size(121, 20);
            this.textBox_TotalRows.TabIndex = 6;
            // 
            // label_Class
            // 
            this.label_Class.AutoSize = true;
            this.label_Class.Location = new System.Drawing.Point(423, 41);
            this.label_Class.Name = "label_Class";
            this.label_Class.Size = new System.Drawing.Size(32, 13);
            this.label_Class.TabIndex = 18;
            this.label_Class.Text = "Class";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem_About});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // calInput_Amount
            // 
            this.calInput_Amount.Location = new System.Drawing.Point(658, 91);
            this.calInput_Amount.Name = "calInput_Amount";
            this.calInput_Amount.Size = new System.Drawing.Size(121, 44);
            this.calInput_Amount.TabIndex = 28;
            this.calInput_Amount.Text = "0";
            this.calInput_Amount.ValueChanged += new System.EventHandler(this.calInput_ValueChanged);
            // 
            // calInput_Quantity
            // 
            this.calInput_Quantity.Location = new System.Drawing.Point(461, 91);
            this.calInput_Quantity.Name = "calInput_Quantity";
            this.calInput_Quantity.Size = new System.Drawing.Size(121, 44);
            this.calInput_Quantity.TabIndex = 25;
            this.calInput_Quantity.Text = "0";
            this.calInput_Quantity.ValueChanged += new System.EventHandler(this.calInput_ValueChanged);
            // 
            // calInput_Price
            // 
            this.calInput_Price.Location = new System.Drawing.Point(255, 91);
            this.calInput_Price.Name = "calInput_Price";
            this.calInput_Price.Size = new System.Drawing.Size(121, 44);
            this.calInput_Price.TabIndex = 25;
            this.calInput_Price.Text = "0";
            this.calInput_Price.ValueChanged += new System.EventHandler(this.calInput_ValueChanged);
            // 
            // helpToolStripMenuItem_About
            // 
            this.helpToolStripMenuItem_About.Name = "helpToolStripMenuItem_About";
            this.helpToolStripMenuItem_About.Size = new System.Drawing.Size(152, 22);
            this.helpToolStripMenuItem_About.Text = "About";
            this.helpToolStripMenuItem_About.Click += new System.EventHandler(this.helpToolStripMenuItem_About_Click);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(791, 556);
            this.Controls.Add(this.dataGridView_Day);
            this.Controls.Add(this.panel_Main);
            this.Controls.Add(this.menuStrip_Main);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip_Main;
            this.Name = "FormMain";
            this.Text = "MyMoney";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.menuStrip_Main.ResumeLayout(false);
            this.menuStrip_Main.PerformLayout();
            this.groupBox_Type.ResumeLayout(false);
            this.groupBox_Type.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Day)).EndInit();
            this.panel_Main.ResumeLayout(false);
            this.panel_Main.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip_Main;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem_Exit;
        private System.Windows.Forms.ToolStripMenuItem queryToolStripMenuItem;
        private System.Windows.Forms.RadioButton radioButton_Income;
        private System.Windows.Forms.GroupBox groupBox_Type;
        private System.Windows.Forms.RadioButton radioButton_Outgo;
        private System.Windows.Forms.ComboBox comboBox_Person;
        private System.Windows.Forms.ComboBox comboBox_Category;
        private System.Windows.Forms.ComboBox comboBox_Item;
        private System.Windows.Forms.TextBox textBox_TotalAmount;
        private System.Windows.Forms.Label label_Person;
        private System.Windows.Forms.Label label_Item;
        private System.Windows.Forms.Label label_Category;
        private System.Windows.Forms.Label label_Amount;
        private System.Windows.Forms.Label label_TotalAmount;
        private System.Windows.Forms.DataGridView dataGridView_Day;
        private System.Windows.Forms.Button button_Append;
        private System.Windows.Forms.TextBox textBox_Note;
        private System.Windows.Forms.Label label_Note;
        private System.Windows.Forms.Button button_Delete;
        private System.Windows.Forms.Button button_Modify;
        private System.Windows.Forms.Panel panel_Main;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem_Import_Old;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem_Import;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Label label_TotalRows;
        private System.Windows.Forms.TextBox textBox_TotalRows;
        private System.Windows.Forms.MonthCalendar monthCalendar_Date;
        private System.Windows.Forms.ComboBox comboBox_Class;
        private System.Windows.Forms.Label label_Class;
        private System.Windows.Forms.Label label_Price;
        private CalInput calInput_Price;
        private System.Windows.Forms.Label label_Quantity;
        private CalInput calInput_Quantity;
        private System.Windows.Forms.ComboBox comboBox_PriceUnit;
        private System.Windows.Forms.Label label_PriceUnit;
        private System.Windows.Forms.ComboBox comboBox_QuantityUnit;
        private System.Windows.Forms.Label label_QuantityUnit;
        private CalInput calInput_Amount;
        private System.Windows.Forms.Label label_Place;
        private System.Windows.Forms.ComboBox comboBox_Place;
        private System.Windows.Forms.ToolStripMenuItem advanceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem advanceToolStripMenuItem_SQL;
        private System.Windows.Forms.ToolStripMenuItem advanceToolStripMenuItem_RunScript;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem_About;
    }
}
