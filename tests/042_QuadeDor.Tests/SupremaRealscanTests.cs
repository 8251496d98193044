/*
 * Runs the SupremaRealscan driver root with no child objects: its factory throws for any child, so
 * every message goes to the root itself. The constructor places a ring print on the sensor, sends
 * INIT and starts extension session s1, which every operation then runs in. Sensor writes a binary
 * PGM image and points REALSCAN_SENSOR at it, and the scanner layer reads that file on the next
 * scan. Run sends one fingerprint operation with a new operation guid and waits for its final
 * reply, while Steps gathers the PROCESS messages sent before it. Dispose releases the root,
 * clears the variable and deletes the temp folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using ITV.Misc;
using QuadeDor.suprema_realscan_run.IntellectObjects;
using Tests.Shared;
using Xunit;

// The driver as Program joins it: the SupremaRealscan root, messages in through OnMessage, replies out of its sender.
// The scanner stand-in (stubs/RealScan) sees the PGM file that REALSCAN_SENSOR names.
public class SupremaRealscanTests : IDisposable
{
    readonly CollectingSender core = new CollectingSender();
    readonly SupremaRealscan root;
    readonly string dir = Path.Combine(Path.GetTempPath(), "042-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Incremented both for sensor file names and for operation guids, so every file and every guid
    /// stays distinct within a test.
    /// </summary>
    int op;

    public SupremaRealscanTests()
    {
        Directory.CreateDirectory(dir);
        Sensor(100, 128, 128);
        // Any child object would throw, so a message meant for a child fails instead of building a
        // tree.
        root = new SupremaRealscan("7", m => { throw new InvalidOperationException("Bad tree structure"); }) { MessageSender = core };
        In("INIT|_automatic_calibrate<1>,_sensitivity_level<0>,_security_level<4>");
        In("PEXT_RUN_REACT|pext_action<PEXT_SESSION_STARTED>,pext_session_guid<s1>,pext_src_type<EDITOR>,pext_src_id<1>");
    }

    public void Dispose()
    {
        root.Release();
        Environment.SetEnvironmentVariable("REALSCAN_SENSOR", null);
        Directory.Delete(dir, true);
    }

    void In(string text) { var m = new Msg("SUPREMA_REALSCAN|7|" + text); root.OnMessage(ref m); }

    /// <summary>Puts a 256 x 256 print on the sensor: ridges in rings around (cx, cy), or straight ones for cx &lt; 0.</summary>
    void Sensor(int amplitude, int cx = -1, int cy = 0)
    {
        string path = Path.Combine(dir, "sensor" + ++op + ".pgm");
        // A binary PGM header: P5, 256 by 256, maximum 255, then one byte per pixel in rows.
        byte[] head = Encoding.ASCII.GetBytes("P5 256 256 255\n"), file = new byte[head.Length + 256 * 256];
        head.CopyTo(file, 0);
        for (int i = 0; i < 256 * 256; i++)
        {
            int x = i % 256, y = i / 256;
            // r is the distance from (cx, cy) for rings, or (x + y) / 1.4 for diagonal straight
            // ridges.
            double r = cx < 0 ? (x + y) / 1.4 : Math.Sqrt((x - cx) * (x - cx) + (y - cy) * (y - cy));
            // A sine of period 2.5 × 2π pixels around 128; amplitude 100 keeps values in 28..228,
            // and 25 gives the faint 103..153 print.
            file[head.Length + i] = (byte)(128 + amplitude * Math.Sin(r / 2.5));
        }
        File.WriteAllBytes(path, file);
        Environment.SetEnvironmentVariable("REALSCAN_SENSOR", path);
    }

    /// <summary>Runs an operation of session s1 and returns its last reply (..._SUCCESS or ..._FAIL).</summary>
    Msg Run(string action, string parameters)
    {
        string guid = "op" + ++op;
        In("PEXT_RUN_REACT|pext_action<PEXT_FINGERPRINTS_" + action + ">,pext_session_guid<s1>,operation_session_guid<" + guid + ">," + parameters);
        // Waits up to 30 s for this guid's first message whose action does not end in PROCESS,
        // that is the SUCCESS or FAIL reply.
        Msg m = core.WaitFor(x => x.GetParam("operation_session_guid") == guid && !x.GetParam("pext_action").EndsWith("PROCESS"), 30000);
        Assert.NotNull(m);
        return m;
    }

    string[] Steps(Msg done)
    {
        return core.Sent.Where(x => x.GetParam("operation_session_guid") == done.GetParam("operation_session_guid") && x.GetParam("pext_action").EndsWith("PROCESS"))
            .Select(x => x.GetParam("text")).ToArray();
    }

    static string Values(Msg m, string name, int count)
    {
        // Reads name.0 to name.(count-1) as one string, for example "1 0" for two match results.
        return string.Join(" ", Enumerable.Range(0, count).Select(i => m.GetParam(name + "." + i)));
    }

    static string Pairs(params string[] t)
    {
        // Turns consecutive arguments into pairs; Pairs(a, b, c, d) gives
        // count<2>,template1.0<a>,template2.0<b>,template1.1<c>,template2.1<d>.
        return "count<" + t.Length / 2 + ">" + string.Concat(Enumerable.Range(0, t.Length / 2).Select(i => ",template1." + i + "<" + t[2 * i] + ">,template2." + i + "<" + t[2 * i + 1] + ">"));
    }

    string Capture() { return Run("CAPTURE", "capture_mode<0>").GetParam("template.0"); }

    [Fact]
    public void Session_FirstIsAccepted_OthersRejectedUntilItEnds()
    {
        // The first message sent is the constructor's acceptance of s1.
        Assert.Equal("PEXT_SESSION_ACCEPTED", core.Sent[0].GetParam("pext_action"));
        In("PEXT_RUN_REACT|pext_action<PEXT_SESSION_STARTED>,pext_session_guid<s2>");
        Assert.Equal("PEXT_SESSION_REJECTED Another session in progress!", core.Sent.Last().GetParam("pext_action") + " " + core.Sent.Last().GetParam("info"));
        In("PEXT_RUN_REACT|pext_action<PEXT_SESSION_ENDED>,pext_session_guid<s1>");
        In("PEXT_RUN_REACT|pext_action<PEXT_SESSION_STARTED>,pext_session_guid<s3>");
        Assert.Equal("PEXT_SESSION_ACCEPTED s3", core.Sent.Last().GetParam("pext_action") + " " + core.Sent.Last().GetParam("pext_session_guid"));
    }

    [Fact]
    public void Capture_OneFinger_ReportsItsStepsThenTemplateImageAndQuality()
    {
        Msg m = Run("CAPTURE", "capture_mode<0>");
        Assert.Equal("PEXT_FINGERPRINTS_CAPTURE_SUCCESS", m.GetParam("pext_action"));
        // With automatic calibration on, one scan reports Initialize Device, Calibrate and Retry
        // the Scan in that order.
        Assert.Equal(new[] { "Initialize Device", "Calibrate", "Retry the Scan" }, Steps(m));
        Assert.Equal("1 0 1", m.GetParam("count") + " " + m.GetParam("finger_type.0") + " " + m.GetParam("has_quality.0"));
        // The template starts with byte U and the image is a BMP, as its BM header shows.
        Assert.Equal((byte)'U', Convert.FromBase64String(m.GetParam("template.0"))[0]);
        Assert.StartsWith("BM", Encoding.ASCII.GetString(Convert.FromBase64String(m.GetParam("image.0")), 0, 2));
    }

    [Fact]
    public void Capture_TenFingers_ScansLeftFourRightFourThumbs_CalibratesOnlyWhenSet()
    {
        In("SET_PARAMS|_automatic_calibrate<0>,_sensitivity_level<0>,_security_level<4>");
        Msg m = Run("CAPTURE", "capture_mode<5>");
        Assert.Equal("10", m.GetParam("count"));
        // Mode 5 scans left four, right four, then both thumbs, and with calibration off only one
        // Initialize step precedes the three scans.
        Assert.Equal("5 4 3 2 7 8 9 10 1 6", Values(m, "finger_type", 10));
        Assert.Equal(new[] { "Initialize Device", "Retry the Scan", "Retry the Scan", "Retry the Scan" }, Steps(m));
    }

    [Fact]
    public void Capture_Fails_ForPalmModesAndWithoutScanner()
    {
        // Mode 6 is a palm mode and is refused; without REALSCAN_SENSOR the capture fails with No
        // Device Connected.
        Assert.Equal("Not Support", Run("CAPTURE", "capture_mode<6>").GetParam("error"));
        Environment.SetEnvironmentVariable("REALSCAN_SENSOR", null);
        Msg m = Run("CAPTURE", "capture_mode<0>");
        Assert.Equal("PEXT_FINGERPRINTS_CAPTURE_FAIL No Device Connected", m.GetParam("pext_action") + " " + m.GetParam("error"));
    }

    [Fact]
    public void Params_SensitivityOutOfRangeIsNormal_HighestSeesAFaintPrint()
    {
        Sensor(25, 128, 128);
        In("SET_PARAMS|_automatic_calibrate<1>,_sensitivity_level<7>,_security_level<4>");
        // Sensitivity 7 is out of range and acts as the normal level, which misses the faint print
        // and times out; level 3 captures it.
        Assert.Equal("Capture Timeout", Run("CAPTURE", "capture_mode<0>").GetParam("error"));
        In("SET_PARAMS|_automatic_calibrate<1>,_sensitivity_level<3>,_security_level<4>");
        Assert.Equal("1", Run("CAPTURE", "capture_mode<0>").GetParam("count"));
    }

    [Fact]
    public void Verification_MatchesTheTwoTemplatesOfEachPair()
    {
        string rings = Capture();
        Sensor(100);
        // The first pair is two ring templates and matches with score 1; the second pairs rings
        // with the straight-ridge capture and does not match.
        Msg m = Run("VERIFICATION", Pairs(rings, rings, rings, Capture()));
        Assert.Equal("PEXT_FINGERPRINTS_VERIFICATION_SUCCESS", m.GetParam("pext_action"));
        Assert.Equal("1 0", Values(m, "match_result", 2));
        Assert.Equal("1", m.GetParam("match_score.0"));
    }

    [Fact]
    public void Verification_Fails_OnBadTemplateTextAndOnSecurityLevelOutOfRange()
    {
        // # is not valid Base64, so the template text fails to decode.
        Assert.Equal("Format Error", Run("VERIFICATION", "count<1>,template1.0<#>,template2.0<AAAA>").GetParam("error"));
        In("SET_PARAMS|_automatic_calibrate<1>,_sensitivity_level<0>,_security_level<0>");
        // Security level 0 is out of range, so verification fails before any match.
        Assert.Equal("Parameters Is Invalid", Run("VERIFICATION", Pairs("AAAA", "AAAA")).GetParam("error"));
    }

    [Fact]
    public void Autentification_ScansOneFingerAndMatchesItWithBothTemplatesOfEachPair()
    {
        string rings = Capture();
        Sensor(100);
        string lines = Capture();
        // The live scan is the ring print shifted 6 pixels right and 6 up; it matches the all-ring
        // pair, while the pair holding the straight-ridge template gives 0.
        Sensor(100, 134, 122); // the same finger, placed a little apart
        Msg m = Run("AUTENTIFICATION", Pairs(rings, rings, rings, lines));
        Assert.Equal("PEXT_FINGERPRINTS_AUTENTIFICATION_SUCCESS", m.GetParam("pext_action"));
        Assert.Equal("1 0", Values(m, "match_result", 2));
        Assert.StartsWith("BM", Encoding.ASCII.GetString(Convert.FromBase64String(m.GetParam("image")), 0, 2));
    }
}
