/*
 * Checks the rule plugin in three ways: how IO parameters format raw bytes, how the rule control
 * turns a base64 JSON list of event IO ids into a checked tree and back, and how the MiroNor entry
 * points behave. The entry points are called both directly and through PluginHost.exe run under
 * mono. The host run has its own process: it takes a script on standard input and writes its
 * results to standard output.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Protocol;
using QuadeDor;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// Each case looks up the parameter for an id and formats its raw bytes. Two bytes are read
    /// high byte first, so 0x30,0xD4 is 12500 and prints as 12.5000 V, and 0xFF,0x38 is read as
    /// signed -200. Speed bytes 1,100 (356) and sleep mode 9 give error texts instead of a value
    /// with units.
    /// </summary>
    [Theory]
    [InlineData((int)EventIOIDs.Speed, new byte[] { 0, 120 }, "120 km/h")]
    [InlineData((int)EventIOIDs.Speed, new byte[] { 1, 100 }, "*Value is not in expected range*")]
    [InlineData((int)EventIOIDs.ExternalVoltage, new byte[] { 0x30, 0xD4 }, "12.5000 V")]
    [InlineData((int)EventIOIDs.AnalogInput1, new byte[] { 0x13, 0x88 }, "5.0000 V")]
    [InlineData((int)EventIOIDs.AnalogInput2, new byte[] { 0x13, 0x88 }, "5.0000 V")]
    [InlineData((int)EventIOIDs.AxisX, new byte[] { 0xFF, 0x38 }, "-200 mG")]
    [InlineData((int)EventIOIDs.OverSpeeding, new byte[] { 255 }, "255 km/h")]
    [InlineData((int)EventIOIDs.SleepMode, new byte[] { 2 }, "Deep Sleep")]
    [InlineData((int)EventIOIDs.SleepMode, new byte[] { 9 }, "*Undefined value*")]
    [InlineData((int)EventIOIDs.DallasTemperature1, new byte[] { 0, 0, 0, 235 }, "23.5°C")]
    [InlineData((int)EventIOIDs.DallasTemperature1, new byte[] { 0, 0, 0x27, 0x10 }, "*Value cann`t be converted*")]
    public void IOValueText(int id, byte[] raw, string text)
    {
        EventIOParamsBase p;
        // The lookup must succeed for every id listed, because p is only filled when it returns
        // true.
        Assert.True(EventIOSync.TryGetParametersSync((EventIOIDs)id, out p));
        Assert.Equal(text, p.GetStringValue(raw));
    }

    [Fact]
    public void RuleControl_ChecksSavedIds_GroupCheckReachesLeaves()
    {
        RuleControl control = new RuleControl();
        // Id 1000 is dropped and the other ids come back sorted, so the saved string holds only
        // ids the tree knows, in ascending order.
        control.SetupParameters(Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"EventIOIDs\":[239,24,1000]}")));
        Assert.Equal("{\"EventIOIDs\":[24,239]}", Encoding.UTF8.GetString(Convert.FromBase64String(control.GetDataString())));
        // The tree is found by position, as the first child of the control's first child, so a
        // change to the control's layout breaks this cast.
        TreeView tree = (TreeView)control.Controls[0].Controls[0];
        TreeNode eventual = tree.Nodes[0], leaf = eventual.Nodes[0];
        // Checking a group node checks all of its leaves, and unchecking one leaf afterwards
        // clears the group's check while the other leaves stay checked.
        eventual.Checked = true;
        Assert.All(eventual.Nodes.Cast<TreeNode>(), n => Assert.True(n.Checked));
        leaf.Checked = false;
        Assert.False(eventual.Checked);
        // The comma-separated entries of the saved JSON are counted, so this fixes how many ids
        // remain after one leaf was unchecked.
        Assert.Equal(eventual.Nodes.Count + 1, Encoding.UTF8.GetString(Convert.FromBase64String(control.GetDataString())).Split(',').Length);
    }

    [Fact]
    public void EnableRule_OnlyOneOrZero()
    {
        Assert.Equal(1, MiroNor.LoadRule("0|"));
        MiroNor.LoadRule("1|"); // makes the control
        // EnableRule returns 1 for a value other than "0" and returns 0 for "0". It needs the
        // control created by the LoadRule call above, so the calls must run in this order.
        Assert.Equal(1, MiroNor.EnableRule("yes"));
        Assert.Equal(0, MiroNor.EnableRule("0"));
    }

    /// <summary>
    /// Builds the JSON id list the rule saves and base64-encodes it, in the form SetupParameters
    /// takes and GetDataString returns.
    /// </summary>
    static string B64(string ids) { return Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"EventIOIDs\":[" + ids + "]}")); }

    // Through PluginHost, the native host's stand-in: its settings window, the entries by name, the BSTR read and freed.
    [Fact]
    public void HostLoadsRuleIntoItsWindow_UserChecks_SavesAndExits()
    {
        // The host runs from the test's base directory so that it finds the plugin assembly, with
        // both standard streams redirected.
        var start = new ProcessStartInfo("mono", "PluginHost.exe SharpHandlers.dll")
        {
            WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
            UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
        };
        start.EnvironmentVariables["MONO_COM"] = "MS";
        var p = Process.Start(start);
        const string M = "QuadeDor.MiroNor.";
        // The script opens a window, loads ids 239,24 into it by its handle, saves, checks
        // Movement and unchecks Speed in paramsTree, saves, calls ExitRule and saves again. The
        // doubled braces keep {hwnd} literal in the interpolated string.
        p.StandardInput.Write($"window\ncall {M}LoadRule {{hwnd}}|{B64("239,24")}\nbstr {M}SaveRule _\nui paramsTree +Movement\n" +
            $"ui paramsTree -Speed\nbstr {M}SaveRule _\ncall {M}ExitRule _\nbstr {M}SaveRule _\n");
        // Closing standard input ends the script, so the host can finish and exit.
        p.StandardInput.Close();
        var output = p.StandardOutput.ReadToEndAsync();
        // Waits at most a minute and then kills a hung host, so the test cannot block. Reading the
        // output must then finish within five seconds.
        if (!p.WaitForExit(60000)) p.Kill();
        Assert.True(p.HasExited && output.Wait(5000));
        // Only text lines and short return lines are kept. The first save gives the sorted ids,
        // the second gives 239,240 after the tree edits, ExitRule returns 0, and the save after
        // exit returns 2 instead of text.
        Assert.Equal(new[] { "return 0", "text " + B64("24,239"), "text " + B64("239,240"), "return 0", "return 2" },
            output.Result.Split('\n').Where(l => l.StartsWith("text ") || l.StartsWith("return ") && l.Length < 10));
    }
}
