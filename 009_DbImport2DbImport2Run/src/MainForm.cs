/*
 * Runs the import form. The user picks a source (SQL Server, xlsx or CSV) and loads it into
 * dataGridView through a worker thread while a modal WaitForm is shown. Source columns are then
 * mapped to department and person fields in two rule grids. Import reads existing persons and
 * departments from the host database through ConnString and checks card duplicates. It then
 * creates departments parent-first and then persons by sending create messages through
 * _messageSender, and records the created ids so btnRollback_Click can send delete messages.
 * Closing the form only hides it to the tray icon.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

using ITV;
using log4net.Repository.Hierarchy;
using Microsoft.Data.ConnectionUI;
using SharpHandlers;
using SharpUtils;

using DataConnectionDialog = Microsoft.Data.ConnectionUI.DataConnectionDialog;
using DbImport2.DbImport2Run.Resources;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;


namespace DbImport2.DbImport2Run
{
    public partial class MainForm : Form
    {
        #region Data members

        #region Constants
        /// <summary>
        /// Letter table for GetColumnIndexFromName: a letter's position here is its 0-based digit
        /// value, A = 0 through Z = 25.
        /// </summary>
        private static readonly List<Char> Letters = new List<char> { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z', ' ' };

        // строки rules users грида
        private const int ROW_EXTERNAL_ID_IDX = 0;
        /// <summary>
        /// These values are row positions in rulesPersonsGridView, not data columns;
        /// getColumnIndexInDataGridView turns the combo choice in that row into a data column
        /// index.
        /// </summary>
        private const int ROW_NAME_IDX = 1;
        private const int ROW_SURNAME_IDX = 2;
        private const int ROW_PATRONIMIC_IDX = 3;
        private const int ROW_CARD_IDX = 4;
        private const int ROW_FACILITY_CODE_IDX = 5;
        private const int ROW_PIN_IDX = 6;
        private const int ROW_LEVEL_IDX = 7;
        private const int ROW_LOCK_IDX = 8;
        private const int ROW_APB_IDX = 9;
        private const int ROW_EXPIRED_IDX = 10;
        private const int ROW_POST_IDX = 11;
        private const int ROW_CAR_PLATE_IDX = 12;
        private const int ROW_CAR_MAKE_IDX = 13;
        private const int ROW_PHONE_IDX = 14;
        private const int ROW_EMAIL_IDX = 15;
        /// <summary>
        /// importPersons reads rulesPersonsGridView[1, 16] and getLevelParam reads row 7 as
        /// literals, so those literals must move together with these constants.
        /// </summary>
        private const int ROW_PHOTO_IDX = 16;

        // строки rules departments грида
        private const int ROW_DEP_NAME = 0;
        /// <summary>
        /// Department rule rows, in the order initializeRulesDepartmentsGridView adds them. The
        /// external id row is also what getDepartmentIntellectId uses to link each person row to
        /// its department.
        /// </summary>
        private const int ROW_DEP_EXTERNAL_ID = 1;
        private const int ROW_DEP_PARENT_EXTERNAL_ID = 2;
        #endregion Constants

        #region Class members
        /// <summary>
        /// Set once in the constructor; its MessageSender sends every create and delete object
        /// message.
        /// </summary>
        private SharpHandlers.IntellectMessageHandler _messageSender;
        /// <summary>
        /// Replaced by each SQL Server read; photo files written by saveFile live under its
        /// FullPath.
        /// </summary>
        private PhotoFolder _photoFolder;
        /// <summary>
        /// Set by StartLongOperation and polled by the readDataFrom... workers before they touch
        /// the source. Both flags are plain bools written on one thread and polled on another.
        /// </summary>
        private bool _needToStartLongOperation;
        /// <summary>
        /// Set by StopLongOperation; the readers check it once per row and finish with Cancelled.
        /// </summary>
        private bool _needToStopLongOperation;

        /// <summary>
        /// Written by the worker in stopLongOperationAndCloseWaitForm and read by
        /// btnReceiveData_Click after the wait dialog closes.
        /// </summary>
        private LongOperationResult _longOperationResult;

        /// <summary>
        /// Host ids of persons created by the latest import; btnRollback_Click deletes them and
        /// both result messages show their count.
        /// </summary>
        private List<string> _lastImportedPersonIds = new List<string>();
        /// <summary>
        /// Departments known in the host database. importDepartments refreshes it and
        /// createDepartment appends new ones, so getDepartmentIntellectId can resolve both old and
        /// new departments.
        /// </summary>
        private List<DepartmentDescription> _existingDeps = new List<DepartmentDescription>();
        /// <summary>
        /// Departments created by the latest import, deleted by btnRollback_Click.
        /// </summary>
        private List<DepartmentDescription> _lastImportedDepartments = new List<DepartmentDescription>();

        private WaitForm _waitForm;

        /// <summary>
        /// OK means no duplicate was found in the rows to import. The other three values carry the
        /// choice made in DuplicateFoundForm.
        /// </summary>
        private enum CheckDuplicationCardResult { OK, Stop, WriteAsIs, WriteEmpty }

        /// <summary>
        /// Equality compares Name, ExternalId and ExternalParentId but not IntellectId. This lets
        /// List.Contains in getDepartmentDescriptions treat the same triple from two rows as one
        /// department.
        /// </summary>
        private class DepartmentDescription
        {
            internal string Name;
            internal string ExternalId;
            internal string ExternalParentId;

            internal string IntellectId;

            public override bool Equals(object obj)
            {
                if (obj == null) return false;
                var dd = obj as DepartmentDescription;
                if (dd == null) return false;
                return (Name == dd.Name) && (ExternalId == dd.ExternalId) && (ExternalParentId == dd.ExternalParentId);
            }
            public bool Equals(DepartmentDescription p)
            {
                if (p == null) return false;
                return (Name == p.Name) && (ExternalId == p.ExternalId) && (ExternalParentId == p.ExternalParentId);
            }
            public override int GetHashCode()
            {
                // XOR of the three string hashes, consistent with Equals; it needs all three
                // fields non-null.
                return Name.GetHashCode() ^ ExternalId.GetHashCode() ^ ExternalParentId.GetHashCode();
            }
            public static bool operator ==(DepartmentDescription a, DepartmentDescription b)
            {
                if (ReferenceEquals(a, b)) return true;
                if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
                return (a.Name == b.Name) && (a.ExternalId == b.ExternalId) && (a.ExternalParentId == b.ExternalParentId);
            }
            public static bool operator !=(DepartmentDescription a, DepartmentDescription b)
            {
                return !(a == b);
            }
        }
        #endregion Class members

        #region Properties

        /// <summary>
        /// Connection string for the host database that executeQuery opens, as an OleDb or, under
        /// Mono, an ODBC connection.
        /// </summary>
        public string ConnString { get; set; }

        #endregion Properties

        #endregion Data members

        #region Constructor
        /// <summary>
        /// Builds the designer controls, then replaces their texts with localized resource strings.
        /// imh is kept for every later create and delete message.
        /// </summary>
        public MainForm(IntellectMessageHandler imh)
        {
            InitializeComponent();

            _messageSender = imh;

            Text = Resources.Resources.MainFormText;
            groupBoxSource.Text = Resources.Resources.groupBoxSourceText;
            tabPageMsSqlServer.Text = Resources.Resources.tabPageMsSqlServerText;
            tabPageExcel.Text = Resources.Resources.tabPageExcelText;
            tabPageCsv.Text = Resources.Resources.tabPageCsvText;
            lblConnectionString.Text = Resources.Resources.lblConnectionStringText;
            btnSelectConString.Text = Resources.Resources.btnSelectConStringText;
            rbTableName.Text = Resources.Resources.rbTableNameText;
            rbSqlSelect.Text = Resources.Resources.rbSqlSelectText;
            btnReceiveData.Text = Resources.Resources.btnReceiveDataText;
            groupBoxData.Text = Resources.Resources.groupBoxDataText;
            lblStartImportRow.Text = Resources.Resources.lblStartImportRowText;
            btnUseSelectedRow.Text = Resources.Resources.btnUseSelectedRowText;
            groupBoxImportPersonsRules.Text = Resources.Resources.groupBoxImportRulesText;
            btnImport.Text = Resources.Resources.btnImportText;
            btnRollback.Text = Resources.Resources.btnRollbackText;
            lblExcelFilePath.Text = Resources.Resources.lblExcelFilePathText;
            btnSelectExcelFilePath.Text = Resources.Resources.btnSelectExcelFilePathText;
            lblExcelWorksheet.Text = Resources.Resources.lblExcelWorksheetText;
            lblCsvFilePath.Text = Resources.Resources.lblCsvFilePathText;
            btnSelectCsvFilePath.Text = Resources.Resources.btnSelectCsvFilePathText;
            lblDelimiter.Text = Resources.Resources.lblDelimiterText;
            groupBoxImportDepartmentRules.Text = Resources.Resources.groupBoxImportDepartmentRulesText;
        }
        #endregion Constructor

        /// <summary>
        /// Runs on a pool thread. Reads the file as UTF-16 and splits each non-empty line on the
        /// first character of the delimiter box, with no quote handling: "1;x;5" with ';' gives
        /// three values. Rows may differ in length, and fillDataGridView sizes the columns by the
        /// longest.
        /// </summary>
        private void readDataFromCsvFile()
        {
            while (!_needToStartLongOperation) { Thread.Sleep(50); }
            List<string[]> data = new List<string[]>();
            try
            {
                using (var reader = new StreamReader(tbCsvFilePath.Text, System.Text.Encoding.Unicode))
                {
                    while (!reader.EndOfStream)
                    {
                        // Cancellation is checked before each line is read.
                        if (_needToStopLongOperation)
                        {
                            stopLongOperationAndCloseWaitForm(LongOperationResultCode.Cancelled);
                            return;
                        }
                        var line = reader.ReadLine();
                        if (!string.IsNullOrEmpty(line))
                        {
                            var values = line.Split(tbCsvDelimiter.Text[0]);
                            data.Add(values);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                stopLongOperationAndCloseWaitForm(LongOperationResultCode.Failed, Resources.Resources.FailedToReadFromCsvFile);
                Program.Log.InfoFormat("Failed to read from csv file. FileName: {0} Delimiter: {1} Exception: {2}", tbCsvFilePath.Text, tbCsvDelimiter.Text, e);
                return;
            }
            // The grid is filled only after the whole file is read, so failure or cancellation
            // leaves the grid as cleared by btnReceiveData_Click.
            fillDataGridView(data);
            stopLongOperationAndCloseWaitForm(LongOperationResultCode.Successful);
        }

        /// <summary>
        /// Both a file path and a delimiter are required; tbCsvDelimiter has MaxLength 1, so only
        /// its first character is ever used.
        /// </summary>
        private bool checkCsvSource(ref string message)
        {
            if (string.IsNullOrEmpty(tbCsvFilePath.Text))
            {
                message = Resources.Resources.SpecifyCsvFilePath;
                return false;
            }
            if (string.IsNullOrEmpty(tbCsvDelimiter.Text))
            {
                message = Resources.Resources.SpecifyCsvDelimiter;
                return false;
            }
            return true;
        }

        /// <summary>
        /// message is set every time, but callers show it only when false is returned.
        /// </summary>
        private bool checkExcelSource(ref string message)
        {
            message = Resources.Resources.SpecifyExcelFilePath;
            return !string.IsNullOrEmpty(tbExcelFilePath.Text);
        }

        #region readDataFromExcelFile

        /// <summary>
        /// Returns the first run of letters in a cell reference, so "AB12" gives "AB"; a reference
        /// with no letters gives an empty string.
        /// </summary>
        private static string GetColumnName(string cellReference)
        {
            Regex regex = new Regex("[A-Za-z]+");
            Match match = regex.Match(cellReference);

            return match.Value;
        }
        /// <summary>
        /// Reads column letters as bijective base 26 with a 0-based result: "A" gives 0, "Z" 25,
        /// "AA" (0+1)*26+0 = 26, and "AB" 27. Characters not in Letters are skipped. Null is
        /// returned when no letter is found.
        /// </summary>
        private static int? GetColumnIndexFromName(string columnName)
        {
            int? columnIndex = null;
            string[] colLetters = Regex.Split(columnName, "([A-Z]+)");
            colLetters = colLetters.Where(s => !string.IsNullOrEmpty(s)).ToArray();

            if (colLetters.Count() <= 2)
            {
                foreach (string col in colLetters)
                {
                    foreach (char letter in col)
                    {
                        int index = Letters.IndexOf(letter);
                        if (index != -1)
                        {
                            columnIndex = columnIndex != null ? (columnIndex + 1) * 26 + index : index;
                        }
                    }
                }
            }
            return columnIndex;
        }
        /// <summary>
        /// Runs on a pool thread. Opens the workbook read-only, finds the sheet named in
        /// cbSheetNames and walks every row of its SheetData. Cells are placed by the column in
        /// their reference, so missing cells become empty strings. Shared-string cells are replaced
        /// by their text, and rows whose values are all blank are dropped.
        /// </summary>
        private void readDataFromExcelFile()
        {
            while (!_needToStartLongOperation) { Thread.Sleep(50); }

            List<string[]> data = new List<string[]>();

            try
            {
                var spreadsheetDocument = SpreadsheetDocument.Open(tbExcelFilePath.Text, false);
                // The workbook must have a shared string table part; without it this line throws
                // and the read ends as Failed.
                SharedStringTable sharedString = spreadsheetDocument.WorkbookPart.SharedStringTablePart.SharedStringTable;

                string sheetName = null;
                // The selected sheet name is read on the combo's thread. With no sheet selected
                // SelectedItem is null, the call throws, and the read ends as Failed.
                InvokeHelper.InvokeIfRequired(cbSheetNames, () => sheetName = cbSheetNames.SelectedItem.ToString());

                Sheet sheet = getSheetFromName(spreadsheetDocument.WorkbookPart, sheetName);
                Worksheet worksheet = getWorkSheetFromSheet(spreadsheetDocument.WorkbookPart, sheet);

                foreach (SheetData sheetData in worksheet.Elements<SheetData>())
                {
                    if (sheetData.HasChildren)
                    {
                        foreach (Row row in sheetData.Elements<Row>())
                        {
                            if (_needToStopLongOperation)
                            {
                                stopLongOperationAndCloseWaitForm(LongOperationResultCode.Cancelled);
                                return;
                            }
                            List<String> lst = new List<String>();
                            foreach (Cell cell in row.Descendants<Cell>())
                            {
                                // A row holding cells A1 and C1 gets A's value, then "" for B,
                                // then C's value, because C maps to index 2 and the padding fills
                                // up to it.
                                int iIdx = GetColumnIndexFromName(GetColumnName(cell.CellReference)).Value;
                                while (lst.Count < iIdx)
                                {
                                    lst.Add(string.Empty);
                                }
                                string value = cell.InnerText;
                                // For shared-string cells the cell text is an index into the
                                // shared string table, not the value itself.
                                if (cell.DataType != null && cell.DataType == CellValues.SharedString)
                                {
                                    // замена индекса na value
                                    lst.Add(sharedString.Elements<DocumentFormat.OpenXml.OpenXmlElement>().ElementAt(int.Parse(value)).InnerText);
                                }
                                else
                                {
                                    lst.Add(value);
                                }
                            }
                            if (!lst.All(string.IsNullOrWhiteSpace))
                                data.Add(lst.ToArray());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                stopLongOperationAndCloseWaitForm(LongOperationResultCode.Failed, Resources.Resources.FailedToReadFromXlsxFile);
                Program.Log.InfoFormat("Failed to read from xlsx file. FileName: {0} Exception: {1}", tbExcelFilePath.Text, e);
                return;
            }
            fillDataGridView(data);
            stopLongOperationAndCloseWaitForm(LongOperationResultCode.Successful);
        }
        /// <summary>
        /// Finds the Sheet entry whose relationship id points at worksheetPart, or null when none
        /// does.
        /// </summary>
        private static Sheet getSheetFromWorkSheet(WorkbookPart workbookPart, WorksheetPart worksheetPart)
        {
            string relationshipId = workbookPart.GetIdOfPart(worksheetPart);
            return workbookPart.Workbook.Sheets.Elements<Sheet>().FirstOrDefault(s => s.Id.HasValue && s.Id.Value == relationshipId);
        }
        /// <summary>
        /// Returns the first sheet whose name matches exactly, or null; getWorkSheetFromSheet then
        /// reads that sheet's Id.
        /// </summary>
        private static Sheet getSheetFromName(WorkbookPart workbookPart, string sheetName)
        {
            return workbookPart.Workbook.Sheets.Elements<Sheet>().FirstOrDefault(s => s.Name.HasValue && s.Name.Value == sheetName);
        }
        private static Worksheet getWorkSheetFromSheet(WorkbookPart workbookPart, Sheet sheet)
        {
            return ((WorksheetPart)workbookPart.GetPartById(sheet.Id)).Worksheet;
        }
        /// <summary>
        /// Lists sheet names in workbook order. On any failure it logs, shows a message box and
        /// returns an empty array, so the sheet combo stays empty.
        /// </summary>
        private static string[] readSheetNamesFromXlsxFile(string filePath)
        {
            try
            {
                var spreadsheetDocument = SpreadsheetDocument.Open(filePath, false);
                return spreadsheetDocument.WorkbookPart.Workbook.Sheets.Elements<Sheet>().Select(sheet => sheet.Name.ToString()).ToArray();
            }
            catch (Exception e)
            {
                Program.Log.InfoFormat("Failed to extract names of sheets from xlsx file. File: {0} Exception: {1}", filePath, e);
                System.Windows.Forms.MessageBox.Show(Resources.Resources.FailedToReadSheetNames);
                return new string[0];
            }
        }

        #endregion readDataFromExcelFile

        /// <summary>
        /// Releases the worker spinning at the start of a readDataFrom... method.
        /// </summary>
        public void StartLongOperation()
        {
            _needToStartLongOperation = true;
        }
        /// <summary>
        /// Asks the running read to stop; it takes effect at the worker's next per-row check and
        /// yields Cancelled.
        /// </summary>
        public void StopLongOperation()
        {
            _needToStopLongOperation = true;
        }

        /// <summary>
        /// Maximum 1 fits the empty grid and the control's Minimum of 1; fillDataGridView raises it
        /// to the loaded row count.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            nudStartImportRow.Maximum = 1;
            initializeRulesPersonsGridView();
            initializeRulesDepartmentsGridView();
        }
        /// <summary>
        /// The three rows must be added in the order of ROW_DEP_NAME, ROW_DEP_EXTERNAL_ID and
        /// ROW_DEP_PARENT_EXTERNAL_ID.
        /// </summary>
        private void initializeRulesDepartmentsGridView()
        {
            setupRulesGridView(rulesDepartmentsGridView, Resources.Resources.DepParameter, Resources.Resources.ColumnNumberOrValue);
            rulesDepartmentsGridView.Rows.Add(new object[] { Resources.Resources.DepName });
            rulesDepartmentsGridView.Rows.Add(new object[] { Resources.Resources.DepExternalId });
            rulesDepartmentsGridView.Rows.Add(new object[] { Resources.Resources.DepExternalParentId });
        }
        /// <summary>
        /// The row order set here is what the ROW_..._IDX constants and the literal row numbers
        /// elsewhere refer to.
        /// </summary>
        private void initializeRulesPersonsGridView()
        {
            setupRulesGridView(rulesPersonsGridView, Resources.Resources.UserParameter, Resources.Resources.ColumnNumberOrValue);

            rulesPersonsGridView.Rows.Add(new object[] { Resources.Resources.ExternalId });
            rulesPersonsGridView.Rows.Add(new object[] { Resources.Resources.Surname });
            rulesPersonsGridView.Rows.Add(new object[] { Resources.Resources.Name });
            rulesPersonsGridView.Rows.Add(new object[] { Resources.Resources.Patronimic });
            rulesPersonsGridView.Rows.Add(new object[] { Resources.Resources.CardNumber });
            rulesPersonsGridView.Rows.Add(new object[] { Resources.Resources.FacilityCode });
            rulesPersonsGridView.Rows.Add(new object[] { Resources.Resources.Pin });
            rulesPersonsGridView.Rows.Add(new object[] { Resources.Resources.AccessLevel });
            rulesPersonsGridView.Rows.Add(new object[] { Resources.Resources.Block });
            rulesPersonsGridView.Rows.Add(new object[] { Resources.Resources.APB });
            rulesPersonsGridView.Rows.Add(new object[] { Resources.Resources.Expired });
            rulesPersonsGridView.Rows.Add(new object[] { Resources.Resources.Post });
            rulesPersonsGridView.Rows.Add(new object[] { Resources.Resources.CarPlate });
            rulesPersonsGridView.Rows.Add(new object[] { Resources.Resources.CarMade });
            rulesPersonsGridView.Rows.Add(new object[] { Resources.Resources.Phone });
            rulesPersonsGridView.Rows.Add(new object[] { Resources.Resources.Email });
            rulesPersonsGridView.Rows.Add(new object[] { Resources.Resources.Photo });
        }
        /// <summary>
        /// Gives a rule grid two columns: a read-only parameter label, and a combo column at index
        /// 1 holding the chosen source column. The combo choices are filled only when a cell starts
        /// editing, in the CellBeginEdit handlers.
        /// </summary>
        private void setupRulesGridView(DataGridView grid, string column0Text, string column1Text)
        {
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToOrderColumns = false;
            grid.AllowUserToResizeColumns = true;
            grid.AllowUserToResizeRows = false;
            grid.ReadOnly = false;
            grid.RowHeadersVisible = false;
            grid.AutoGenerateColumns = false;
            var parametersColumn = new DataGridViewTextBoxColumn();
            parametersColumn.HeaderText = column0Text;
            parametersColumn.ReadOnly = true;
            parametersColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            parametersColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            grid.Columns.Add(parametersColumn);

            var namesColumn = new DataGridViewComboBoxColumn();
            namesColumn.HeaderText = column1Text;
            namesColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            namesColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            grid.Columns.Add(namesColumn);
        }

        private void btnSelectCsvFilePath_Click(object sender, EventArgs e)
        {
            selectFile("csv files (*.csv)|*.csv", tbCsvFilePath);
        }
        /// <summary>
        /// Writes the chosen path into tbFilePath and returns true only when the user confirms the
        /// dialog; cancel leaves the box unchanged.
        /// </summary>
        private bool selectFile(string filter, TextBox tbFilePath)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = @"c:\";
            openFileDialog.Filter = filter;
            // Mono throws on a started thread even when it is STA already.
            if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
                Thread.CurrentThread.SetApartmentState(ApartmentState.STA);
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                tbFilePath.Text = openFileDialog.FileName;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Cancels every close request and hides the form to the tray instead;
        /// notifyIcon_MouseDoubleClick brings it back. The form therefore does not close through
        /// this handler.
        /// </summary>
        private void onFormClosing(object sender, FormClosingEventArgs e)
        {
            notifyIcon.Visible = true;
            e.Cancel = true;
            WindowState = FormWindowState.Minimized;
            Hide();
        }

        /// <summary>
        /// Clears the grids, validates the selected tab's settings, queues the matching reader on
        /// the thread pool, and shows WaitForm modally until that reader reports back. It then
        /// either names the columns or clears the grids and shows why.
        /// </summary>
        private void btnReceiveData_Click(object sender, EventArgs e)
        {
            cleanDataAndRulesGridViews();

            string message = string.Empty;
            if (!checkSource(ref message))
            {
                MessageBox.Show(message);
                return;
            }
            // Reset before queuing: a leftover stop flag would cancel the new read at its first
            // row, and a leftover start flag would let the worker run before _waitForm below
            // exists.
            _needToStartLongOperation = _needToStopLongOperation = false;
            _longOperationResult = null;
            switch (tabControlSource.SelectedIndex)
            {
                case (int)TabIdx.SqlServerDatabase:
                    ThreadPool.QueueUserWorkItem(_ => readDataFromSqlServerDatabase());
                    break;
                case (int)TabIdx.Excel:
                    ThreadPool.QueueUserWorkItem(_ => readDataFromExcelFile());
                    break;
                case (int)TabIdx.Csv:
                    ThreadPool.QueueUserWorkItem(_ => readDataFromCsvFile());
                    break;
            }

            _waitForm = new WaitForm(this);
            // ShowDialog blocks the UI thread until the worker calls
            // stopLongOperationAndCloseWaitForm, which also stores _longOperationResult for the
            // switch below.
            _waitForm.ShowDialog();

            switch (_longOperationResult.Code)
            {
                case LongOperationResultCode.Successful:
                    // Column names are assigned only on success; the rule combos list them and
                    // getColumnIndexInDataGridView parses them back.
                    setDataGridViewColumnNames();
                    break;
                case LongOperationResultCode.Cancelled:
                    cleanDataAndRulesGridViews();
                    System.Windows.Forms.MessageBox.Show(Resources.Resources.OperationInterupted);
                    break;
                case LongOperationResultCode.Failed:
                    cleanDataAndRulesGridViews();
                    System.Windows.Forms.MessageBox.Show(string.Format(Resources.Resources.ErrorHappenedAndN, _longOperationResult.Message));
                    break;
            }
        }

        /// <summary>
        /// Removes all data rows and clears every person rule choice; department rule choices are
        /// kept.
        /// </summary>
        private void cleanDataAndRulesGridViews()
        {
            dataGridView.RowCount = 0;
            for (int i = 0; i < rulesPersonsGridView.RowCount; i++)
            {
                rulesPersonsGridView[1, i].Value = null;
            }
        }

        /// <summary>
        /// Dispatches on the selected tab. An unknown tab gives false with message unchanged, so an
        /// empty message box is shown.
        /// </summary>
        private bool checkSource(ref string message)
        {
            switch (tabControlSource.SelectedIndex)
            {
                case (int)TabIdx.SqlServerDatabase:
                    return checkSqlServer(ref message);
                case (int)TabIdx.Excel:
                    return checkExcelSource(ref message);
                case (int)TabIdx.Csv:
                    return checkCsvSource(ref message);
                default:
                    return false;
            }
        }
        /// <summary>
        /// Names columns 1-based through ColumnFmt. getColumnIndexInDataGridView reads the number
        /// back from the text after the last space, so the format has to end with a space and the
        /// number: the third column must parse back to index 2.
        /// </summary>
        private void setDataGridViewColumnNames()
        {
            for (int i = 1; i <= dataGridView.ColumnCount; i++)
            {
                dataGridView.Columns[i - 1].SortMode = DataGridViewColumnSortMode.NotSortable;
                dataGridView.Columns[i - 1].Name = string.Format(Resources.Resources.ColumnFmt, i);
            }
        }

        /// <summary>
        /// Turns the 0-based row of the first selected cell into the 1-based start row, so grid row
        /// index 4 becomes start row 5.
        /// </summary>
        private void btnUseSelectedRow_Click(object sender, EventArgs e)
        {
            if (dataGridView.SelectedCells.Count != 0)
            {
                nudStartImportRow.Value = dataGridView.SelectedCells[0].RowIndex + 1;
            }
        }

        /// <summary>
        /// The cast expects every data column to be a DataGridViewTextBoxColumn, which is the
        /// column type ColumnCount creates.
        /// </summary>
        private List<string> getDataGridViewColumnNames()
        {
            var result = new List<string>();
            foreach (var item in dataGridView.Columns)
            {
                result.Add((item as DataGridViewTextBoxColumn).HeaderText);
            }
            return result;
        }
        /// <summary>
        /// Fills the combo for the person rule being edited, on each edit start. Row ROW_NAME_IDX
        /// lists only data columns, with no empty choice, since that rule is required. Row
        /// ROW_LEVEL_IDX lists level names from the host database plus the two fixed entries. Every
        /// other row gets an empty entry first so the mapping can be cleared. Errors, such as a
        /// database failure, are shown and editing goes on.
        /// </summary>
        private void rulesGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)rulesPersonsGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
                try
                {
                    switch (e.RowIndex)
                    {
                        case ROW_NAME_IDX:
                            cell.DataSource = getDataGridViewColumnNames();
                            break;
                        case ROW_LEVEL_IDX:
                            var levelNames = extractObjectNamesFromDb("LEVEL");
                            levelNames.Add(Resources.Resources.FullAccess);
                            levelNames.Add(Resources.Resources.Denied);
                            cell.DataSource = levelNames;
                            break;
                        default:
                            var list = new List<string> { string.Empty };
                            list.AddRange(getDataGridViewColumnNames());
                            cell.DataSource = list;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format(Resources.Resources.ErrorHappened, ex.Message));
                    return;
                }
            }
        }
        /// <summary>
        /// objectType is concatenated into the table name, so callers pass fixed literals such as
        /// "LEVEL".
        /// </summary>
        private List<string> extractObjectNamesFromDb(string objectType)
        {
            return executeQueryWithSingleResult("select [name] from OBJ_" + objectType);
        }
        /// <summary>
        /// Keys the rows by [id]; ToDictionary throws on a repeated id. ExternalParentId is taken
        /// from column 2 ([name]) of the row whose [id] equals this row's [parent_id], and is empty
        /// when parent_id is null or empty. A parent_id with no matching row throws
        /// KeyNotFoundException.
        /// </summary>
        private List<DepartmentDescription> extractExistingDepartmentsFromDb()
        {
            var result = executeQuery("select [id], [external_id], [name], [parent_id] from OBJ_DEPARTMENT");
            var depsById = result.ToDictionary(r => r[0].ToString(), r => r);
            return depsById.Select(d => new DepartmentDescription
            {
                IntellectId = d.Key,
                ExternalId = d.Value[1].ToString(),
                Name = d.Value[2].ToString(),
                ExternalParentId = d.Value[3] != null && !string.IsNullOrEmpty(d.Value[3].ToString()) ? depsById[d.Value[3].ToString()][2].ToString() : string.Empty,
            }).ToList();
        }
        /// <summary>
        /// ids maps host [id] to [external_id]. cards maps each card text to every facility code
        /// seen with it, so one card can hold several codes. Database nulls arrive as DBNull and
        /// become "" through ToString.
        /// </summary>
        private void extractPersonIdsFromDb(out Dictionary<string, string> ids, out Dictionary<string, List<string>> cards)
        {
            var result = executeQuery("select [id], [external_id], [card], [facility_code] from OBJ_PERSON");

            ids = new Dictionary<string, string>();
            cards = new Dictionary<string, List<string>>();
            foreach (var row in result)
            {
                var id = row[0].ToString();
                var extId = row[1].ToString();
                var card = row[2].ToString();
                var facilityCode = row[3].ToString();
                ids.Add(id, extId);
                if (cards.ContainsKey(card))
                {
                    cards[card].Add(facilityCode);
                }
                else
                {
                    cards[card] = new List<string> { facilityCode };
                }
            }
        }

        /// <summary>
        /// Keeps the first column of each row as text.
        /// </summary>
        private List<string> executeQueryWithSingleResult(string query)
        {
            return executeQuery(query).Select(hr => hr[0].ToString()).ToList();
        }
        /// <summary>
        /// Opens a new connection per call and buffers all rows as object arrays. Errors are logged
        /// and rethrown, so callers such as btnImport_Click or the CellBeginEdit handlers report
        /// them.
        /// </summary>
        private List<object[]> executeQuery(string query)
        {
            var result = new List<object[]>();
            // Mono has no OleDb: there the host DB is read through ODBC, ConnString being an ODBC connection string.
            using (DbConnection connection = Type.GetType("Mono.Runtime") == null ? (DbConnection)new OleDbConnection(ConnString) : new System.Data.Odbc.OdbcConnection(ConnString))
            {
                try
                {
                    connection.Open();
                    var command = connection.CreateCommand();
                    command.CommandText = query;
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var rowData = new object[reader.FieldCount];
                            reader.GetValues(rowData);
                            result.Add(rowData);
                        }
                    }
                }
                catch (Exception e)
                {
                    Program.Log.InfoFormat("Failed to execute query. {0}", e);
                    throw;
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the lowest unused positive integers as strings. With taken ids {1, 2, 4} and
        /// count 3 it yields 3, 5, 6; count 0 gives an empty queue. Every taken id must parse as
        /// Int32, or Convert throws.
        /// </summary>
        private Queue<string> getFreeIds(IEnumerable<string> takenIds, int count)
        {
            var takenNumbers = new HashSet<int>(takenIds.Select(p => Convert.ToInt32(p)));
            Queue<string> result = new Queue<string>();
            int id = 1;
            while (count > 0)
            {
                if (!takenNumbers.Contains(id))
                {
                    result.Enqueue(id.ToString());
                    --count;
                }
                ++id;
            }
            return result;
        }
        /// <summary>
        /// False when no card rule is set or the row's card is empty. Otherwise it is true when the
        /// card already exists in the database with the same facility code, a missing facility rule
        /// counting as an empty code. With card 100 stored under codes "" and "7", code 7 matches
        /// and code 8 does not.
        /// </summary>
        private bool isCardDuplicated(Dictionary<string, List<string>> currentCards, int cardColumnIndex, int facilityColumnIndex, int rowIndex)
        {
            if (cardColumnIndex == -1)
            {
                return false;
            }
            var card = dataGridView[cardColumnIndex, rowIndex].Value?.ToString();
            if (string.IsNullOrEmpty(card))     // пустой карта может быть всегда
            {
                return false;
            }
            if (currentCards.ContainsKey(card))
            {
                if (facilityColumnIndex == -1)     // если нет колонки код объекта, то пустой код объекта
                {
                    return currentCards[card].Contains(string.Empty);
                }
                var facilityCode = dataGridView[facilityColumnIndex, rowIndex].Value?.ToString() ?? string.Empty;
                return currentCards[card].Contains(facilityCode);
            }
            return false;
        }

        /// <summary>
        /// Scans rows from the start row. At the first duplicate it shows DuplicateFoundForm
        /// modally and returns the checked choice. If none of the three options is checked, the
        /// scan goes on and the dialog can appear again for a later row.
        /// </summary>
        private CheckDuplicationCardResult checkCardDuplications(Dictionary<string, List<string>> currentCards)
        {
            // При импорте необходимо проводить контроль соответствия комбинаций CARD + FACILITY_CODE заявленному уровню уникальности
            var iCard = getColumnIndexInDataGridView(rulesPersonsGridView, 4/* Card*/);
            // The literals 4 and 5 are ROW_CARD_IDX and ROW_FACILITY_CODE_IDX.
            var iFacility = getColumnIndexInDataGridView(rulesPersonsGridView, 5/* Facility code*/);
            if (iCard == -1)
            {
                return CheckDuplicationCardResult.OK;
            }
            for (int i = (int)nudStartImportRow.Value - 1; i < dataGridView.RowCount; i++)
            {
                if (isCardDuplicated(currentCards, iCard, iFacility, i))
                {
                    var form = new DuplicateFoundForm();
                    form.ShowDialog(this);
                    if (form.RadioButtonStop.Checked)
                    {
                        return CheckDuplicationCardResult.Stop;
                    }
                    if (form.RadioButtonWriteAsIs.Checked)
                    {
                        return CheckDuplicationCardResult.WriteAsIs;
                    }
                    if (form.RadioButtonWriteEmpty.Checked)
                    {
                        return CheckDuplicationCardResult.WriteEmpty;
                    }
                }
            }
            return CheckDuplicationCardResult.OK;
        }
        /// <summary>
        /// Non-duplicated rows always keep card and facility code. Duplicated rows keep them only
        /// under WriteAsIs, so WriteEmpty imports the person without them.
        /// </summary>
        private bool shouldWriteCardAndFacility(bool isDuplicated, CheckDuplicationCardResult duplResult)
        {
            if (isDuplicated)
            {
                if (duplResult == CheckDuplicationCardResult.WriteAsIs)
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Order matters: clear the last-import lists, check rules, read persons and cards, and
        /// check duplicates, where Stop aborts before anything is sent. Departments are created
        /// before persons because each person needs its department's id. Any exception is logged
        /// and shown; objects already sent stay in the lists so rollback can still delete them.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            // Cleared here, so rollback always refers to the latest import attempt, including a
            // partly failed one.
            _lastImportedPersonIds.Clear();
            _lastImportedDepartments.Clear();

            string message = string.Empty;
            if (!checkDepartmentsRules(ref message))
            {
                MessageBox.Show(message);
                return;
            }
            if (!checkPersonsRules(ref message))
            {
                MessageBox.Show(message);
                return;
            }

            try
            {
                Dictionary<string, string> currentPersonIds;
                Dictionary<string, List<string>> currentCards;
                extractPersonIdsFromDb(out currentPersonIds, out currentCards);
                var cardDuplicationResult = checkCardDuplications(currentCards);
                if (cardDuplicationResult == CheckDuplicationCardResult.Stop)
                {
                    return;
                }
                importDepartments();
                importPersons(currentPersonIds, currentCards, cardDuplicationResult);
                MessageBox.Show(string.Format(Resources.Resources.ImportFinishedAndCount, _lastImportedPersonIds.Count));
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.Resources.ErrorDuringExporting);
                Program.Log.InfoFormat("Failed to import users. Exception: {0}", ex.ToString());
                return;
            }
        }
        /// <summary>
        /// Builds the distinct (name, external id, parent id) triples from the start row on. A
        /// parent id that no row uses as an external id is added once as a placeholder department
        /// named by that id, with a null parent. Rows (Sales, 10, 1) and (HR, 11, 1) with no row
        /// for 1 add one entry (1, 1, null). The name and external id columns must be mapped, which
        /// checkDepartmentsRules ensures.
        /// </summary>
        private List<DepartmentDescription> getDepartmentDescriptions(int depNameColumn, int depExternalIdColumn, int depParentExternalIdColumn)
        {
            var depResult = new List<DepartmentDescription>();
            for (int i = (int)nudStartImportRow.Value - 1; i < dataGridView.RowCount; ++i)
            {
                var dd = new DepartmentDescription();
                dd.Name = dataGridView[depNameColumn, i].Value?.ToString() ?? string.Empty;
                dd.ExternalId = dataGridView[depExternalIdColumn, i].Value?.ToString() ?? string.Empty;
                if (depParentExternalIdColumn == -1 || dataGridView[depParentExternalIdColumn, i].Value == null)
                {
                    dd.ExternalParentId = string.Empty;
                }
                else
                {
                    // Only spaces are trimmed; other whitespace stays in the parent id.
                    dd.ExternalParentId = dataGridView[depParentExternalIdColumn, i].Value.ToString().Trim(new char[] { ' ' });
                }
                if (!depResult.Contains(dd))
                {
                    depResult.Add(dd);
                }
            }
            var parentsToAdd = new List<DepartmentDescription>();
            foreach (var dd in depResult)
            {
                if (string.IsNullOrWhiteSpace(dd.ExternalParentId))
                {
                    continue;
                }
                // если нет родителя, то создаем
                if (!depResult.Exists(r => dd.ExternalParentId == r.ExternalId) &&
                    !parentsToAdd.Exists(r => dd.ExternalParentId == r.ExternalId))
                {
                    parentsToAdd.Add(new DepartmentDescription
                    {
                        ExternalId = dd.ExternalParentId,
                        Name = dd.ExternalParentId,
                        ExternalParentId = null,
                    });
                }
            }
            depResult.AddRange(parentsToAdd);
            return depResult;
        }

        /// <summary>
        /// Drops departments whose external id already exists in the database and allocates free
        /// ids. Without a parent rule, each one is created with an empty owner. Otherwise it links
        /// the departments into a forest by external id and creates each root, then its descendants
        /// depth-first, so a parent always has its IntellectId before its children refer to it.
        /// </summary>
        private void importDepartments()
        {
            var depNameColumn = getColumnIndexInDataGridView(rulesDepartmentsGridView, ROW_DEP_NAME);
            var depExternalIdColumn = getColumnIndexInDataGridView(rulesDepartmentsGridView, ROW_DEP_EXTERNAL_ID);
            var depParentExternalIdColumn = getColumnIndexInDataGridView(rulesDepartmentsGridView, ROW_DEP_PARENT_EXTERNAL_ID);
            var deps = getDepartmentDescriptions(depNameColumn, depExternalIdColumn, depParentExternalIdColumn);

            // из новых присланных отделов убрать те, которые уже есть в базе
            _existingDeps = extractExistingDepartmentsFromDb();
            // Matching is by ExternalId alone, so an existing department with a new name or parent
            // is left as it is.
            deps.RemoveAll(d => _existingDeps.Exists(e => e.ExternalId == d.ExternalId));

            // The queue holds one id per data row, counted from row 0.
            var freeIds = getFreeIds(_existingDeps.Select(e => e.IntellectId).ToList(), dataGridView.RowCount);

            if (depParentExternalIdColumn == -1)
            {
                foreach (var dd in deps)
                {
                    createDepartment(dd, freeIds.Dequeue(), string.Empty);
                }
            }
            else
            {
                var lookup = new Dictionary<string, TreeNode<DepartmentDescription>>();
                // Add throws when two remaining departments share an external id, for example the
                // same id with two names. The import then ends in btnImport_Click's catch.
                deps.ForEach(dd => lookup.Add(dd.ExternalId, new TreeNode<DepartmentDescription> { AssociatedObject = dd }));
                foreach (var treeNode in lookup.Values)
                {
                    TreeNode<DepartmentDescription> parent;
                    // A department whose parent already exists in the database is not in lookup,
                    // so it becomes a root and is created with an empty owner.
                    if (!string.IsNullOrWhiteSpace(treeNode.AssociatedObject.ExternalParentId) &&
                        lookup.TryGetValue(treeNode.AssociatedObject.ExternalParentId, out parent))
                    {
                        treeNode.Parent = parent;
                        parent.Children.Add(treeNode);
                    }
                }
                foreach (var treeNode in lookup.Values.Where(x => x.Parent == null))
                {
                    createDepartment(treeNode.AssociatedObject, freeIds.Dequeue(), string.Empty);
                    createChildrenRecursively(treeNode, freeIds);
                }
            }
        }
        /// <summary>
        /// parent.AssociatedObject.IntellectId is set by createDepartment before this runs for its
        /// children.
        /// </summary>
        private void createChildrenRecursively(TreeNode<DepartmentDescription> parent, Queue<string> freeIds)
        {
            foreach (var child in parent.Children)
            {
                createDepartment(child.AssociatedObject, freeIds.Dequeue(), parent.AssociatedObject.IntellectId);
                createChildrenRecursively(child, freeIds);
            }
        }
        /// <summary>
        /// Stores the allocated id on the description and sends a DEPARTMENT create message with
        /// name, external_id and owner_id. It then records the department so rollback can delete it
        /// and getDepartmentIntellectId can find it.
        /// </summary>
        private void createDepartment(DepartmentDescription depDescr, string depIntellectId, string parentIntellectId)
        {
            depDescr.IntellectId = depIntellectId;
            var depParams = new Dictionary<string, object>();
            depParams.Add("name", depDescr.Name);
            depParams.Add("external_id", depDescr.ExternalId);
            depParams.Add("owner_id", parentIntellectId);

            var createDepMsg = CoreMessageHelper.GetCreateObjectMessage(
                "DEPARTMENT",
                depIntellectId,
                string.Empty,
                depParams);
            _messageSender.MessageSender.SendMsg(ref createDepMsg);
            _lastImportedDepartments.Add(depDescr);
            _existingDeps.Add(depDescr);
        }

        /// <summary>
        /// For each row from the start row: skips persons whose external id already exists, builds
        /// the parameters, takes the next free id, and sends a PERSON create message under the
        /// row's department. It then copies the mapped photo, if any, into the host's person photo
        /// folder.
        /// </summary>
        private void importPersons(Dictionary<string, string> currentPersonIds, Dictionary<string, List<string>> currentCards, CheckDuplicationCardResult duplBehavior)
        {
            // The queue holds one id per data row, so it cannot run out for rows from the start
            // row.
            Queue<string> freeIds = getFreeIds(currentPersonIds.Keys, dataGridView.RowCount);
            var cardColumnIndex = getColumnIndexInDataGridView(rulesPersonsGridView, 4);
            var facilityColumnIndex = getColumnIndexInDataGridView(rulesPersonsGridView, 5);
            string levelId = getLevelParam();

            // Photos are written to Bmp\Person under the host root, one file per person id.
            var photoFolderPath = Path.Combine(ITV.AppSetting.IntellectRoot.Root, "Bmp", "Person");
            if (!Directory.Exists(photoFolderPath))
            {
                Directory.CreateDirectory(photoFolderPath);
            }

            for (int i = (int)nudStartImportRow.Value - 1; i < dataGridView.RowCount; i++)
            {
                // Looked up per row; the external id rule can be unmapped (-1), in which case no
                // row is skipped.
                var indexExtId = getColumnIndexInDataGridView(rulesPersonsGridView, ROW_EXTERNAL_ID_IDX);
                if (indexExtId != -1 && dataGridView[indexExtId, i].Value != null)
                {
                    string extId = dataGridView[indexExtId, i].Value.ToString();
                    // Rows whose external id already exists in the database are skipped; blank
                    // external ids never match.
                    if (!string.IsNullOrWhiteSpace(extId) && currentPersonIds.Values.Contains(extId))
                    {
                        continue;
                    }
                }

                var personParams = new Dictionary<string, object>();

                // ROW_NAME_IDX должен присылаться всегда, так как в коробке person.name NOT NULL
                setParam(personParams, "name", i, ROW_NAME_IDX);
                // Uses the same test as checkCardDuplications, so the chosen behaviour applies
                // only to rows that really collide.
                var isDuplicated = isCardDuplicated(currentCards, cardColumnIndex, facilityColumnIndex, i);
                if (shouldWriteCardAndFacility(isDuplicated, duplBehavior))
                {
                    setParam(personParams, "card", i, ROW_CARD_IDX);

                    setParam(personParams, "facility_code", i, ROW_FACILITY_CODE_IDX);
                }
                // level_id is always sent, as an empty string when no level rule is chosen.
                personParams.Add("level_id", levelId);
                setParam(personParams, "pin", i, ROW_PIN_IDX);

                // is_locked char(1) NOT NULL - если после запятой 0. 1 - да, 0 - нет
                setYesNoParam(personParams, "is_locked", i, ROW_LOCK_IDX);
                // is_apb char(1) NOT NULL
                setYesNoParam(personParams, "is_apb", i, ROW_APB_IDX);

                setParam(personParams, "expired", i, ROW_EXPIRED_IDX);
                setParam(personParams, "external_id", i, ROW_EXTERNAL_ID_IDX);
                setParam(personParams, "surname", i, ROW_SURNAME_IDX);
                setParam(personParams, "patronymic", i, ROW_PATRONIMIC_IDX);

                setParam(personParams, "post", i, ROW_POST_IDX);
                setParam(personParams, "auto_number", i, ROW_CAR_PLATE_IDX);
                setParam(personParams, "auto_brand", i, ROW_CAR_MAKE_IDX);
                setParam(personParams, "phone", i, ROW_PHONE_IDX);
                setParam(personParams, "email", i, ROW_EMAIL_IDX);

                // One timestamp is used for all three date fields of the person.
                var now = DateTime.Now;
                personParams.Add("started_at", now);
                personParams.Add("card_date", now);
                personParams.Add("begin", now);

                string personIntellectId = freeIds.Dequeue();
                // The id is recorded before the message is sent, so rollback includes it even if a
                // later step throws.
                _lastImportedPersonIds.Add(personIntellectId);

                var depIntellectId = getDepartmentIntellectId(i);
                var createPersonMsg = CoreMessageHelper.GetCreateObjectMessage(
                    "PERSON",
                    personIntellectId,
                    depIntellectId,
                    personParams);

                _messageSender.MessageSender.SendMsg(ref createPersonMsg);

                // Everything below concerns the photo only; any failure there is swallowed, so the
                // person stays created without a photo.
                try
                {
                    // Column 1 of row 16 is the photo rule's choice (ROW_PHOTO_IDX); no choice
                    // means no photo.
                    if (rulesPersonsGridView[1, 16].Value == null)
                    {
                        continue;
                    }
                    int iFileName = getColumnIndexInDataGridView(rulesPersonsGridView, ROW_PHOTO_IDX);
                    if (iFileName == -1)
                    {
                        continue;
                    }
                    var photoFilePath = getPhotoFileFullPath(iFileName, i);
                    if (!File.Exists(photoFilePath))
                    {
                        continue;
                    }

                    using (var fileStream = File.OpenRead(photoFilePath))
                    {
                        // The image is decoded with System.Drawing and saved in JPEG format under
                        // a .bmp file name keyed by the person id.
                        using (Image srcImage = Image.FromStream(fileStream))
                        {
                            srcImage.Save(Path.Combine(photoFolderPath, personIntellectId + ".bmp"), System.Drawing.Imaging.ImageFormat.Jpeg);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Finds the department whose ExternalId equals the row's department external id in
        /// _existingDeps. Find returns null when none matches, and reading IntellectId then throws,
        /// ending the import in btnImport_Click's catch.
        /// </summary>
        private string getDepartmentIntellectId(int rowIndex)
        {
            var depExternalIdColumn = getColumnIndexInDataGridView(rulesDepartmentsGridView, ROW_DEP_EXTERNAL_ID);
            var externalDepId = dataGridView[depExternalIdColumn, rowIndex].Value?.ToString() ?? string.Empty;
            return _existingDeps.Find(d => d.ExternalId == externalDepId).IntellectId;
        }
        /// <summary>
        /// Adds the raw cell value, which may be null, when the rule is mapped; an unmapped rule
        /// leaves the parameter out. Adding the same paramName twice would throw.
        /// </summary>
        private void setParam(Dictionary<string, object> personParams, string paramName, int rowIndexInDataView, int rowIndexInRulesDataView)
        {
            int i = getColumnIndexInDataGridView(rulesPersonsGridView, rowIndexInRulesDataView);
            if (i != -1)
            {
                personParams.Add(paramName, dataGridView[i, rowIndexInDataView].Value);
            }
        }
        /// <summary>
        /// Maps the localized Yes to 1 and No to 0. Any other text, a null cell or an unmapped rule
        /// leaves the parameter out.
        /// </summary>
        private void setYesNoParam(Dictionary<string, object> personParams, string paramName, int rowIndexInDataView, int rowIndexInRulesDataView)
        {
            object value = null;
            int i = getColumnIndexInDataGridView(rulesPersonsGridView, rowIndexInRulesDataView);
            if (i != -1)
            {
                value = dataGridView[i, rowIndexInDataView].Value;
            }
            if (value == null)
            {
                return;
            }

            string sVal = value.ToString();
            if (sVal == Resources.Resources.Yes)
            {
                personParams.Add(paramName, 1);
            }
            else if (sVal == Resources.Resources.No)
            {
                personParams.Add(paramName, 0);
            }
        }
        /// <summary>
        /// Reads the level rule at row 7 (ROW_LEVEL_IDX): empty when unset, "*" for the full-access
        /// entry, "-" for the denied entry, and otherwise the host id of the named level.
        /// </summary>
        private string getLevelParam()
        {
            object value = rulesPersonsGridView[1, 7].Value;
            if (value == null)
            {
                return string.Empty;
            }
            if (value.ToString() == Resources.Resources.FullAccess)
            {
                return "*";
            }
            if (value.ToString() == Resources.Resources.Denied)
            {
                return "-";
            }
            return getObjectIdByName(7, "LEVEL");
        }
        /// <summary>
        /// Parses the number after the last space of the chosen column name and makes it 0-based,
        /// so a name ending in " 3" gives 2. An unset or empty choice gives -1; text that does not
        /// end in a number throws.
        /// </summary>
        private int getColumnIndexInDataGridView(DataGridView grid, int rowIndexInRulesDataView)
        {
            object value = grid[1, rowIndexInRulesDataView].Value;
            if (value == null)
            {
                return -1;
            }

            var txt = value.ToString();
            if (string.IsNullOrEmpty(txt))
            {
                return -1;
            }
            return Convert.ToInt32(txt.Substring(txt.LastIndexOf(' ') + 1)) - 1;
        }
        /// <summary>
        /// The name is quoted with single quotes doubled. A missing object throws
        /// ApplicationException, and when several share the name the first id returned is used.
        /// </summary>
        private string getObjectIdByName(int rowIndex, string objectType)
        {
            object value = rulesPersonsGridView[1, rowIndex].Value;
            if (value == null)
            {
                return string.Empty;
            }

            var query = string.Format("select [id] from OBJ_{0} where [name] = '{1}'", objectType, value.ToString().Replace("'", "''"));
            var ids = executeQueryWithSingleResult(query);
            if (ids.Count == 0)
            {
                throw new ApplicationException(string.Format("Object isn't exist. Type:{0} Name:{1}", objectType, value));
            }
            return ids[0];
        }
        /// <summary>
        /// Returns true when the rule cell is null or empty, that is when no column is chosen;
        /// callers treat true as a missing rule.
        /// </summary>
        private bool checkIsRuleSelected(DataGridView grid, int rowIndex)
        {
            return (grid[1, rowIndex].Value == null || string.IsNullOrEmpty(grid[1, rowIndex].Value.ToString()));
        }
        /// <summary>
        /// Name and external id mappings are required for departments; the parent mapping is
        /// optional.
        /// </summary>
        private bool checkDepartmentsRules(ref string message)
        {
            if (checkIsRuleSelected(rulesDepartmentsGridView, ROW_DEP_NAME))
            {
                message = Resources.Resources.SetRuleForDepName;
                return false;
            }
            if (checkIsRuleSelected(rulesDepartmentsGridView, ROW_DEP_EXTERNAL_ID))
            {
                message = Resources.Resources.SetRuleForDepExternalId;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Only the rule in row ROW_NAME_IDX is required for persons.
        /// </summary>
        private bool checkPersonsRules(ref string message)
        {
            if (checkIsRuleSelected(rulesPersonsGridView, ROW_NAME_IDX))
            {
                message = Resources.Resources.SetRuleForUserName;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes persons first, then departments, using the ids recorded by the latest import.
        /// The message shows the person count, and only _lastImportedPersonIds is cleared here;
        /// _lastImportedDepartments is cleared at the next import.
        /// </summary>
        private void btnRollback_Click(object sender, EventArgs e)
        {
            // удаляем объекты person
            foreach (var personIntellectId in _lastImportedPersonIds)
            {
                var deleteObjMsg = CoreMessageHelper.GetDeleteObjectMessage("PERSON", personIntellectId);
                _messageSender.MessageSender.SendMsg(ref deleteObjMsg);
            }
            // удаляем объекты department
            foreach (var depDescr in _lastImportedDepartments)
            {
                var deleteObjMsg = CoreMessageHelper.GetDeleteObjectMessage("DEPARTMENT", depDescr.IntellectId);
                _messageSender.MessageSender.SendMsg(ref deleteObjMsg);
            }
            MessageBox.Show(string.Format(Resources.Resources.LastimportRollbackFmt, _lastImportedPersonIds.Count));
            _lastImportedPersonIds.Clear();
        }

        /// <summary>
        /// Sheet names are reloaded only when a file was chosen; a failed read leaves the combo
        /// empty.
        /// </summary>
        private void btnSelectExcelFilePath_Click(object sender, EventArgs e)
        {
            if (selectFile("xlsx files (*.xlsx)|*.xlsx", tbExcelFilePath))
            {
                cbSheetNames.Items.Clear();
                cbSheetNames.Items.AddRange(readSheetNamesFromXlsxFile(tbExcelFilePath.Text));
            }
        }

        /// <summary>
        /// Clears the previous string, table list and query first, so cancelling the dialog leaves
        /// them empty. On success it lists base tables ordered by name from INFORMATION_SCHEMA into
        /// the table combo. Database errors are logged and shown, and the chosen string stays in
        /// the box.
        /// </summary>
        private void btnSelectConString_Click(object sender, EventArgs e)
        {
            tbSqlServerConString.Text = string.Empty;
            cbDatabaseTable.Items.Clear();
            tbSqlSelectQuery.Text = string.Empty;

            string connectionString;
            if (!tryGetDataConnectionStringFromUser(out connectionString))
            {
                return;
            }
            tbSqlServerConString.Text = connectionString;

            try
            {
                using (var sqlConnection = new SqlConnection(connectionString))
                {
                    using (var sqlCommand = new SqlCommand("select TABLE_NAME from INFORMATION_SCHEMA.TABLES where TABLE_TYPE = 'BASE TABLE' ORDER BY TABLE_NAME"))
                    {
                        sqlCommand.Connection = sqlConnection;
                        sqlConnection.Open();
                        using (var sqlDataReader = sqlCommand.ExecuteReader())
                        {
                            while (sqlDataReader.Read())
                            {
                                cbDatabaseTable.Items.Add(sqlDataReader[0]);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Program.Log.InfoFormat("Failed to extract table names. {0}", ex);
                System.Windows.Forms.MessageBox.Show(Resources.Resources.ErrorDb);
                return;
            }
        }
        /// <summary>
        /// The dialog offers only the SQL Server data source. The out value is null when the user
        /// cancels.
        /// </summary>
        private bool tryGetDataConnectionStringFromUser(out string outConnectionString)
        {
            using (var cd = new Microsoft.Data.ConnectionUI.DataConnectionDialog())
            {
                cd.DataSources.Add(DataSource.SqlDataSource);
                if (DataConnectionDialog.Show(cd) == DialogResult.OK)
                {
                    outConnectionString = cd.ConnectionString;
                    return true;
                }
                else
                {
                    outConnectionString = null;
                    return false;
                }
            }
        }

        /// <summary>
        /// Only the control for the checked mode is enabled, matching which value checkSqlServer
        /// validates.
        /// </summary>
        private void rbTableName_CheckedChanged(object sender, EventArgs e)
        {
            cbDatabaseTable.Enabled = rbTableName.Checked;
            tbSqlSelectQuery.Enabled = !rbTableName.Checked;
        }

        /// <summary>
        /// Called on the worker thread. The result is stored before CloseForm so that
        /// btnReceiveData_Click finds it once ShowDialog returns.
        /// </summary>
        private void stopLongOperationAndCloseWaitForm(LongOperationResultCode code, string message = "")
        {
            _longOperationResult = new LongOperationResult(code, message);
            _waitForm.CloseForm();
        }
        /// <summary>
        /// Runs on the grid's thread. Rebuilds the columns to the widest row, with 0 for an empty
        /// list, and adds one grid row per array; shorter arrays leave their trailing cells empty.
        /// </summary>
        private void fillDataGridView(List<string[]> data)
        {
            InvokeHelper.InvokeIfRequired(dataGridView, () =>
            {
                dataGridView.RowCount = 1;  // 0 не подходит, так как если при загрузке данных выполнялась операция сортировки дал. грида, по которой нажал польз-ль, дата грид вызывал исключение
                dataGridView.ColumnCount = 0;
                dataGridView.ColumnCount = data.Count == 0 ? 0 : data.Max(arr => arr.Length);
                data.ForEach(arr => dataGridView.Rows.Add(arr));
                // Start row Maximum tracks the loaded row count but stays at least 1, the
                // control's Minimum.
                nudStartImportRow.Maximum = Math.Max(data.Count, 1);
            });
        }

        /// <summary>
        /// Undoes onFormClosing: hides the tray icon and shows the form restored.
        /// </summary>
        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            InvokeHelper.InvokeIfRequired(this, () =>
            {
                notifyIcon.Visible = false;
                Show();
                WindowState = FormWindowState.Normal;
            });
        }

        /// <summary>
        /// Name and external id rules list only data columns, since both are required. The parent
        /// rule gets a leading empty entry so it can be left unmapped.
        /// </summary>
        private void rulesDepartmentsGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)rulesDepartmentsGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
                try
                {
                    switch (e.RowIndex)
                    {
                        case ROW_DEP_NAME:
                        case ROW_DEP_EXTERNAL_ID:
                            cell.DataSource = getDataGridViewColumnNames();
                            break;
                        case ROW_DEP_PARENT_EXTERNAL_ID:
                            var list = new List<string> { string.Empty };
                            list.AddRange(getDataGridViewColumnNames());
                            cell.DataSource = list;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format(Resources.Resources.ErrorHappened, ex.Message));
                    return;
                }
            }
        }
    }
}
