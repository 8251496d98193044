/*
 * Runs the extension library inside the host program and checks what the dialogs write back. Each
 * test instance gets its own temporary folder, which holds the device list file and a fresh
 * registry root; both reach the host through environment variables. A script mixes UI actions,
 * driver messages and "?TEXT" waits that pace it against the host's output. The card
 * interpretation, short value and option extraction tests run in-process instead. Result and
 * Options turn a dialog's output into the saved value and its parsed options.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ExtentionLib;
using QuadeDor.jalrofen_run;
using Xunit;

// Jobs through the classes the host creates, run by the PluginHost program (the host UI); the driver's answers
// come as "msg" lines, the reader/scanner is the UCBioBSP stand-in (UCBIOBSP_DEVICES), HKLM a fresh Mono registry.
// A script line "?TEXT" waits until the host has printed TEXT.
public class ExtentionJobs : IDisposable
{
    /// <summary>
    /// S is the server's guid and T the terminal's; the options dictionary is keyed by them.
    /// </summary>
    const string S = "11111111-1111-1111-1111-111111111111", T = "22222222-2222-2222-2222-222222222222";
    /// <summary>
    /// Declares a server with no parent ("-") and a terminal under S. Their labels Srv and Term are
    /// what "ui mainTree" selects.
    /// </summary>
    const string Tree = "obj JALROFEN_SERVER " + S + " - Srv\nobj JALROFEN_TERMINAL " + T + " " + S + " Term\n";
    /// <summary>
    /// Passed as jalrofen_photo; the host then reports the saved photo as a Bitmap.
    /// </summary>
    const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC";
    /// <summary>
    /// xUnit makes a new instance for every test, so each test gets an empty folder and registry,
    /// and Dispose deletes both.
    /// </summary>
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ext048-" + Guid.NewGuid())).FullName;

    /// <summary>
    /// The first reader has serial 00123456 and holds print 2:whorl-a1 for the sensor to enroll;
    /// the second reader has neither.
    /// </summary>
    public ExtentionJobs() { Devices("0x16|FOH02|00123456|2:whorl-a1\n0x13|FOH02RF||\n"); }

    public void Dispose() { Directory.Delete(dir, true); }

    /// <summary>
    /// Takes effect on the next Host call, because each call starts a new process.
    /// </summary>
    void Devices(string lines) { File.WriteAllText(Path.Combine(dir, "dev.txt"), lines); }

    string Host(string script)
    {
        var psi = new ProcessStartInfo("mono", "PluginHost.exe ExtentionLib.dll")
            { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
        psi.EnvironmentVariables["UCBIOBSP_DEVICES"] = Path.Combine(dir, "dev.txt");
        psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(dir, "registry");
        var output = new StringBuilder();
        var p = Process.Start(psi);
        // Output arrives on another thread, so appends are locked.
        p.OutputDataReceived += (s, e) => { lock (output) output.Append(e.Data).Append('\n'); };
        p.BeginOutputReadLine();
        foreach (string line in script.Split('\n'))
            if (!line.StartsWith("?")) p.StandardInput.WriteLine(line);
            else for (int i = 0; i < 200 && !output.ToString().Contains(line.Substring(1)); i++) Thread.Sleep(100);
        p.StandardInput.Close();
        if (!p.WaitForExit(60000)) p.Kill();
        // The second, untimed wait lets the asynchronous output handlers deliver the last lines
        // before the text is returned.
        p.WaitForExit();
        return output.ToString();
    }

    /// <summary>
    /// Each print plus "\n" becomes ASCII bytes written as uppercase hex pairs, so "1:loop-b7"
    /// starts with 313A for "1:".
    /// </summary>
    static string Fir(params string[] prints) { return string.Concat(prints.SelectMany(x => Encoding.ASCII.GetBytes(x + "\n")).Select(b => b.ToString("X2"))); }

    static string Result(string output, string dialogResult = "OK")
    {
        // Single demands exactly one result line and throws if there is none or more than one.
        string line = output.Split('\n').Single(l => l.StartsWith("result "));
        Assert.StartsWith("result " + dialogResult + " ", line);
        // The saved value is what follows the last space, which is empty when the line ends in a
        // space.
        return line.Substring(line.LastIndexOf(' ') + 1);
    }

    static Dictionary<Guid, PersonOptions> Options(string value)
    {
        PersonOptionsExtractor.Extract(value, out var options);
        return options;
    }

    [Fact]
    public void FingerprintsAskTheCoreAndEnrollThePrintOnTheSensor()
    {
        // The core's reply carries stored print 1:loop-b7. The add button enrolls the sensor's
        // 2:whorl-a1, so both are saved in that order.
        string output = Host("process JALROFEN_SERVER 1 42\n?GET_PERSON_FINGERS\nmsg JALROFEN_SERVER|1|GET_PERSON_FINGERS|jalrofen_fingerprints<" +
            Fir("1:loop-b7") + ">\nui addFingerButton\nui okButton\n?param");
        Assert.Contains("event JALROFEN_SERVER|1|GET_PERSON_FINGERS|person_id<42>\n", output);
        Assert.Contains("param jalrofen_fingerprints " + Fir("1:loop-b7", "2:whorl-a1") + "\n", output);
    }

    [Fact]
    public void FingerprintsGivenAreNotAskedForAndRemoveClearsThem()
    {
        // With prints already given, no event asks the core for them, and the remove button saves
        // the parameter empty.
        string output = Host("set jalrofen_fingerprints " + Fir("2:whorl-a1") + "\nprocess JALROFEN_SERVER 1 42\nui removeFingersButton\nui okButton\n?param");
        Assert.DoesNotContain("event", output);
        Assert.Contains("process True\nparam jalrofen_fingerprints \n", output);
    }

    [Fact]
    public void FacesCaptureFillsTemplatesAndPhoto()
    {
        // The capture replaces only jalrofen_faces_pro with P1, so jalrofen_faces keeps F0 from
        // the reply.
        string output = Host("process JALROFEN_TERMINAL 7 42\n?GET_PERSON_FACES\nmsg JALROFEN_TERMINAL|7|GET_PERSON_FACES|jalrofen_faces<F0>,jalrofen_faces_pro<P0>\n" +
            "msg JALROFEN_TERMINAL|7|SESSION_ACCEPTED|\nui setFacesButton\n?CAPTURE_FACE\nmsg JALROFEN_TERMINAL|7|FACE_CAPTURED|jalrofen_faces_pro<P1>\n" +
            "msg JALROFEN_TERMINAL|7|PHOTO_CAPTURED|jalrofen_photo<" + Png + ">\nui okButton\n?service_photo");
        Assert.Contains("event JALROFEN_TERMINAL|7|GET_PERSON_FACES|person_id<42>\nreact JALROFEN_TERMINAL|7|CAPTURE_FACE|\n", output);
        Assert.Contains("param jalrofen_faces F0\nparam jalrofen_faces_pro P1\nparam service_photo System.Drawing.Bitmap\n", output);
    }

    [Fact]
    public void FacesStopIgnoresLateCapturesAndRemoveDropsData()
    {
        // The second press sends STOP_CAPTURE, so the capture and photo that arrive afterwards are
        // ignored and no photo is saved.
        string output = Host("process JALROFEN_TERMINAL 7 42\n?GET_PERSON_FACES\nmsg JALROFEN_TERMINAL|7|GET_PERSON_FACES|jalrofen_faces<F0>\n" +
            "msg JALROFEN_TERMINAL|7|SESSION_ACCEPTED|\nui setFacesButton\nui setFacesButton\n" +
            "?STOP_CAPTURE\nmsg JALROFEN_TERMINAL|7|FACE_CAPTURED|jalrofen_faces<F1>\nmsg JALROFEN_TERMINAL|7|PHOTO_CAPTURED|jalrofen_photo<" + Png + ">\n" +
            "ui removeFacesButton\nui okButton\n?param");
        Assert.Contains("react JALROFEN_TERMINAL|7|CAPTURE_FACE|\nreact JALROFEN_TERMINAL|7|STOP_CAPTURE|\n", output);
        Assert.Contains("process True\nparam jalrofen_faces \nparam jalrofen_faces_pro \n", output);
        Assert.DoesNotContain("service_photo", output);
    }

    [Fact]
    public void FacesReplyEnablesRemoveBeforeTheSession()
    {
        // Removing the pro templates leaves F0 in jalrofen_faces, even though no session was
        // started.
        string output = Host("process JALROFEN_TERMINAL 7 42\n?GET_PERSON_FACES\nmsg JALROFEN_TERMINAL|7|GET_PERSON_FACES|jalrofen_faces<F0>,jalrofen_faces_pro<P0>\n" +
            "ui removeFacesProButton\nui okButton\n?param");
        Assert.Contains("process True\nparam jalrofen_faces F0\nparam jalrofen_faces_pro \n", output);
    }

    [Fact]
    public void CardIsReadFromTheFirstReaderAsThreeHexBytes()
    {
        // From serial 00123456 the first three bytes give 001234.
        Assert.Contains("card 0 001234 \n", Host("read JALROFEN_SERVER 1\nui readCardButton\nui okButton\n?card"));
    }

    [Fact]
    public void CardIsReadFromTheChosenReader()
    {
        Devices("0x16|FOH02|00123456|\n0x13|FOH02RF|00ABCDEF|\n");
        // Reader index 1 has serial 00ABCDEF, giving 00ABCD.
        Assert.Contains("card 0 00ABCD \n", Host("read JALROFEN_SERVER 1\nui readerCombo 1\nui readCardButton\nui okButton\n?card"));
    }

    [Fact]
    public void ReaderOptionsAreKeptForTheNextRead()
    {
        // With the interpretation at index 7, serial 00 12 34 56 gives 18 (0x12) and 13398
        // (0x3456).
        Assert.Contains("card 18 13398 \n", Host("read JALROFEN_SERVER 1\nui interpretationCombo 7\nui beginReadOnOpenCheck 1\nui closeOnSuccessCheck 1\nui readCardButton\n?card"));
        Devices("0x13|FOH02RF|00123456|\n0x16|FOH02|00ABCDEF|\n");
        // The script has no UI lines: the saved read-on-open and close-on-success settings read
        // the new first reader, serial 00ABCDEF, giving 171 (0xAB) and 52719 (0xCDEF).
        Assert.Contains("card 171 52719 \n", Host("read JALROFEN_SERVER 1\n?card"));
    }

    [Fact]
    public void CardSerialInterpretations()
    {
        byte[] serial = { 0x01, 0x02, 0x03, 0x04 };
        // A HEX length of 7 exceeds the four serial bytes, so all four are used.
        Assert.Equal("010203", new HEXInterpretation(3).Convert(serial).CardCode);
        Assert.Equal("01020304", new HEXInterpretation(7).Convert(serial).CardCode);
        var w32 = new WiegandInterpretation(WiegandInterpretation.WiegandTypes.W32).Convert(serial);
        // 258 is 0x0102 and 772 is 0x0304.
        Assert.Equal(new[] { "258", "772" }, new[] { w32.Format, w32.CardCode });
        Assert.Equal("200772", new WiegandInterpretation(WiegandInterpretation.WiegandTypes.W26S).Convert(serial).CardCode);
        Assert.Throws<ArgumentOutOfRangeException>(() => new HEXInterpretation(9));
    }

    [Fact]
    public void ShortValueTellsConfiguredFromUnconfigured()
    {
        var ext = new ParamsExtention();
        // Any non-blank value reads as configured; whitespace alone reads as unconfigured.
        Assert.Equal("(Browse)...", ext.CreateShortStringValue("jalrofen_user_prms", "PEE+"));
        Assert.Equal("Unconfigured..", ext.CreateShortStringValue("jalrofen_user_prms", " "));
        Assert.Equal("", ext.CreateShortStringValue("other", "PEE+"));
        Assert.Null(ext.GetExtentionDialogForm("other", "", null));
    }

    [Fact]
    public void DialogWritesServerAndDeviceOptions()
    {
        // Security level index 7 is saved as level 8. The customized terminal takes IsAdmin and
        // the level from its server and adds its own blacklist and auth mode 13.
        string output = Host(Tree + "dialog jalrofen_user_prms\nui mainTree Srv\nui customizeCheck 1\nui isAdminCheck 1\nui securityLevelCombo 7\n" +
            "ui mainTree Term\nui customizeCheck 1\nui blacklistCheck 1\nui authModeCombo 13\nui applyButton\n?result");
        // The host's first output line names the root type of the tree it was given.
        Assert.StartsWith("tree JALROFEN_SERVER\n", output);
        var o = Options(Result(output));
        Assert.Equal(new object[] { true, false, 8, 0 }, new object[] { o[new Guid(S)].IsAdmin, o[new Guid(S)].Blacklist, o[new Guid(S)].SecurityLevel, o[new Guid(S)].AuthMode });
        Assert.Equal(new object[] { true, true, 8, 13 }, new object[] { o[new Guid(T)].IsAdmin, o[new Guid(T)].Blacklist, o[new Guid(T)].SecurityLevel, o[new Guid(T)].AuthMode });
    }

    [Fact]
    public void DeviceBackToItsServerAndCancelKeepsTheValue()
    {
        // First run: customizing the terminal with Identify off is saved.
        string stored = Result(Host(Tree + "dialog jalrofen_user_prms\nui mainTree Term\nui customizeCheck 1\nui identifyCheck 0\nui applyButton\n?result"));
        Assert.False(Options(stored)[new Guid(T)].Identify);
        // Unchecking customize drops the terminal, and with nothing else customized the saved
        // value parses to no entries.
        Assert.Empty(Options(Result(Host(Tree + "dialog jalrofen_user_prms " + stored + "\nui mainTree Term\nui customizeCheck 0\nui applyButton\n?result"))));
        // Cancel hands back the value the dialog was opened with, despite the edit.
        Assert.Equal(stored, Result(Host(Tree + "dialog jalrofen_user_prms " + stored + "\nui mainTree Term\nui identifyCheck 1\nui cancelButton\n?result"), "Cancel"));
    }

    [Fact]
    public void ExtractNormalisesOptions()
    {
        // The extractor turns level 12 into 5 and auth mode 30 into 0, keeps 3 and 25, reads
        // IsAdmin 'yes' as false and skips the entry whose guid is 'bad'.
        string xml = "<JalrofenExtRoot><Options guid='" + S + "' SecurityLevel='12' AuthMode='30' IsAdmin='yes' Identify='false'/><Options guid='bad'/>" +
            "<Options guid='" + T + "' SecurityLevel='3' AuthMode='25'/></JalrofenExtRoot>";
        var o = Options(Convert.ToBase64String(Encoding.Default.GetBytes(xml)));
        Assert.Equal(new object[] { 5, 0, false, false }, new object[] { o[new Guid(S)].SecurityLevel, o[new Guid(S)].AuthMode, o[new Guid(S)].IsAdmin, o[new Guid(S)].Identify });
        Assert.Equal(new object[] { 3, 25 }, new object[] { o[new Guid(T)].SecurityLevel, o[new Guid(T)].AuthMode });
        // A document without the expected root element yields an empty dictionary.
        Assert.Empty(Options(Convert.ToBase64String(Encoding.Default.GetBytes("<Other/>"))));
    }
}
