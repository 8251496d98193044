/*
 * Each test drives the import form through the shared fixture, as the core and a user would. Core
 * messages go into the handler, private click handlers run on the form's own thread, and dialogs
 * and message boxes are answered or read. Results are checked through the grid, the files on disk
 * and the messages collected by the sender. The fixture and its form live for the whole class, so
 * a test that changes the connection string, a tab mode or the visibility puts it back before it
 * ends.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DbImport2.DbImport2Run;
using ITV.Misc;
using Xunit;

// Jobs as the core starts the tool (Handler from INIT) and as the user clicks its form; messages come out of the sender.
public class DbImportJobs : IClassFixture<Tool>
{
    /// <summary>
    /// One fixture instance is shared by every test in the class, so grid rules, the selected tab
    /// and the host connection all carry over from test to test.
    /// </summary>
    readonly Tool t;

    /// <summary>
    /// xUnit builds a new class instance for each test, so this clear runs before every test and
    /// Sent holds only that test's messages.
    /// </summary>
    public DbImportJobs(Tool tool) { t = tool; t.Core.Clear(); }

    /// <summary>
    /// Keeps only messages addressed to the core with the given action, in the order they were
    /// sent.
    /// </summary>
    Msg[] Sent(string action) { return t.Core.Sent.Where(m => m.SourceType == "CORE" && m.Action == action).ToArray(); }

    /// <summary>
    /// Drops started_at, card_date and begin, whose values change from run to run. The remaining
    /// key=value pairs keep their message order, so whole lists can be compared as literals.
    /// </summary>
    static string Params(Msg m) { return string.Join(",", m.Where(p => p.Key != "started_at" && p.Key != "card_date" && p.Key != "begin").Select(p => p.Key + "=" + p.Value)); }

    [Fact]
    public void Init_DecodesHostConnString_SecondInitKeepsTheForm()
    {
        // The fixture's INIT carried this string Base64-encoded through Encoding.Default, and the
        // form shows it decoded.
        Assert.Equal("Driver=SQLite3;Database=" + t.P("host.db"), t.Form.ConnString);
        t.Send("DB_IMPORT2|1|INIT|conn_string<" + Convert.ToBase64String(System.Text.Encoding.Default.GetBytes("x")) + ">");
        // A second INIT reuses the existing form instance and only updates its connection string.
        Assert.Same(t.Form, Tool.Field(Tool.Field(t.Handler, "_dialog"), "_form"));
        Assert.Equal("x", t.Form.ConnString);
        // Restores host.db so later tests in the class read the host tables again.
        t.Send("DB_IMPORT2|1|INIT|conn_string<" + Convert.ToBase64String(System.Text.Encoding.Default.GetBytes("Driver=SQLite3;Database=" + t.P("host.db"))) + ">");
    }

    [Fact]
    public void Activate_Shows_DeactivateAndDisableObj_Hide()
    {
        // Each hiding message is tested after ACTIVATE has shown the form again, so neither result
        // depends on the other.
        foreach (string hide in new[] { "DEACTIVATE", "DISABLE_OBJ" })
        {
            t.Send("DB_IMPORT2|1|ACTIVATE|");
            // Visible is read through UI because the form lives on its own thread.
            Assert.True(t.UI(() => t.Form.Visible));
            t.Send("DB_IMPORT2|1|" + hide + "|");
            Assert.False(t.UI(() => t.Form.Visible));
        }
    }

    [Fact]
    public void Release_EndsTheFormThread()
    {
        // A separate handler with id 2 and no sender, so releasing it leaves the fixture's form
        // running.
        var h = new Handler("2");
        // An empty conn_string still starts the dialog and its thread.
        Msg m = new Msg("DB_IMPORT2|2|INIT|conn_string<>");
        h.OnMessage(ref m);
        // The thread is taken before Release, so the test can still watch it afterwards.
        var thread = (Thread)Tool.Field(Tool.Field(h, "_dialog"), "_thread");
        h.Release();
        // Join returns false if the thread is still alive after 5 seconds.
        Assert.True(thread.Join(5000));
    }

    [Fact]
    public void ReceiveSqlServer_ListsTablesThenReadsRowsAndPhotoBlob()
    {
        // The selected tab decides which source btnReceiveData reads.
        t.UI(() => t.Ctl<TabControl>("tabControlSource").SelectedIndex = (int)TabIdx.SqlServerDatabase);
        // The connection dialog has exactly one TextBox, so Single finds it. OK closes the dialog,
        // and null means no message box appeared.
        Assert.Null(t.Click("btnSelectConString_Click", f => { f.Controls.OfType<TextBox>().Single().Text = "Data Source=127.0.0.1," + t.SqlPort + ";User ID=sa;Password=pw"; f.DialogResult = DialogResult.OK; }));
        // Choosing the connection filled the table list from the served src.db, which holds the
        // staff table.
        t.UI(() => t.Ctl<ComboBox>("cbDatabaseTable").SelectedItem = "staff");
        Assert.Null(t.Click("btnReceiveData_Click"));
        // The blob column is shown as text carrying its length in bytes, not as the bytes
        // themselves.
        Assert.Equal(new[] { "P1", "Ivanov", "3001", "Поле photo, размером " + t.Jpeg.Length }, t.Row(0));
        var folder = (DirectoryInfo)Tool.Field(Tool.Field(t.Form, "_photoFolder"), "_directory");
        // The photo file holds the source JPEG bytes unchanged, even though its name ends in .bmp.
        Assert.Equal(t.Jpeg, File.ReadAllBytes(Path.Combine(folder.FullName, "3_0.bmp")));
    }

    [Fact]
    public void ReceiveExcel_ChosenFileGivesSheets_CellsLandInTheirColumns()
    {
        t.UI(() => t.Ctl<TabControl>("tabControlSource").SelectedIndex = (int)TabIdx.Excel);
        t.Click("btnSelectExcelFilePath_Click", f =>
        {
            // The passed form's private owner field holds the file dialog object, and its private
            // name combo box and open button are driven directly.
            object dialog = Tool.Field(f, "owner");
            var fileName = (ComboBox)Tool.Field(dialog, "fileNameComboBox");
            var open = (Button)Tool.Field(dialog, "openSaveButton");
            // Into the folder first, as a user does: the dialog opens in the folder it remembers, which may be gone.
            fileName.Text = t.Dir;
            open.PerformClick();
            fileName.Text = t.P("staff.xlsx");
            open.PerformClick();
        });
        // Tool.Xlsx writes a single sheet named Staff.
        Assert.Equal(new object[] { "Staff" }, t.UI(() => t.Ctl<ComboBox>("cbSheetNames").Items.Cast<object>().ToArray()));
        t.UI(() => t.Ctl<ComboBox>("cbSheetNames").SelectedIndex = 0);
        Assert.Null(t.Click("btnReceiveData_Click"));
        // Cells land by their column letter: A1 in column 0, C1 in column 2, and AB1 in column 27.
        // That leaves B and the 24 columns D through AA empty, 28 cells in all.
        Assert.Equal(new[] { "Ivanov", "", "3001" }.Concat(Enumerable.Repeat("", 24)).Concat(new[] { "12" }), t.Row(0));
    }

    [Fact]
    public void ReceiveCsv_FileWithoutRows_LoadsAnEmptyGrid()
    {
        // The file holds only a line break, written in UTF-16.
        File.WriteAllText(t.P("empty.csv"), "\r\n", System.Text.Encoding.Unicode);
        t.UI(() =>
        {
            t.Ctl<TabControl>("tabControlSource").SelectedIndex = (int)TabIdx.Csv;
            t.Ctl<TextBox>("tbCsvFilePath").Text = t.P("empty.csv");
            t.Ctl<TextBox>("tbCsvDelimiter").Text = ";";
        });
        Assert.Null(t.Click("btnReceiveData_Click"));
        // With no line to take columns from, the grid gets no columns at all.
        Assert.Equal(0, t.UI(() => t.Ctl<DataGridView>("dataGridView").ColumnCount));
    }

    [Fact]
    public void LevelRule_ListsHostLevelsAndTheTwoSpecialEntries()
    {
        // Persons grid row 7 is the level rule (LoadCsvAndRules sets it to Warehouse).
        t.Rule(true, 7, "Office");
        var cell = t.UI(() => (DataGridViewComboBoxCell)t.Ctl<DataGridView>("rulesPersonsGridView")[1, 7]);
        // The host levels come first, in OBJ_LEVEL insertion order, followed by the two fixed
        // entries.
        Assert.Equal(new[] { "Office", "Warehouse", "В доступе разрешено", "В доступе отказано" }, t.UI(() => ((System.Collections.IEnumerable)cell.DataSource).Cast<string>().ToArray()));
    }

    [Fact]
    public void LevelRule_HostWithoutLevels_ShowsTheError()
    {
        // The fixture never writes empty.db, so that database has no OBJ_LEVEL table.
        t.Send("DB_IMPORT2|1|INIT|conn_string<" + Convert.ToBase64String(System.Text.Encoding.Default.GetBytes("Driver=SQLite3;Database=" + t.P("empty.db"))) + ">");
        // CellBeginEdit runs through Click so that the error's message box is captured.
        string text = t.Click("rulesGridView_CellBeginEdit", null, new DataGridViewCellCancelEventArgs(1, 7));
        // The host connection is restored before the asserts, so a failing assert cannot leave the
        // shared form on empty.db.
        t.Send("DB_IMPORT2|1|INIT|conn_string<" + Convert.ToBase64String(System.Text.Encoding.Default.GetBytes("Driver=SQLite3;Database=" + t.P("host.db"))) + ">");
        // The expected prefix has two spaces after the colon.
        Assert.StartsWith("Произошла ошибка:  ", text);
        Assert.Contains("OBJ_LEVEL", text);
    }

    [Fact]
    public void Import_CreatesDepartmentTreeThenPersons_DuplicateCardWrittenEmpty()
    {
        t.LoadCsvAndRules();
        // The second CSV row's card 1000 already belongs to a host person. The duplicate dialog is
        // answered with the write-empty choice, and the success text reports two records.
        Assert.Equal("Загрузка завершена успешно.\nЗагружено записей: 2", t.Click("btnImport_Click", Tool.Duplicate("RadioButtonWriteEmpty")));
        // Parent department D5 is created before D1, which uses it as owner_id. New ids follow the
        // host's highest ids: departments start at 2 after 1, persons at 3 after 2. Column 10's
        // two values map to is_locked 1 and 0, and the second person has no card param.
        Assert.Equal(new[] { "name=D5,external_id=D5,owner_id=,objtype=DEPARTMENT,objid=2,parent_id=", "name=Security,external_id=D1,owner_id=2,objtype=DEPARTMENT,objid=3,parent_id=",
            "name=Ivanov,card=3001,facility_code=12,level_id=2,is_locked=1,external_id=P1,surname=Ivan,objtype=PERSON,objid=3,parent_id=3",
            "name=Petrova,level_id=2,is_locked=0,external_id=P2,surname=Anna,objtype=PERSON,objid=4,parent_id=3" }, Sent("CREATE_OBJECT").Select(Params));
        // The photo is copied to Bmp/Person/<objid>.bmp under INTELLECT_ROOT, and only its first
        // three bytes are compared.
        Assert.Equal(t.Jpeg.Take(3), File.ReadAllBytes(t.P("Bmp/Person/3.bmp")).Take(3));
    }

    [Fact]
    public void Rollback_DeletesPersonsThenDepartmentsOfTheLastImport()
    {
        t.LoadCsvAndRules();
        t.Click("btnImport_Click", Tool.Duplicate("RadioButtonWriteAsIs"));
        // The rollback message reports the two deleted records.
        Assert.Equal("Последняя загрузка была откачена.\nКоличество удалённых записей: 2", t.Click("btnRollback_Click"));
        // Persons are deleted before departments, each group in id order.
        Assert.Equal(new[] { "PERSON 3", "PERSON 4", "DEPARTMENT 2", "DEPARTMENT 3" }, Sent("DELETE_OBJECT").Select(m => m.GetParam("objtype") + " " + m.GetParam("objid")));
    }

    [Fact]
    public void Close_HidesToTray_DoubleClickRestores()
    {
        t.Send("DB_IMPORT2|1|ACTIVATE|");
        // Close does not end the form; it only hides it while the tray icon appears.
        t.UI(() => t.Form.Close());
        Assert.False(t.UI(() => t.Form.Visible));
        Assert.True(t.UI(() => t.Ctl<NotifyIcon>("notifyIcon").Visible));
        // Call passes a null sender, with a left-button double click.
        t.Call("notifyIcon_MouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        Assert.True(t.UI(() => t.Form.Visible && !t.Ctl<NotifyIcon>("notifyIcon").Visible));
        // Hides the form again so later tests start with it hidden.
        t.Send("DB_IMPORT2|1|DEACTIVATE|");
    }

    [Theory]
    [InlineData("В доступе разрешено", "*")]
    [InlineData("В доступе отказано", "-")]
    public void Import_SpecialLevelEntries_GiveStarOrDash(string level, string id)
    {
        t.LoadCsvAndRules();
        // Overrides the Warehouse rule set by LoadCsvAndRules.
        t.Rule(true, 7, level);
        t.Click("btnImport_Click", Tool.Duplicate("RadioButtonWriteAsIs"));
        Assert.All(Sent("CREATE_OBJECT").Where(m => m.GetParam("objtype") == "PERSON"), m => Assert.Equal(id, m.GetParam("level_id")));
    }

    [Fact]
    public void Import_DuplicateCardStop_SendsNothing()
    {
        t.LoadCsvAndRules();
        // The stop choice ends the import with no message box and nothing sent to the core.
        Assert.Null(t.Click("btnImport_Click", Tool.Duplicate("RadioButtonStop")));
        Assert.Empty(t.Core.Sent);
    }

    [Fact]
    public void Import_WithoutNameOrDepartmentRule_IsRefused()
    {
        t.LoadCsvAndRules();
        // Clearing the name rule, row 1, gets a refusal about the user name.
        t.Rule(true, 1, null);
        Assert.StartsWith("Имя пользователя.", t.Click("btnImport_Click"));
        // With the department rule, row 0, also cleared, the refusal is now about the department,
        // so that check comes before the name check.
        t.Rule(false, 0, null);
        Assert.StartsWith("Id департамента для пользователя по имени", t.Click("btnImport_Click"));
        Assert.Empty(t.Core.Sent);
    }

    [Fact]
    public void Receive_MissingInputOrFailedRead_ShowsMessage()
    {
        t.UI(() =>
        {
            t.Ctl<TabControl>("tabControlSource").SelectedIndex = (int)TabIdx.Csv;
            t.Ctl<TextBox>("tbCsvFilePath").Text = "";
        });
        // An empty path is rejected before any read is attempted.
        Assert.Equal("Не указан файл CSV", t.Click("btnReceiveData_Click"));
        t.UI(() => { t.Ctl<TextBox>("tbCsvFilePath").Text = t.P("none.csv"); t.Ctl<TextBox>("tbCsvDelimiter").Text = ";"; });
        // A file that does not exist gives the generic read-failure text.
        Assert.Equal("Произошла ошибка №:  Не удалось прочитать данные из файла CSV", t.Click("btnReceiveData_Click"));
        t.UI(() =>
        {
            t.Ctl<TabControl>("tabControlSource").SelectedIndex = (int)TabIdx.SqlServerDatabase;
            t.Ctl<TextBox>("tbSqlServerConString").Text = "Data Source=127.0.0.1," + t.SqlPort + ";User ID=sa;Password=pw";
            t.Ctl<RadioButton>("rbSqlSelect").Checked = true;
            t.Ctl<TextBox>("tbSqlSelectQuery").Text = "select * from nosuch";
        });
        // A query on a table that does not exist gives the source-failure text.
        Assert.Equal("Произошла ошибка №:  Не удалось получить данные из источника", t.Click("btnReceiveData_Click"));
        // Switches back to table-name mode so later SQL Server tests pick a table.
        t.UI(() => t.Ctl<RadioButton>("rbTableName").Checked = true);
    }
}
