/*
 * Runs the card writing extension in the host process from a command script and compares its
 * printed lines, then checks the form's rules in process. Host points XDG_DATA_HOME at a
 * per-instance folder, so the user settings the extension saves land there and carry over between
 * two runs within one test. ExtentionFormRules builds the form on a CoreConnector that records
 * outgoing events in a StringWriter, and calls the hidden button's handler by reflection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ExtentionLib;
using PersonExtentions;
using WCLHidDevice.HID;
using Xunit;

// Jobs through ExtentionMain as the host's person editor runs it: the dialog in the PluginHost program (the host UI),
// the core's replies as "msg" lines, stubs/WCLHidDevice's simulated IM-1100U with a fresh card each run.
public class ExtentionJobs
{
    /// <summary>
    /// Open starts the reader job for person 7 and waits for the connected text. Counter42 is the
    /// core's reply with an empty card list and counter 42.
    /// </summary>
    const string Open = "read HUNDURE 1 7\ntext infoLabel Connected\n", Counter42 = "msg HUNDURE|1|UPDATE_COUNTER|USERS_CARD<|>,draromex_counter<42>\n";
    readonly string data = Path.Combine(Path.GetTempPath(), "023-" + Guid.NewGuid()); // the user's settings folder

    string Host(string script)
    {
        var start = new ProcessStartInfo("mono", "PluginHost.exe ExtentionLib.dll")
            { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
        // The settings path is taken from this variable, so every instance keeps its user.config
        // apart.
        start.EnvironmentVariables["XDG_DATA_HOME"] = data;
        var p = Process.Start(start);
        // The whole script is written before reading. Output is read to the end asynchronously so
        // that a full pipe cannot block the host while the test waits for its exit.
        p.StandardInput.Write(script);
        p.StandardInput.Close();
        var output = p.StandardOutput.ReadToEndAsync();
        if (!p.WaitForExit(60000)) p.Kill();
        // Both the exit and the end of output must come within the limits; otherwise the test
        // fails instead of returning partial output.
        Assert.True(p.HasExited && output.Wait(5000));
        return output.Result;
    }

    [Fact]
    public void HostOffersTheToolForHundureReaders()
    {
        var ext = new ExtentionMain();
        Assert.Equal(new object[] { "Hundure", false, false, false }, new object[] { ext.VisibleName, ext.IsCardWriter, ext.OnlyForExistedUsers, ext.IsNotifySessionStatus("HUNDURE") });
        Assert.Equal(new[] { "HUNDURE" }, ext.SuiatableReaders);
        Assert.NotNull(ext.ExtentionImage);
    }

    [Fact]
    public void NewCardGetsTheCounterWritten_DoneReturnsIt_AndSavesTheSettings()
    {
        // Counter 42 is written as the block 0000420000000000, and Done reports card 42. No
        // counter event is sent at that value.
        Assert.Equal("event HUNDURE|1|UPDATE_COUNTER|person_id<7>\ntext infoLabel Connected to IM-1100U\ntext infoLabel Card number: 42\n" +
            "text textBoxLog Connected to IM-1100U|Card block written: 0000420000000000\ntext textBoxDataR 0000420000000000\ncard H 42 \n",
            Host(Open + Counter42 + "text infoLabel 42\nui WriteCardBlockButton\ntext textBoxLog written\nui ReadCardButton\ntext textBoxDataR\nui DoneButton\n"));
        // The written block is saved under the settings folder.
        Assert.Contains("<value>0000420000000000</value>", File.ReadAllText(Directory.GetFiles(data, "user.config", SearchOption.AllDirectories)[0]));
        // In the second run the write box is restored from the settings. With counter 543001, Done
        // reports that card and sends the counter raised by one, 543002.
        string next = Host(Open + "text textBoxDataW\nmsg HUNDURE|1|UPDATE_COUNTER|USERS_CARD<>,draromex_counter<543001>\nui WriteCardBlockButton\nui DoneButton\n");
        Assert.Contains("text textBoxDataW 0000420000000000\n", next); // restored from the settings
        Assert.EndsWith("event HUNDURE|1|UPDATE_COUNTER|draromex_counter<543002>\ncard H 543001 \n", next);
    }

    [Fact]
    public void ExistingCardPickedFromTheListIsWritten_OnlyCancelCloses()
    {
        // List entry 2 logs a wrong code length, and entry 1 fills the write box with 0000777
        // padded to 16 characters. After that Done fails, and only Cancel closes, reporting no
        // card.
        string o = Host(Open + "msg HUNDURE|1|UPDATE_COUNTER|USERS_CARD< 34 56|5551234 777 12345678901>\nui UserCardsListBox 2\ntext textBoxLog length\n" +
            "ui UserCardsListBox 0\ntext UserCardsListBox\nui UserCardsListBox 1\ntext textBoxDataW 0000777\nui WriteCardBlockButton\ntext textBoxLog written\nui DoneButton\nui CancelButton\n");
        Assert.Contains("text infoLabel Connected to IM-1100U\ntext textBoxLog Connected to IM-1100U|Wrong code length|\ntext UserCardsListBox (0)5551234\n" +
            "text textBoxDataW 0000777000000000\ntext textBoxLog Connected to IM-1100U|Wrong code length|Card block written: 0000777000000000\nui DoneButton failed\ncard none\n", o);
    }

    [Fact]
    public void SectorKeyIsChangedFromTheOldKey_ThenOnlyTheNewOneLogsIn()
    {
        // The new key is first entered twice differently, then with the wrong length, then
        // correctly. Afterwards reading with the old key fails to log in, while reading with the
        // new key returns the block.
        string o = Host(Open + Counter42 + "ui WriteCardBlockButton\ntext textBoxLog written\nui ClearLogButton\nui textBoxOldPasC FFFFFFFFFFFF\nui textBoxNewPasC A1B2C3D4E5F6\n" +
            "ui textBoxNewPas2C 000000000000\nui ModifyPasswordButton\ntext textBoxLog\nui textBoxNewPas2C 0\nui ModifyPasswordButton\ntext textBoxLog 12\nui ClearLogButton\n" +
            "ui textBoxNewPas2C A1B2C3D4E5F6\nui ModifyPasswordButton\ntext textBoxLog\nui ReadCardButton\ntext infoLabel fail\nui textBoxPasR A1B2C3D4E5F6\nui ReadCardButton\ntext textBoxDataR\n");
        Assert.Contains("text textBoxLog The new keys differ|\ntext textBoxLog The new keys differ|A key must be 12 characters|\ntext textBoxLog New sector key written|\n" +
            "text infoLabel Sector login failed\ntext textBoxDataR 0000420000000000\n", o);
    }

    [Fact]
    public void WriteNeedsDataAndTheSectorKey()
    {
        // Writing without data logs "No data to write". With data but the key 000000000000, the
        // sector login fails.
        Assert.Contains("text textBoxLog Connected to IM-1100U|No data to write|\ntext infoLabel Sector login failed\n",
            Host(Open + "ui WriteCardButton\ntext textBoxLog data\n" + Counter42 + "ui textBoxPasW 000000000000\nui WriteCardButton\ntext infoLabel fail\n"));
    }
}

// The form as the host opens it, in-process: the hidden "Update card num" button and a missing reader.
public class ExtentionFormRules
{
    /// <summary>
    /// Collects the lines the connector sends to the core.
    /// </summary>
    readonly StringWriter events = new StringWriter();
    readonly PluginHost.CoreConnector core;
    public ExtentionFormRules() { core = new PluginHost.CoreConnector(events) { ReaderCoreType = "HUNDURE", ReaderCoreId = "1" }; }

    [Fact]
    public void UpdateRaisesTheCounter_ReportingItAbove543000()
    {
        using (var f = new MainExtentionForm(new ExtentionData { CoreConnector = core }))
        {
            // Reading Handle creates the window handle without showing the form.
            IntPtr handle = f.Handle;
            MethodInfo update = typeof(MainExtentionForm).GetMethod("onUpdateButton", BindingFlags.NonPublic | BindingFlags.Instance);
            // Counter 5 becomes 6 with no event. Counter 543000 becomes 543001, and that value is
            // sent to the core.
            core.CoreMessage("HUNDURE|1|UPDATE_COUNTER|draromex_counter<5>");
            update.Invoke(f, new object[] { null, EventArgs.Empty });
            Assert.Equal(6, f.Counter);
            Assert.Equal("", events.ToString());
            core.CoreMessage("HUNDURE|1|UPDATE_COUNTER|draromex_counter<543000>");
            update.Invoke(f, new object[] { null, EventArgs.Empty });
            Assert.Equal("event HUNDURE|1|UPDATE_COUNTER|draromex_counter<543001>\n", events.ToString());
        }
    }

    [Fact]
    public void MissingReaderIsReported_AndTheCoreIsNotAsked()
    {
        // Attached is static and shared with other tests, so it is set back in finally.
        Im1100UReader.Attached = false;
        try
        {
            using (var f = new MainExtentionForm(new ExtentionData { CoreConnector = core, PersonId = "7" }))
            {
                f.Show();
                Assert.Equal("Connection to IM-1100U failed. Reconnect the reader.", f.Controls.Find("infoLabel", true)[0].Text);
                Assert.False(f.Controls.Find("WriteCardBlockButton", true)[0].Enabled);
                Assert.Equal("", events.ToString());
            }
        }
        finally { Im1100UReader.Attached = true; }
    }
}
