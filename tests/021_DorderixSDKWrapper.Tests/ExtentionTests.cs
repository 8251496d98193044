/*
 * Drives the extension library end to end through a separate host process. Each test writes a
 * script of commands to the host's standard input and asserts on the lines the host prints to
 * standard output, such as event, react, param, text, cards and process lines. Host starts the
 * process, sends the script lines in order and polls the collected output at each "?" wait marker.
 * Param and Fingers read one named parameter back out of that output, and Packed builds a stored
 * fingerprint to hand in. Sensor writes a small PNG into the per-test temp folder, and its path
 * reaches the host through an environment variable.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using DorderixSDKWrapper;
using ExtentionLib.FingerprintsCapture;
using QuadeDor;
using Xunit;

// Jobs through the classes the host creates, run by the PluginHost program (the host UI); the driver's answers come as
// "msg" lines, the USB fingerprint enroller is the FPModule stand-in (FPMODULE_SENSOR). A line "?TEXT" waits for TEXT.
public class ExtentionJobs : IDisposable
{
    /// <summary>
    /// Fp is the "type|id|" prefix that every driver message for the door with id 5 starts with.
    /// The same 5 is given on the process line so that the replies belong to that door. Png is only
    /// passed through as the face_pic value.
    /// </summary>
    const string Fp = "HIKVISION_K1T605XF_DOOR|5|", Png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC";
    /// <summary>
    /// The key&lt;value&gt; pairs appended to SESSION_FINGER_DATA. Its face_cd_hw_serial value SN1
    /// is what the fingerprint test reads back as DeviceInfo.Serial.
    /// </summary>
    const string Device = "face_cd_core_type<HIKVISION_K1T605XF_READER>,face_cd_core_id<1>,face_cd_core_name<Reader 1>," +
        "face_cd_core_guid<11111111-1111-1111-1111-111111111111>,face_cd_hw_type<DS-K1T605>,face_cd_hw_serial<SN1>";
    /// <summary>
    /// xUnit creates one instance per test, so every test gets its own GUID-named folder. It is
    /// created during field initialization, before any test body runs.
    /// </summary>
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ext021-" + Guid.NewGuid())).FullName;

    /// <summary>
    /// CreateDirectory does nothing when the folder already exists, so repeated runs from the same
    /// binaries folder do not fail here.
    /// </summary>
    public ExtentionJobs() { Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HikvisionACS")); }

    /// <summary>
    /// The recursive delete also removes the sensor PNG written by Sensor.
    /// </summary>
    public void Dispose() { Directory.Delete(dir, true); }

    /// <summary>
    /// Runs one host session and returns all of its output, one '\n'-terminated entry per line. A
    /// line starting with "?" is not sent. Instead the loop polls every 100 ms, up to 200 times
    /// (about 20 s), until the output so far contains the rest of that line. A wait that times out
    /// simply moves on, so the later assert fails rather than the test hanging.
    /// </summary>
    string Host(string script, string sensor = null)
    {
        var psi = new ProcessStartInfo("mono", "PluginHost.exe ExtentionLib.dll")
            { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
        // ProcessStartInfo copies the current environment, so without a sensor path the variable
        // keeps whatever value the test process had.
        if (sensor != null) psi.EnvironmentVariables["FPMODULE_SENSOR"] = sensor;
        var output = new StringBuilder();
        var p = Process.Start(psi);
        // Output events arrive on another thread, so appends are made under a lock on the builder.
        // The '\n' added back lets tests match several lines in sequence.
        p.OutputDataReceived += (s, e) => { lock (output) output.Append(e.Data).Append('\n'); };
        // Asynchronous reading starts before any input is written, so that the "?" waits can see
        // replies as they arrive.
        p.BeginOutputReadLine();
        foreach (string line in script.Split('\n'))
            if (!line.StartsWith("?")) p.StandardInput.WriteLine(line);
            else for (int i = 0; i < 200 && !output.ToString().Contains(line.Substring(1)); i++) Thread.Sleep(100);
        // Closing standard input ends the script. The host then gets up to 60 s before it is
        // killed.
        p.StandardInput.Close();
        if (!p.WaitForExit(60000)) p.Kill();
        // The wait without a timeout also waits until the redirected output reaches its end, so
        // the returned text includes the last lines.
        p.WaitForExit();
        return output.ToString();
    }

    /// <summary>
    /// Finds the single line "param NAME VALUE" and returns VALUE. The prefix is "param " (6
    /// characters) plus the name plus one space, hence Length + 7; for "dorderix_fingers" (16
    /// characters) that skips 23. Single throws when the parameter was printed zero times or more
    /// than once.
    /// </summary>
    static string Param(string output, string name) { return output.Split('\n').Single(l => l.StartsWith("param " + name + " ")).Substring(name.Length + 7); }

    /// <summary>
    /// Parses the packed dorderix_fingers parameter into a map keyed by finger number, and fails
    /// the test if the text does not parse.
    /// </summary>
    static Dictionary<byte, FingerprintOption> Fingers(string output)
    {
        Assert.True(FingerprintOption.TryParseOptions(Param(output, "dorderix_fingers"), out var fingers));
        return fingers;
    }

    /// <summary>
    /// Packs one stored finger under the given number, with a one-byte template. Tests hand it in
    /// as a print the person already has.
    /// </summary>
    static string Packed(byte finger) { return FingerprintOption.PackOptions(new Dictionary<byte, FingerprintOption> { { finger, new FingerprintOption(new byte[] { 9 }, 50, 1, finger, DateTime.Now, null) } }); }

    /// <summary>
    /// Writes a 32x32 PNG and returns its path for FPMODULE_SENSOR. With ridges, columns alternate
    /// in pairs (x / 2 % 2: columns 0-1 black, 2-3 white, and so on). Without ridges the image is
    /// all white, which the error test expects to fail enrollment.
    /// </summary>
    string Sensor(bool ridges)
    {
        string path = Path.Combine(dir, "finger.png");
        using (var bmp = new Bitmap(32, 32))
        {
            for (int x = 0; x < 32; x++) for (int y = 0; y < 32; y++) bmp.SetPixel(x, y, ridges && x / 2 % 2 == 0 ? Color.Black : Color.White);
            bmp.Save(path, System.Drawing.Imaging.ImageFormat.Png);
        }
        return path;
    }

    [Fact]
    public void ParamShortTextTellsWhetherConfigured()
    {
        // Without a value the short text reads "Unconfigured..", and with the value "x" it reads
        // "(Browse)...".
        Assert.Contains("short Unconfigured..\nshort (Browse)...\n", Host("short dorderix_ext\nshort dorderix_ext x"));
    }

    [Fact]
    public void ParamDialogKeepsOptionsOfTheChosenController()
    {
        // Builds a three-level tree (device, controller "Term" under it, card group under the
        // controller), opens the dialog, picks Term, sets every option and applies.
        string output = Host("obj HIKVISION 00000000-0000-0000-0000-00000000000a - Hik\nobj HIKVISION_K1T605XF 00000000-0000-0000-0000-00000000000b 00000000-0000-0000-0000-00000000000a Term\n" +
            "obj HIKVISION_K1T605XF_CARD_GRP 00000000-0000-0000-0000-00000000000c 00000000-0000-0000-0000-00000000000b Staff\ndialog dorderix_ext\n" +
            "ui mainTree Term\nui customizeCheck 1\nui cardTypeCombo 2\nui verifyModeCombo 3\nui maxSwipeTimesBox 5\nui passwordBox 1234\nui group0 1\nui applyButton\n?result");
        // "result OK " is 10 characters, and the rest is the packed options keyed by object GUID.
        // Only the chosen controller ...0b is read.
        PersonOptions o = PersonOptions.Extract(output.Split('\n').Single(l => l.StartsWith("result OK ")).Substring(10))[new Guid("00000000-0000-0000-0000-00000000000b")];
        // Combo indexes are not the stored values: cardTypeCombo 2 comes back as CardType 3, and
        // verifyModeCombo 3 comes back as "fp". group0 maps to the card group ...0c.
        Assert.Equal(new object[] { 3, "fp", 5, "1234", false, new Guid("00000000-0000-0000-0000-00000000000c") },
            new object[] { o.CardType, o.VerifyMode, o.MaxSwipeTimes, o.AuthPassword, o.LeaderCard, o.Groups.Single() });
    }

    [Fact]
    public void FaceCaptureKeepsTemplatesAndPhoto()
    {
        // Once the session is accepted, the capture button sends START_CAPTURE_FACE. The face data
        // message then supplies the template, its quality, the photo and the capture time.
        string output = Host("process HIKVISION_K5603X_DOOR 7 42\ntext infoLabel Session\nmsg HIKVISION_K5603X_DOOR|7|SESSION_ACCEPTED|\nui captureButton\n?START_CAPTURE_FACE\n" +
            "msg HIKVISION_K5603X_DOOR|7|SESSION_FACE_DATA|face_t1<VDE=>,face_q1<90>,face_pic<" + Png + ">,capture_date_time<2024-01-02 03:04:05>\nui okButton\n?service_photo");
        Assert.Contains("react HIKVISION_K5603X_DOOR|7|START_CAPTURE_FACE|\n", output);
        Assert.Contains("param service_photo System.Drawing.Bitmap\n", output);
        // The face parameter is base64 of XML text. Newlines and double spaces are removed so that
        // layout does not matter, and the capture time must come back in the form
        // 2024-01-02T03:04:05.
        string face = Encoding.Default.GetString(Convert.FromBase64String(Param(output, "dorderix_face")));
        Assert.Contains("template1_present=\"true\" template2_present=\"false\" captureDateTime=\"2024-01-02T03:04:05\"><template1 quality=\"90\">VDE=</template1>", face.Replace("\n", "").Replace("  ", ""));
    }

    [Fact]
    public void FingerprintCapturedThroughTheDriverSession()
    {
        // The host first asks the core for the person's stored prints. A reply with no
        // dorderix_fingers means there are none, and after acceptance finger 2 is captured.
        string output = Host("process HIKVISION_K1T605XF_DOOR 5 42 FingersExtentionMain\n?GET_PERSON_FINGERS\nmsg " + Fp + "GET_PERSON_FINGERS|\nmsg " + Fp + "SESSION_ACCEPTED|\n" +
            "ui finger2\nui controlButton\n?START_CAPTURE_FINGER\nmsg " + Fp + "SESSION_FINGER_IMAGE|bitmap<AAECAw==>,width<2>,height<2>\nmsg " + Fp +
            "SESSION_FINGER_DATA|finger_t<AQID>,finger_q<80>,finger_tl<3>,capture_date_time<2024-01-02 03:04:05>," + Device + "\ntext infoSerialLabel SN1\nui okButton\n?param");
        // The request carries person id 42 from the process line, and the capture request carries
        // finger number 2 from the finger2 button.
        Assert.Contains("event " + Fp + "GET_PERSON_FINGERS|person_id<42>\nreact " + Fp + "START_CAPTURE_FINGER|finger_number<2>\n", output);
        Assert.Contains("text infoSerialLabel SN1\nprocess True\n", output);
        FingerprintOption f = Fingers(output).Values.Single();
        // finger_q<80>, finger_tl<3> and template AQID come back as Quality, TemplateLength and
        // Template, and the serial comes from Device.
        Assert.Equal(new object[] { (byte)2, (byte)80, 3u, "AQID", "SN1" }, new object[] { f.FingerNumber, f.Quality, f.TemplateLength, Convert.ToBase64String(f.Template), f.DeviceInfo.Serial });
    }

    [Fact]
    public void RejectedSessionShowsTheReasonAndChangesNothing()
    {
        string output = Host("process HIKVISION_K1T605XF_DOOR 5 42 FingersExtentionMain\n?GET_PERSON_FINGERS\nmsg " + Fp + "GET_PERSON_FINGERS|\nmsg " + Fp +
            "SESSION_REJECTED|reject_reason<busy>\ntext infoLabel rejected");
        // A rejected session shows its reason in parentheses and the process call returns False.
        Assert.Contains("text infoLabel Session rejected (busy)\nprocess False\n", output);
    }

    [Fact]
    public void GivenPrintsAreNotAskedForAndRemoveDropsThem()
    {
        // Setting dorderix_fingers before process hands in finger 1 as already stored. No
        // GET_PERSON_FINGERS event is then sent, and removing finger 1 leaves an empty map.
        string output = Host("set dorderix_fingers " + Packed(1) + "\nprocess HIKVISION_K1T605XF_DOOR 5 42 FingersExtentionMain\ntext infoLabel\nmsg " + Fp + "SESSION_ACCEPTED|\n" +
            "ui finger1\nui removeButton\nui okButton\n?param");
        Assert.DoesNotContain("event", output);
        Assert.Empty(Fingers(output));
    }

    [Fact]
    public void FingerprintEnrolledOnTheUsbEnroller()
    {
        // The core's reply brings stored finger 5. Finger 1 is enrolled from the sensor image,
        // with no session messages involved.
        string output = Host("process DORDERIX_CR_K1F820_F 3 42\n?GET_PERSON_FINGERS\nmsg DORDERIX_CR_K1F820_F|3|GET_PERSON_FINGERS|dorderix_fingers<" + Packed(5) + ">\n" +
            "ui finger1\nui controlButton\ntext infoHWTypeLabel FPModule\nui okButton\n?param", Sensor(true));
        var fingers = Fingers(output);
        FingerprintOption f = fingers[1];
        // Both fingers are present, 5 kept and 1 new. The enrolled one has quality 100 and length
        // 256, and its device info comes from the process line's core type and id 3.
        Assert.Equal(new object[] { 2, (byte)100, 256u, "DORDERIX_CR_K1F820_F", "3", "FPModule finger.png" },
            new object[] { fingers.Count, f.Quality, f.TemplateLength, f.DeviceInfo.CoreType, f.DeviceInfo.CoreId, f.DeviceInfo.HWType });
    }

    [Fact]
    public void UsbEnrollerErrorsAreShown()
    {
        // The script ends with "text infoLabel ", and each call appends the word its wait matches.
        // Without a sensor variable the connection fails, and with the all-white image the
        // enrollment fails.
        string script = "set dorderix_fingers " + Packed(5) + "\nprocess DORDERIX_CR_K1F820_F 3 42\nui finger1\nui controlButton\ntext infoLabel ";
        Assert.Contains("text infoLabel Connection error\n", Host(script + "Connection"));
        Assert.Contains("text infoLabel Enroll failed, try again\n", Host(script + "Enroll", Sensor(false)));
    }

    [Fact]
    public void CardGeneratorTriesAnotherNumberWhenOneIsTaken()
    {
        // The words after the person id are the host's answers to successive add attempts. After
        // CardAlreadyExists a second number is tried, and "addcard H " is the 10 characters before
        // each number.
        string[] cards = Host("cards HIKVISION_CARD_GEN 1 42 CardAlreadyExists ok\n?cards").Split('\n').Where(l => l.StartsWith("addcard H ")).ToArray();
        Assert.Equal(2, cards.Length);
        Assert.NotEqual(cards[0], cards[1]);
        // Every generated number lies between 1 and 0xFFFE (65534).
        Assert.All(cards, c => Assert.InRange(int.Parse(c.Substring(10)), 1, 0xFFFE));
    }

    [Fact]
    public void CardGeneratorStopsOnHostErrorsAndAfterHundredTries()
    {
        // "text -" waits a while: the message box is up when the host closes.
        string output = Host("cards HIKVISION_CARD_GEN 1 42 NoRights\ntext -");
        // NoRights stops generation after one attempt and reports False.
        Assert.Contains("\ncards False\n", output);
        Assert.Single(output.Split('\n'), l => l.StartsWith("addcard"));
        // With CardAlreadyExists as the only answer, exactly 100 attempts are made.
        Assert.Equal(100, Host("cards HIKVISION_CARD_GEN 1 42 CardAlreadyExists\ntext -").Split('\n').Count(l => l.StartsWith("addcard")));
    }

    [Fact]
    public void CardReaderTakesTheTypedNumber()
    {
        // The typed code 00004660 is reported as card 4660, with its leading zeros dropped.
        Assert.Contains("card H 4660 \n", Host("read DORDERIX_CR_K1F100_D8E 1\nui codeBox 00004660\nui okButton\n?card"));
    }

    [Fact]
    public void StatusCompareFlagsTheGroupsThatChanged()
    {
        // a and b differ only in door 1's status and in dwCardNum, so only the misc and door flags
        // are set. b is passed by ref, as Compare takes it.
        var a = new NET_DVR_ACS_WORK_STATUS_V50 { byDoorStatus = new DoorStatus[2], byCardReaderOnlineStatus = new ByteToOnlineEnum[2] };
        var b = new NET_DVR_ACS_WORK_STATUS_V50 { byDoorStatus = new[] { default(DoorStatus), (DoorStatus)1 }, byCardReaderOnlineStatus = new ByteToOnlineEnum[2], dwCardNum = 1 };
        CompareStatus r = a.Compare(ref b);
        Assert.Equal(new[] { true, false, true, false, false, false }, new[] { r.MiscChanged, r.SensorsChanged, r.DoorsChanged, r.ReadersChanged, r.InputsChanged, r.OutputsChanged });
    }
}
