using DbImport2.DbImport2Run.Resources;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DbImport2.DbImport2Run
{
    partial class MainForm
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Visible only while onFormClosing keeps the form hidden; a double-click restores the
        /// form.
        /// </summary>
        private NotifyIcon notifyIcon;
        /// <summary>
        /// One-based first data row to import. InitializeComponent sets the minimum and value to 1,
        /// and fillDataGridView sets the maximum to the loaded row count.
        /// </summary>
        private NumericUpDown nudStartImportRow;
        private Button btnReceiveData;
        private Button btnUseSelectedRow;
        private Label lblStartImportRow;
        private GroupBox groupBoxImportPersonsRules;
        private DataGridView rulesPersonsGridView;
        private GroupBox groupBoxData;
        private DataGridView dataGridView;
        private TabControl tabControlSource;
        private TabPage tabPageMsSqlServer;
        private TextBox tbSqlSelectQuery;
        private ComboBox cbDatabaseTable;
        private RadioButton rbSqlSelect;
        private RadioButton rbTableName;
        private Button btnSelectConString;
        private TextBox tbSqlServerConString;
        private Label lblConnectionString;
        private TabPage tabPageExcel;
        private ComboBox cbSheetNames;
        private Label lblExcelWorksheet;
        private Button btnSelectExcelFilePath;
        private TextBox tbExcelFilePath;
        private Label lblExcelFilePath;
        private TabPage tabPageCsv;
        /// <summary>
        /// MaxLength is 1, and readDataFromCsvFile uses only Text[0].
        /// </summary>
        private TextBox tbCsvDelimiter;
        private Label lblDelimiter;
        private Button btnSelectCsvFilePath;
        private TextBox tbCsvFilePath;
        private Label lblCsvFilePath;
        private GroupBox groupBoxImportDepartmentRules;
        /// <summary>
        /// ReadOnly is set here, but setupRulesGridView turns it off at load.
        /// </summary>
        private DataGridView rulesDepartmentsGridView;
        private Button btnImport;
        private Button btnRollback;
        private GroupBox groupBoxSource;
        private SplitContainer splitContainerRules;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.nudStartImportRow = new System.Windows.Forms.NumericUpDown();
            this.btnReceiveData = new System.Windows.Forms.Button();
            this.btnUseSelectedRow = new System.Windows.Forms.Button();
            this.lblStartImportRow = new System.Windows.Forms.Label();
            this.groupBoxImportPersonsRules = new System.Windows.Forms.GroupBox();
            this.rulesPersonsGridView = new System.Windows.Forms.DataGridView();
            this.groupBoxData = new System.Windows.Forms.GroupBox();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.tabControlSource = new System.Windows.Forms.TabControl();
            this.tabPageCsv = new System.Windows.Forms.TabPage();
            this.lblCsvFilePath = new System.Windows.Forms.Label();
            this.tbCsvFilePath = new System.Windows.Forms.TextBox();
            this.btnSelectCsvFilePath = new System.Windows.Forms.Button();
            this.lblDelimiter = new System.Windows.Forms.Label();
            this.tbCsvDelimiter = new System.Windows.Forms.TextBox();
            this.tabPageExcel = new System.Windows.Forms.TabPage();
            this.lblExcelFilePath = new System.Windows.Forms.Label();
            this.tbExcelFilePath = new System.Windows.Forms.TextBox();
            this.btnSelectExcelFilePath = new System.Windows.Forms.Button();
            this.lblExcelWorksheet = new System.Windows.Forms.Label();
            this.cbSheetNames = new System.Windows.Forms.ComboBox();
            this.tabPageMsSqlServer = new System.Windows.Forms.TabPage();
            this.lblConnectionString = new System.Windows.Forms.Label();
            this.tbSqlServerConString = new System.Windows.Forms.TextBox();
            this.btnSelectConString = new System.Windows.Forms.Button();
            this.rbTableName = new System.Windows.Forms.RadioButton();
            this.rbSqlSelect = new System.Windows.Forms.RadioButton();
            this.cbDatabaseTable = new System.Windows.Forms.ComboBox();
            this.tbSqlSelectQuery = new System.Windows.Forms.TextBox();
            this.groupBoxImportDepartmentRules = new System.Windows.Forms.GroupBox();
            this.rulesDepartmentsGridView = new System.Windows.Forms.DataGridView();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnRollback = new System.Windows.Forms.Button();
            this.groupBoxSource = new System.Windows.Forms.GroupBox();
            this.splitContainerRules = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartImportRow)).BeginInit();
            this.groupBoxImportPersonsRules.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rulesPersonsGridView)).BeginInit();
            this.groupBoxData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.tabControlSource.SuspendLayout();
            this.tabPageCsv.SuspendLayout();
            this.tabPageExcel.SuspendLayout();
            this.tabPageMsSqlServer.SuspendLayout();
            this.groupBoxImportDepartmentRules.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rulesDepartmentsGridView)).BeginInit();
            this.groupBoxSource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerRules)).BeginInit();
            this.splitContainerRules.Panel1.SuspendLayout();
            this.splitContainerRules.Panel2.SuspendLayout();
            this.splitContainerRules.SuspendLayout();
            this.SuspendLayout();
            // 
            // notifyIcon
            // 
            this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Text = "notifyIcon";
            this.notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDoubleClick);
            // 
            // nudStartImportRow
            // 
            this.nudStartImportRow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nudStartImportRow.Location = new System.Drawing.Point(968, 241);
            this.nudStartImportRow.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudStartImportRow.Name = "nudStartImportRow";
            this.nudStartImportRow.Size = new System.Drawing.Size(60, 20);
            this.nudStartImportRow.TabIndex = 8;
            this.nudStartImportRow.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // btnReceiveData
            // 
            this.btnReceiveData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReceiveData.Location = new System.Drawing.Point(996, 168);
            this.btnReceiveData.Name = "btnReceiveData";
            this.btnReceiveData.Size = new System.Drawing.Size(132, 23);
            this.btnReceiveData.TabIndex = 2;
            this.btnReceiveData.Text = "Получить данные";
            this.btnReceiveData.UseVisualStyleBackColor = true;
            this.btnReceiveData.Click += new System.EventHandler(this.btnReceiveData_Click);
            // 
            // btnUseSelectedRow
            // 
            this.btnUseSelectedRow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUseSelectedRow.Location = new System.Drawing.Point(1034, 238);
            this.btnUseSelectedRow.Name = "btnUseSelectedRow";
            this.btnUseSelectedRow.Size = new System.Drawing.Size(94, 23);
            this.btnUseSelectedRow.TabIndex = 7;
            this.btnUseSelectedRow.Text = "С выбранной";
            this.btnUseSelectedRow.UseVisualStyleBackColor = true;
            this.btnUseSelectedRow.Click += new System.EventHandler(this.btnUseSelectedRow_Click);
            // 
            // lblStartImportRow
            // 
            this.lblStartImportRow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStartImportRow.AutoSize = true;
            this.lblStartImportRow.Location = new System.Drawing.Point(965, 222);
            this.lblStartImportRow.Name = "lblStartImportRow";
            this.lblStartImportRow.Size = new System.Drawing.Size(139, 13);
            this.lblStartImportRow.TabIndex = 5;
            this.lblStartImportRow.Text = "Начать импорт со строки:";
            // 
            // groupBoxImportPersonsRules
            // 
            this.groupBoxImportPersonsRules.Controls.Add(this.rulesPersonsGridView);
            this.groupBoxImportPersonsRules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxImportPersonsRules.Location = new System.Drawing.Point(0, 0);
            this.groupBoxImportPersonsRules.Name = "groupBoxImportPersonsRules";
            this.groupBoxImportPersonsRules.Size = new System.Drawing.Size(560, 308);
            this.groupBoxImportPersonsRules.TabIndex = 9;
            this.groupBoxImportPersonsRules.TabStop = false;
            this.groupBoxImportPersonsRules.Text = "Правила импортирования пользователей";
            // 
            // rulesPersonsGridView
            // 
            this.rulesPersonsGridView.AllowUserToAddRows = false;
            this.rulesPersonsGridView.AllowUserToDeleteRows = false;
            this.rulesPersonsGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.rulesPersonsGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rulesPersonsGridView.Location = new System.Drawing.Point(3, 16);
            this.rulesPersonsGridView.Name = "rulesPersonsGridView";
            this.rulesPersonsGridView.Size = new System.Drawing.Size(554, 289);
            this.rulesPersonsGridView.TabIndex = 0;
            this.rulesPersonsGridView.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.rulesGridView_CellBeginEdit);
            // 
            // groupBoxData
            // 
            this.groupBoxData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxData.Controls.Add(this.dataGridView);
            this.groupBoxData.Location = new System.Drawing.Point(6, 204);
            this.groupBoxData.Name = "groupBoxData";
            this.groupBoxData.Size = new System.Drawing.Size(956, 192);
            this.groupBoxData.TabIndex = 4;
            this.groupBoxData.TabStop = false;
            this.groupBoxData.Text = "Данные";
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(3, 16);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.Size = new System.Drawing.Size(950, 173);
            this.dataGridView.TabIndex = 3;
            // 
            // tabControlSource
            // 
            this.tabControlSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlSource.Controls.Add(this.tabPageMsSqlServer);
            this.tabControlSource.Controls.Add(this.tabPageExcel);
            this.tabControlSource.Controls.Add(this.tabPageCsv);
            this.tabControlSource.Location = new System.Drawing.Point(6, 19);
            this.tabControlSource.Name = "tabControlSource";
            this.tabControlSource.SelectedIndex = 0;
            this.tabControlSource.Size = new System.Drawing.Size(1116, 125);
            this.tabControlSource.TabIndex = 0;
            // 
            // tabPageCsv
            // 
            this.tabPageCsv.Controls.Add(this.tbCsvDelimiter);
            this.tabPageCsv.Controls.Add(this.lblDelimiter);
            this.tabPageCsv.Controls.Add(this.btnSelectCsvFilePath);
            this.tabPageCsv.Controls.Add(this.tbCsvFilePath);
            this.tabPageCsv.Controls.Add(this.lblCsvFilePath);
            this.tabPageCsv.Location = new System.Drawing.Point(4, 22);
            this.tabPageCsv.Name = "tabPageCsv";
            this.tabPageCsv.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCsv.Size = new System.Drawing.Size(1142, 99);
            this.tabPageCsv.TabIndex = 2;
            this.tabPageCsv.Text = "CSV";
            this.tabPageCsv.UseVisualStyleBackColor = true;
            // 
            // lblCsvFilePath
            // 
            this.lblCsvFilePath.AutoSize = true;
            this.lblCsvFilePath.Location = new System.Drawing.Point(8, 12);
            this.lblCsvFilePath.Name = "lblCsvFilePath";
            this.lblCsvFilePath.Size = new System.Drawing.Size(84, 13);
            this.lblCsvFilePath.TabIndex = 0;
            this.lblCsvFilePath.Text = "Путь до файла:";
            // 
            // tbCsvFilePath
            // 
            this.tbCsvFilePath.Enabled = false;
            this.tbCsvFilePath.Location = new System.Drawing.Point(98, 9);
            this.tbCsvFilePath.Name = "tbCsvFilePath";
            this.tbCsvFilePath.Size = new System.Drawing.Size(280, 20);
            this.tbCsvFilePath.TabIndex = 1;
            // 
            // btnSelectCsvFilePath
            // 
            this.btnSelectCsvFilePath.Location = new System.Drawing.Point(384, 7);
            this.btnSelectCsvFilePath.Name = "btnSelectCsvFilePath";
            this.btnSelectCsvFilePath.Size = new System.Drawing.Size(75, 23);
            this.btnSelectCsvFilePath.TabIndex = 2;
            this.btnSelectCsvFilePath.Text = "Выбрать";
            this.btnSelectCsvFilePath.UseVisualStyleBackColor = true;
            this.btnSelectCsvFilePath.Click += new System.EventHandler(this.btnSelectCsvFilePath_Click);
            // 
            // lblDelimiter
            // 
            this.lblDelimiter.AutoSize = true;
            this.lblDelimiter.Location = new System.Drawing.Point(8, 40);
            this.lblDelimiter.Name = "lblDelimiter";
            this.lblDelimiter.Size = new System.Drawing.Size(76, 13);
            this.lblDelimiter.TabIndex = 3;
            this.lblDelimiter.Text = "Разделитель:";
            // 
            // tbCsvDelimiter
            // 
            this.tbCsvDelimiter.Location = new System.Drawing.Point(98, 35);
            this.tbCsvDelimiter.MaxLength = 1;
            this.tbCsvDelimiter.Name = "tbCsvDelimiter";
            this.tbCsvDelimiter.Size = new System.Drawing.Size(43, 20);
            this.tbCsvDelimiter.TabIndex = 4;
            this.tbCsvDelimiter.Text = ",";
            // 
            // tabPageExcel
            // 
            this.tabPageExcel.Controls.Add(this.cbSheetNames);
            this.tabPageExcel.Controls.Add(this.lblExcelWorksheet);
            this.tabPageExcel.Controls.Add(this.btnSelectExcelFilePath);
            this.tabPageExcel.Controls.Add(this.tbExcelFilePath);
            this.tabPageExcel.Controls.Add(this.lblExcelFilePath);
            this.tabPageExcel.Location = new System.Drawing.Point(4, 22);
            this.tabPageExcel.Name = "tabPageExcel";
            this.tabPageExcel.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageExcel.Size = new System.Drawing.Size(1080, 95);
            this.tabPageExcel.TabIndex = 1;
            this.tabPageExcel.Text = "Excel";
            this.tabPageExcel.UseVisualStyleBackColor = true;
            // 
            // lblExcelFilePath
            // 
            this.lblExcelFilePath.AutoSize = true;
            this.lblExcelFilePath.Location = new System.Drawing.Point(6, 12);
            this.lblExcelFilePath.Name = "lblExcelFilePath";
            this.lblExcelFilePath.Size = new System.Drawing.Size(84, 13);
            this.lblExcelFilePath.TabIndex = 3;
            this.lblExcelFilePath.Text = "Путь до файла:";
            // 
            // tbExcelFilePath
            // 
            this.tbExcelFilePath.Enabled = false;
            this.tbExcelFilePath.Location = new System.Drawing.Point(96, 9);
            this.tbExcelFilePath.Name = "tbExcelFilePath";
            this.tbExcelFilePath.Size = new System.Drawing.Size(280, 20);
            this.tbExcelFilePath.TabIndex = 4;
            // 
            // btnSelectExcelFilePath
            // 
            this.btnSelectExcelFilePath.Location = new System.Drawing.Point(382, 7);
            this.btnSelectExcelFilePath.Name = "btnSelectExcelFilePath";
            this.btnSelectExcelFilePath.Size = new System.Drawing.Size(75, 23);
            this.btnSelectExcelFilePath.TabIndex = 5;
            this.btnSelectExcelFilePath.Text = "Выбрать";
            this.btnSelectExcelFilePath.UseVisualStyleBackColor = true;
            this.btnSelectExcelFilePath.Click += new System.EventHandler(this.btnSelectExcelFilePath_Click);
            // 
            // lblExcelWorksheet
            // 
            this.lblExcelWorksheet.AutoSize = true;
            this.lblExcelWorksheet.Location = new System.Drawing.Point(6, 37);
            this.lblExcelWorksheet.Name = "lblExcelWorksheet";
            this.lblExcelWorksheet.Size = new System.Drawing.Size(64, 13);
            this.lblExcelWorksheet.TabIndex = 6;
            this.lblExcelWorksheet.Text = "Имя листа:";
            // 
            // cbSheetNames
            // 
            this.cbSheetNames.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSheetNames.FormattingEnabled = true;
            this.cbSheetNames.Location = new System.Drawing.Point(96, 35);
            this.cbSheetNames.Name = "cbSheetNames";
            this.cbSheetNames.Size = new System.Drawing.Size(280, 21);
            this.cbSheetNames.TabIndex = 7;
            // 
            // tabPageMsSqlServer
            // 
            this.tabPageMsSqlServer.Controls.Add(this.tbSqlSelectQuery);
            this.tabPageMsSqlServer.Controls.Add(this.cbDatabaseTable);
            this.tabPageMsSqlServer.Controls.Add(this.rbSqlSelect);
            this.tabPageMsSqlServer.Controls.Add(this.rbTableName);
            this.tabPageMsSqlServer.Controls.Add(this.btnSelectConString);
            this.tabPageMsSqlServer.Controls.Add(this.tbSqlServerConString);
            this.tabPageMsSqlServer.Controls.Add(this.lblConnectionString);
            this.tabPageMsSqlServer.Location = new System.Drawing.Point(4, 22);
            this.tabPageMsSqlServer.Name = "tabPageMsSqlServer";
            this.tabPageMsSqlServer.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMsSqlServer.Size = new System.Drawing.Size(1108, 99);
            this.tabPageMsSqlServer.TabIndex = 0;
            this.tabPageMsSqlServer.Text = "MS SQL Server";
            this.tabPageMsSqlServer.UseVisualStyleBackColor = true;
            // 
            // lblConnectionString
            // 
            this.lblConnectionString.AutoSize = true;
            this.lblConnectionString.Location = new System.Drawing.Point(3, 12);
            this.lblConnectionString.Name = "lblConnectionString";
            this.lblConnectionString.Size = new System.Drawing.Size(183, 13);
            this.lblConnectionString.TabIndex = 0;
            this.lblConnectionString.Text = "Строка подключения к SQL Server:";
            // 
            // tbSqlServerConString
            // 
            this.tbSqlServerConString.Enabled = false;
            this.tbSqlServerConString.Location = new System.Drawing.Point(183, 9);
            this.tbSqlServerConString.Name = "tbSqlServerConString";
            this.tbSqlServerConString.Size = new System.Drawing.Size(277, 20);
            this.tbSqlServerConString.TabIndex = 1;
            // 
            // btnSelectConString
            // 
            this.btnSelectConString.Location = new System.Drawing.Point(466, 7);
            this.btnSelectConString.Name = "btnSelectConString";
            this.btnSelectConString.Size = new System.Drawing.Size(75, 23);
            this.btnSelectConString.TabIndex = 2;
            this.btnSelectConString.Text = "Выбрать";
            this.btnSelectConString.UseVisualStyleBackColor = true;
            this.btnSelectConString.Click += new System.EventHandler(this.btnSelectConString_Click);
            // 
            // rbTableName
            // 
            this.rbTableName.AutoSize = true;
            this.rbTableName.Checked = true;
            this.rbTableName.Location = new System.Drawing.Point(6, 42);
            this.rbTableName.Name = "rbTableName";
            this.rbTableName.Size = new System.Drawing.Size(93, 17);
            this.rbTableName.TabIndex = 3;
            this.rbTableName.TabStop = true;
            this.rbTableName.Text = "Имя таблицы";
            this.rbTableName.UseVisualStyleBackColor = true;
            this.rbTableName.CheckedChanged += new System.EventHandler(this.rbTableName_CheckedChanged);
            // 
            // rbSqlSelect
            // 
            this.rbSqlSelect.AutoSize = true;
            this.rbSqlSelect.Location = new System.Drawing.Point(6, 65);
            this.rbSqlSelect.Name = "rbSqlSelect";
            this.rbSqlSelect.Size = new System.Drawing.Size(79, 17);
            this.rbSqlSelect.TabIndex = 4;
            this.rbSqlSelect.Text = "SQL Select";
            this.rbSqlSelect.UseVisualStyleBackColor = true;
            // 
            // cbDatabaseTable
            // 
            this.cbDatabaseTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDatabaseTable.FormattingEnabled = true;
            this.cbDatabaseTable.Location = new System.Drawing.Point(105, 41);
            this.cbDatabaseTable.Name = "cbDatabaseTable";
            this.cbDatabaseTable.Size = new System.Drawing.Size(300, 21);
            this.cbDatabaseTable.TabIndex = 5;
            // 
            // tbSqlSelectQuery
            // 
            this.tbSqlSelectQuery.Enabled = false;
            this.tbSqlSelectQuery.Location = new System.Drawing.Point(105, 64);
            this.tbSqlSelectQuery.Name = "tbSqlSelectQuery";
            this.tbSqlSelectQuery.Size = new System.Drawing.Size(300, 20);
            this.tbSqlSelectQuery.TabIndex = 6;
            // 
            // groupBoxImportDepartmentRules
            // 
            this.groupBoxImportDepartmentRules.Controls.Add(this.rulesDepartmentsGridView);
            this.groupBoxImportDepartmentRules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxImportDepartmentRules.Location = new System.Drawing.Point(0, 0);
            this.groupBoxImportDepartmentRules.Name = "groupBoxImportDepartmentRules";
            this.groupBoxImportDepartmentRules.Size = new System.Drawing.Size(564, 308);
            this.groupBoxImportDepartmentRules.TabIndex = 12;
            this.groupBoxImportDepartmentRules.TabStop = false;
            this.groupBoxImportDepartmentRules.Text = "Правила импортирования отделов";
            // 
            // rulesDepartmentsGridView
            // 
            this.rulesDepartmentsGridView.AllowUserToAddRows = false;
            this.rulesDepartmentsGridView.AllowUserToDeleteRows = false;
            this.rulesDepartmentsGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.rulesDepartmentsGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rulesDepartmentsGridView.Location = new System.Drawing.Point(3, 16);
            this.rulesDepartmentsGridView.Name = "rulesDepartmentsGridView";
            this.rulesDepartmentsGridView.ReadOnly = true;
            this.rulesDepartmentsGridView.Size = new System.Drawing.Size(558, 289);
            this.rulesDepartmentsGridView.TabIndex = 0;
            this.rulesDepartmentsGridView.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.rulesDepartmentsGridView_CellBeginEdit);
            // 
            // btnImport
            // 
            this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImport.Location = new System.Drawing.Point(864, 716);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(95, 23);
            this.btnImport.TabIndex = 10;
            this.btnImport.Text = "Импортировать";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnRollback
            // 
            this.btnRollback.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRollback.Location = new System.Drawing.Point(963, 716);
            this.btnRollback.Name = "btnRollback";
            this.btnRollback.Size = new System.Drawing.Size(171, 23);
            this.btnRollback.TabIndex = 11;
            this.btnRollback.Text = "Отменить последний импорт";
            this.btnRollback.UseVisualStyleBackColor = true;
            this.btnRollback.Click += new System.EventHandler(this.btnRollback_Click);
            // 
            // groupBoxSource
            // 
            this.groupBoxSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxSource.Controls.Add(this.tabControlSource);
            this.groupBoxSource.Location = new System.Drawing.Point(6, 12);
            this.groupBoxSource.Name = "groupBoxSource";
            this.groupBoxSource.Size = new System.Drawing.Size(1128, 150);
            this.groupBoxSource.TabIndex = 1;
            this.groupBoxSource.TabStop = false;
            this.groupBoxSource.Text = "Источник";
            // 
            // splitContainerRules
            // 
            this.splitContainerRules.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerRules.Location = new System.Drawing.Point(6, 402);
            this.splitContainerRules.Name = "splitContainerRules";
            // 
            // splitContainerRules.Panel1
            // 
            this.splitContainerRules.Panel1.Controls.Add(this.groupBoxImportDepartmentRules);
            // 
            // splitContainerRules.Panel2
            // 
            this.splitContainerRules.Panel2.Controls.Add(this.groupBoxImportPersonsRules);
            this.splitContainerRules.Size = new System.Drawing.Size(1128, 308);
            this.splitContainerRules.SplitterDistance = 564;
            this.splitContainerRules.TabIndex = 13;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1146, 751);
            this.Controls.Add(this.splitContainerRules);
            this.Controls.Add(this.btnRollback);
            this.Controls.Add(this.groupBoxSource);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.groupBoxData);
            this.Controls.Add(this.lblStartImportRow);
            this.Controls.Add(this.btnUseSelectedRow);
            this.Controls.Add(this.nudStartImportRow);
            this.Controls.Add(this.btnReceiveData);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1162, 789);
            this.Name = "MainForm";
            this.Text = "Импорт";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.onFormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudStartImportRow)).EndInit();
            this.groupBoxImportPersonsRules.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rulesPersonsGridView)).EndInit();
            this.groupBoxData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.tabControlSource.ResumeLayout(false);
            this.tabPageCsv.ResumeLayout(false);
            this.tabPageCsv.PerformLayout();
            this.tabPageExcel.ResumeLayout(false);
            this.tabPageExcel.PerformLayout();
            this.tabPageMsSqlServer.ResumeLayout(false);
            this.tabPageMsSqlServer.PerformLayout();
            this.groupBoxImportDepartmentRules.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rulesDepartmentsGridView)).EndInit();
            this.groupBoxSource.ResumeLayout(false);
            this.splitContainerRules.Panel1.ResumeLayout(false);
            this.splitContainerRules.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerRules)).EndInit();
            this.splitContainerRules.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
