/*
 * Sets up one per-class environment in a fresh temp folder that also serves as INTELLECT_ROOT. It
 * holds a SQLite host database with persons, departments and levels, a source database served over
 * TCP by the shared SQL server helper, a CSV file and an xlsx file. The handler is then started by
 * an INIT with the host connection string, which creates the form on its own thread. Reflection
 * helpers reach private fields and run the form's handlers on that thread, answering the dialogs
 * they open and capturing message-box text. Dispose releases the handler, stops the server and
 * deletes the folder. Tests never run in parallel, because INTELLECT_ROOT and the form are
 * process-wide.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DbImport2.DbImport2Run;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using ITV.Misc;
using Microsoft.Data.Sqlite;
using Tests.Shared;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The tool as the core starts it (INIT with the host DB), with made sources: SQL Server stand-in, xlsx, csv.</summary>
public sealed class Tool : IDisposable
{
    /// <summary>
    /// A fresh GUID per fixture keeps the files of different fixtures apart.
    /// </summary>
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "dbimport2-" + Guid.NewGuid().ToString("N"));
    public readonly CollectingSender Core = new CollectingSender();
    public readonly SharpHandlers.IntellectMessageHandler Handler;
    public readonly MainForm Form;
    public readonly byte[] Jpeg;
    public readonly int SqlPort;
    readonly TcpListener _sql;

    public Tool()
    {
        Directory.CreateDirectory(Dir);
        // Environment-wide: the import writes photos under Bmp/Person in this folder.
        Environment.SetEnvironmentVariable("INTELLECT_ROOT", Dir);
        // A 4x4 bitmap encoded as JPEG serves as the only photo, both in src.db and in p1.jpg.
        using (var ms = new MemoryStream()) using (var b = new Bitmap(4, 4)) { b.Save(ms, ImageFormat.Jpeg); Jpeg = ms.ToArray(); }
        File.WriteAllBytes(P("p1.jpg"), Jpeg);
        // The tables have no column types and every value is text. Person ids up to 2, department
        // id 1 and level ids 1 and 2 decide which ids new objects get.
        Db("host.db", "create table OBJ_PERSON(id, external_id, card, facility_code); create table OBJ_DEPARTMENT(id, external_id, name, parent_id);" +
            "create table OBJ_LEVEL(id, name); insert into OBJ_PERSON values('1','P9','1000','12'),('2','P8','','');" +
            "insert into OBJ_DEPARTMENT values('1','D0','Head office',''); insert into OBJ_LEVEL values('1','Office'),('2','Warehouse')");
        // $p is bound to the JPEG bytes by Db.
        Db("src.db", "create table staff(ext_id text, name text, card text, photo blob); insert into staff values('P1','Ivanov','3001',$p)");
        // Port 0 lets the system pick a free port, which is read back from the listener.
        _sql = SqlServer.Server.Start(0, P("src.db"));
        SqlPort = ((IPEndPoint)_sql.LocalEndpoint).Port;
        // The CSV is UTF-16 and has a blank second line. The second person has no photo path, and
        // the third row's person P9 and department D0 already exist in host.db.
        File.WriteAllText(P("staff.csv"), "P1;Ivanov;Ivan;3001;12;Security;D1;D5;" + P("p1.jpg") + ";Да\r\n\r\nP2;Petrova;Anna;1000;12;Security;D1;D5;;Нет\r\n" +
            "P9;Guard;Old;2000;12;Head office;D0;;;\r\n", Encoding.Unicode);
        Xlsx(P("staff.xlsx"));
        // The sender is set before INIT, so everything from INIT on is collected.
        Handler = new Handler("1") { MessageSender = Core };
        Send("DB_IMPORT2|1|INIT|conn_string<" + Convert.ToBase64String(Encoding.Default.GetBytes("Driver=SQLite3;Database=" + P("host.db"))) + ">");
        // The INIT above created the form, and it is reached through the handler's private fields.
        Form = (MainForm)Field(Field(Handler, "_dialog"), "_form");
    }

    public void Dispose()
    {
        Handler.Release();
        _sql.Stop();
        // IOException from files still in use is ignored.
        try { Directory.Delete(Dir, true); } catch (IOException) { }
    }

    public string P(string name) { return Path.Combine(Dir, name); }

    public void Send(string text) { Msg m = new Msg(text); Handler.OnMessage(ref m); }

    /// <summary>
    /// Every script gets $p, defaulting to the JPEG, whether or not it refers to it.
    /// </summary>
    void Db(string file, string sql, object photo = null)
    {
        using (var c = new SqliteConnection("Data Source=" + P(file)))
        using (var cmd = new SqliteCommand(sql, c))
        {
            c.Open();
            cmd.Parameters.AddWithValue("$p", photo ?? Jpeg);
            cmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Writes one sheet, Staff, with A1 as shared string 0, C1 as 3001 and AB1 as 12, leaving B and
    /// D through AA empty.
    /// </summary>
    static void Xlsx(string path)
    {
        using (var doc = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook))
        {
            var wb = doc.AddWorkbookPart();
            wb.Workbook = new Workbook();
            var ws = wb.AddNewPart<WorksheetPart>();
            wb.AddNewPart<SharedStringTablePart>().SharedStringTable = new SharedStringTable(new SharedStringItem(new Text("Ivanov")));
            ws.Worksheet = new Worksheet(new SheetData(new Row(new Cell { CellReference = "A1", DataType = CellValues.SharedString, CellValue = new CellValue("0") },
                new Cell { CellReference = "C1", CellValue = new CellValue("3001") }, new Cell { CellReference = "AB1", CellValue = new CellValue("12") })));
            wb.Workbook.AppendChild(new Sheets(new Sheet { Id = wb.GetIdOfPart(ws), SheetId = 1, Name = "Staff" }));
        }
    }

    /// <summary>
    /// Walks up the base types because a non-public field declared on a base class is not found
    /// through the derived type. Throws MissingFieldException when no level has the field.
    /// </summary>
    public static object Field(object o, string name)
    {
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (f != null) return f.GetValue(o);
        }
        throw new MissingFieldException(name);
    }

    /// <summary>
    /// Invoke runs the function on the form's thread and blocks until it returns.
    /// </summary>
    public T UI<T>(Func<T> f) { return (T)Form.Invoke(f); }
    public void UI(Action a) { Form.Invoke(a); }
    public T Ctl<T>(string name) { return (T)Field(Form, name); }

    /// <summary>Runs a handler of the form on its thread as a click does; a dialog it opens gets <paramref name="answer"/>,
    /// a message box is read and closed. Returns the message box text (null when none came).</summary>
    public string Click(string handler, Action<Form> answer = null, EventArgs args = null)
    {
        Exception error = null;
        // The handlers are private instance methods taking a sender and EventArgs.
        MethodInfo m = typeof(MainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
        // BeginInvoke leaves this thread free to poll for dialogs. Invoke would wait for the
        // handler, which itself waits for its modal dialog to close.
        IAsyncResult done = Form.BeginInvoke(new Action(() =>
        {
            // Reflection wraps exceptions, so the inner one is kept and rethrown on the test
            // thread.
            try { m.Invoke(Form, new object[] { Form, args ?? EventArgs.Empty }); } catch (TargetInvocationException e) { error = e.InnerException; }
        }));
        string text = null;
        // At most 600 polls of 50 ms each, which is 30 seconds.
        for (int i = 0; i < 600 && !done.IsCompleted; i++)
        {
            Thread.Sleep(50);
            Form dialog;
            // Enumerating OpenForms can throw while the form thread changes the collection, so
            // that round is skipped. WaitForm is never answered or closed.
            try { dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && !(f is WaitForm)); }
            catch (InvalidOperationException) { continue; }
            if (dialog == null) continue;
            // A message box is recognized by its form type name, and its text is read from a
            // private field. A later message box overwrites the text.
            if (dialog.GetType().Name == "MessageBoxForm") text = (string)Field(dialog, "msgbox_text");
            // Until a message box has been read, other dialogs get the answer if one is given.
            // Once a text has been read, or with no answer, each dialog is closed.
            dialog.Invoke(new Action(() => { if (text == null && answer != null) answer(dialog); else dialog.Close(); }));
        }
        // Fails when the handler is still running after the 30 seconds.
        Assert.True(done.IsCompleted, handler + " did not finish");
        if (error != null) throw error;
        return text;
    }

    /// <summary>Calls a handler of the form on its thread.</summary>
    public void Call(string handler, EventArgs e)
    {
        // The sender is passed as null, and the call blocks until the handler returns.
        UI(() => typeof(MainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, new object[] { null, e }));
    }

    /// <summary>Picks a rule as the user does: the cell's list is filled on edit, then an entry is chosen.</summary>
    public void Rule(bool persons, int row, string value)
    {
        // BeginEdit fills the cell's combo list, so the value below is set only after its entry
        // exists.
        Call(persons ? "rulesGridView_CellBeginEdit" : "rulesDepartmentsGridView_CellBeginEdit", new DataGridViewCellCancelEventArgs(1, row));
        UI(() => Ctl<DataGridView>(persons ? "rulesPersonsGridView" : "rulesDepartmentsGridView")[1, row].Value = value);
    }

    public string[] Row(int row)
    {
        // Null cells stay null, and every other value becomes its ToString.
        return UI(() => Ctl<DataGridView>("dataGridView").Rows[row].Cells.Cast<DataGridViewCell>().Select(c => c.Value == null ? null : c.Value.ToString()).ToArray());
    }

    /// <summary>Loads the csv and maps the rules: persons by column, departments with a parent column, level Warehouse.</summary>
    public void LoadCsvAndRules()
    {
        UI(() =>
        {
            Ctl<TabControl>("tabControlSource").SelectedIndex = (int)TabIdx.Csv;
            Ctl<TextBox>("tbCsvFilePath").Text = P("staff.csv");
            Ctl<TextBox>("tbCsvDelimiter").Text = ";";
        });
        Assert.Null(Click("btnReceiveData_Click"));
        // Zip pairs grid rows with 1-based CSV columns, for example row 0 with column 1 (the
        // external id) and row 16 with column 9 (the photo path).
        foreach (var r in new[] { 0, 1, 2, 4, 5, 8, 16 }.Zip(new[] { 1, 2, 3, 4, 5, 10, 9 }, (row, col) => new { row, col }))
            Rule(true, r.row, "Колонка " + r.col);
        Rule(true, 7, "Warehouse");
        // Department rows 0, 1 and 2 take CSV columns 6, 7 and 8.
        for (int row = 0; row < 3; row++) Rule(false, row, "Колонка " + (row + 6));
    }

    /// <summary>Answers the duplicate-card dialog with the given choice.</summary>
    public static Action<Form> Duplicate(string choice)
    {
        // Checks the given radio button by its field name, then presses select to close the
        // dialog.
        return f =>
        {
            ((RadioButton)Field(f, choice)).Checked = true;
            ((Button)Field(f, "buttonSelect")).PerformClick();
        };
    }
}
