/*
 * Drives the wrapper library through a separate host process and checks what it returns. Each test
 * joins host commands into one script, and Host pipes it to the host program under mono and keeps
 * only result codes and saved texts. The test then compares that sequence in order. Every Host
 * call starts a new process, so no window or setting carries from one call to the next. The colour
 * test instead writes a scheme file beside the library assembly, builds a panel in-process and
 * deletes the file afterwards.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using PropWrapper;
using SharpUtils;
using Xunit;

// Jobs through the entries the host UI calls, by PluginHost (the host UI: its settings window, the entries by
// name, each BSTR read and freed as the host does); the colour scheme in-process.
public class PropWrapperJobs
{
    /// <summary>
    /// Joined with an entry name in the call and bstr script lines, for example E +
    /// "SaveVerificator".
    /// </summary>
    const string E = "PropWrapper.VASPropWrapper.";

    // The returns that are result codes, and the texts of the saved Msgs.
    static string[] Host(string script)
    {
        var start = new ProcessStartInfo("mono", "PluginHost.exe vas_prop_wrapper.dll")
        {
            WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
            UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
        };
        start.EnvironmentVariables["MONO_COM"] = "MS";
        var p = Process.Start(start);
        // The window line is sent ahead of the script, so every scripted command runs after the
        // host has set up its settings window.
        p.StandardInput.Write("window\n" + script);
        // Closing standard input marks the end of the script for the host.
        p.StandardInput.Close();
        // Reading starts before the wait, so a child that fills the output pipe cannot stall until
        // the timeout kills it.
        var output = p.StandardOutput.ReadToEndAsync();
        if (!p.WaitForExit(60000)) p.Kill();
        Assert.True(p.HasExited && output.Wait(5000));
        // && binds tighter than ||, so every text line is kept but a return line only when it is
        // shorter than 10 characters. "return 0" (8) and "return -1" (9) pass, while longer return
        // lines that carry a value are dropped.
        return output.Result.Split('\n').Where(l => l.StartsWith("text ") || l.StartsWith("return ") && l.Length < 10).ToArray();
    }

    [Fact]
    public void VerificatorLoadsIntoTheHostWindowIsEditedSavedAndClosed()
    {
        // In the interpolated scripts below, {{hwnd}} is C# brace escaping and reaches the host as
        // the literal text {hwnd}.
        string p = "rtype<1>,check_apb<2>,check_begin<1>,check_expire<2>,vtype<1>,r_timeout<5>,check_temp<2>,check_temp_min<36.1>," +
            "check_temp_max<37.5>,check_mask<22>,check_liveness<1>,apb_timeout<90>";
        // A save straight after the load drops 16 from check_mask, so 22 = 16 + 4 + 2 becomes 6.
        // After the UI edits the mask is 38, which is 6 plus 32 from the full-mask check box.
        // Replace("temp<2>", ...) changes only check_temp, because the min and max entries hold no
        // "temp<2>". A reload with r_timeout 300 saves 240. The first Exit then gives 0 and a
        // second gives 3, and a Save with no window left gives 2 and no text.
        Assert.Equal(new[]
        {
            "return 0",
            "text |||" + p.Replace("check_mask<22>", "check_mask<6>"), // OCCLUSION (16) has no check box
            "text controlModeCombo Vftype 1",
            "text |||" + p.Replace("vtype<1>", "vtype<0>").Replace("temp<2>", "temp<1>").Replace("check_mask<22>", "check_mask<38>"),
            "return 0", "text |||" + p.Replace("r_timeout<5>", "r_timeout<240>").Replace("check_mask<22>", "check_mask<6>"), // clamped
            "return 0", "return 3", "return 2"
        }, Host($"call {E}LoadVerificator VIRTUAL_FACE_VF|1|SETUP|hwnd<{{hwnd}}>,{p}\nbstr {E}SaveVerificator\n" +
            "text controlModeCombo\nui workModeCombo 0\nui tempModeCombo 1\nui evasionFullMaskCheck 1\n" +
            $"bstr {E}SaveVerificator\ncall {E}LoadVerificator VIRTUAL_FACE_VF|1|SETUP|hwnd<{{hwnd}}>,{p.Replace("r_timeout<5>", "r_timeout<300>")}\n" +
            $"bstr {E}SaveVerificator\ncall {E}ExitVerificator\ncall {E}ExitVerificator\nbstr {E}SaveVerificator\n"));
    }

    [Fact]
    public void AccessPointKeepsTemperatureSettingsForFaceTerminalsOnly()
    {
        // Expected: a load with hwnd<0> gives 2. With a window, the face load gives 0 and keeps
        // lock_by_temp, while vtype and liveness follow the UI edits. The auto load with vtype 3
        // is refused with -1. With vtype 1 it saves apb_timeout 10 instead of 5, and r_timeout 0
        // is saved as 2.
        string face = "rtype<0>,check_apb<2>,check_begin<1>,check_expire<2>,vtype<3>,r_timeout<5>,apb_timeout<90>,lock_by_temp<1>,check_liveness<0>";
        string auto = "rtype<1>,check_apb<0>,check_begin<0>,check_expire<0>,vtype<1>,r_timeout<240>,apb_timeout<5>";
        Assert.Equal(new[]
        {
            "return 2", "return 0",
            "text |||" + face.Replace("vtype<3>", "vtype<1>").Replace("liveness<0>", "liveness<1>"),
            "return -1", "return 0",
            "text |||" + auto.Replace("apb_timeout<5>", "apb_timeout<10>"),
            "return 0", "text |||" + auto.Replace("r_timeout<240>", "r_timeout<2>").Replace("apb_timeout<5>", "apb_timeout<10>"), // clamped
            "return 0", "return 2"
        }, Host($"call {E}LoadAccessPoint VIRTUAL_FACE_AP|1|SETUP|hwnd<0>,{face}\n" +
            $"call {E}LoadAccessPoint VIRTUAL_FACE_AP|1|SETUP|hwnd<{{hwnd}}>,{face}\nui livenessCheck 1\nui workModeCombo 1\nbstr {E}SaveAccessPoint\n" +
            $"call {E}LoadAccessPoint VIRTUAL_AUTO_AP|2|SETUP|hwnd<{{hwnd}}>,{auto.Replace("vtype<1>", "vtype<3>")}\n" +
            $"call {E}LoadAccessPoint VIRTUAL_AUTO_AP|2|SETUP|hwnd<{{hwnd}}>,{auto}\nbstr {E}SaveAccessPoint\n" +
            $"call {E}LoadAccessPoint VIRTUAL_AUTO_AP|2|SETUP|hwnd<{{hwnd}}>,{auto.Replace("r_timeout<240>", "r_timeout<0>")}\nbstr {E}SaveAccessPoint\n" +
            $"call {E}ExitAccessPoint\nbstr {E}SaveAccessPoint\n"));
    }

    [Fact]
    public void PanelsTakeTheirColoursFromTheSchemeFileBesideTheLibrary()
    {
        string file = Path.GetDirectoryName(typeof(VASPropWrapper).Assembly.Location) + "\\wrapper_cs.ccs"; // as the library names it
        // BackColor is an "R, G, B" text and ForeColor a known colour name. TreeBackColor is
        // absent from the file, so the last assert sees its default.
        File.WriteAllText(file, "{\"Main\":{\"BackColor\":\"10, 20, 30\",\"ForeColor\":\"Navy\"}}");
        try
        {
            // Built after the file is written, so the panel takes the scheme's Main colours.
            var panel = new VerificatorControl();
            Assert.Equal(Color.FromArgb(10, 20, 30), panel.BackColor);
            Assert.Equal(Color.Navy, panel.ForeColor);
            Assert.Equal(Color.AliceBlue, ColorScheme.Get().TreeBackColor);
        }
        finally { File.Delete(file); }
    }
}
