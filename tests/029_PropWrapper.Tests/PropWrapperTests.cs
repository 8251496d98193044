/*
 * Checks the register property panels two ways. ModbusPanels runs PluginHost.exe on
 * PropWrapper.dll as a child process, feeds it a script on stdin and compares the filtered lines
 * it prints. ValueInterpretation calls DigitalRegisterSettings and FlagRegisterSettings directly
 * on raw register bytes. Each script opens a window, loads a panel from a SETUP message, reads or
 * edits controls, then saves and exits. Saved settings come back as a param string with options as
 * base64 JSON compared byte for byte, so the key order and spacing of that JSON matter. One theory
 * hosts a panel in-process to give it mouse and key input.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using QuadeDor;
using Xunit;

// The panels through the entries the host UI calls, by PluginHost (its settings window, the entries by name, each
// BSTR read and freed as the host does); the value interpretation the driver side calls, in-process.
public class ModbusPanels
{
    /// <summary>
    /// Namespace and class prefix of every entry the scripts call or read a BSTR from.
    /// </summary>
    const string E = "PropWrapper.ModbusPropWrapper.";

    /// <summary>
    /// Options and rules_data travel base64-encoded in the messages; the expected saved strings are
    /// built the same way.
    /// </summary>
    static string B64(string s) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(s)); }

    // What the host prints (failures included), but the BSTR addresses.
    static string[] Host(string script)
    {
        // Runs the host under mono from the test output directory; stdin carries the script,
        // stdout the results.
        var start = new ProcessStartInfo("mono", "PluginHost.exe PropWrapper.dll")
        {
            WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
            UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
        };
        start.EnvironmentVariables["MONO_COM"] = "MS";
        var p = Process.Start(start);
        // The script always opens with window; closing stdin afterwards marks its end.
        p.StandardInput.Write("window\n" + script);
        p.StandardInput.Close();
        // Stdout is read asynchronously before waiting, so a host that fills the pipe cannot stall
        // WaitForExit.
        var output = p.StandardOutput.ReadToEndAsync();
        // A host still running after 90 s is killed; the assertion then requires an exit and a
        // finished read within 5 s.
        if (!p.WaitForExit(90000)) p.Kill();
        Assert.True(p.HasExited && output.Wait(5000));
        // Keeps text, error, menu and ui lines but only short return lines: "return 0" (8
        // characters) and "return -1" (9) pass, while a return line carrying an address is longer
        // and dropped.
        return output.Result.Split('\n').Where(l => new[] { "text ", "error", "menu ", "ui " }.Any(l.StartsWith) || l.StartsWith("return ") && l.Length < 10).ToArray();
    }

    [Fact]
    public void DigitalRegisterLoadsIntoTheHostWindowIsSavedAndClosed()
    {
        // Steps are reverse mode 4 at index 0 and a right shift of 3 at index 1; the saved options
        // must come back as this same string.
        string o = B64("{\"Mode\":2,\"ReverseOperations\":[{\"Mode\":4,\"Index\":0}],\"ShiftOperations\":[{\"Direction\":1,\"Count\":3,\"Index\":1}],\"MaskOperations\":[]}");
        // Rule 7 (Zeta) is listed first; loading with rule_id<7> shows Zeta, and choosing combo
        // index 1 saves rule_id<3>.
        string rules = B64("<CoreObjects><Object id=\"7\" name=\"Zeta\"/><Object id=\"3\" name=\"Alpha\"/></CoreObjects>");
        // Address 39999 and skip_vc from the ui steps reach the saved string, while skip_ap,
        // skip_ce and enable_up keep their loaded values. After the first Exit, a second Exit and
        // a Save answer with codes 3 and 2 instead of 0 or text.
        Assert.Equal(new[]
        {
            "return 0", "text _numberText 6 (Holding)", "text _ruleCombo Zeta", "text modeCombo Interpret 2", "text regCountText 2",
            "text operationsList 0 Reverse Reverse 4|1 Shift scf dir right by 3", "text _numberText Cwc modicon out",
            $"text |||rule_id<3>,skip_ap<1>,skip_vc<1>,skip_ce<1>,register_address<39999>,enable_up<1>,options<{o}>",
            "return 0", "return 3", "return 2"
        }, Host($"call {E}LoadDigitalRegister MODBUS_WRAPPER_HOLDING|1|SETUP|hwnd<{{hwnd}}>,register_address<40005>,rules_data<{rules}>," +
            $"rule_id<7>,skip_ap<1>,skip_ce<1>,enable_up<1>,options<{o}>\ntext _numberText\ntext _ruleCombo\ntext modeCombo\ntext regCountText\n" +
            $"text operationsList\nui _ruleCombo 1\nui _addressSpin 39999\ntext _numberText Cwc\nui _skipVCCheck 1\nbstr {E}SaveDigitalRegister\n" +
            $"call {E}ExitDigitalRegister\ncall {E}ExitDigitalRegister\nbstr {E}SaveDigitalRegister\n"));
    }

    [Fact]
    public void FlagRegisterLoadsItsModeAndStepsAndANewModeStartsAnEmptyChain()
    {
        // Flag mode 1 with an inversion at index 0 and an AND mask of 15 at index 1; the list
        // shows the steps in index order, not JSON order.
        string o = B64("{\"Mode\":1,\"MaskOperations\":[{\"Mode\":1,\"Mask\":15,\"Index\":1}],\"InversionOperations\":[{\"Index\":0}]}");
        // Switching modeCombo to 2 moves regCountText from 8 to 16 and empties the chain, so only
        // the invert added afterwards is saved, with an empty MaskOperations list. rule_id stays
        // empty without rules_data, and skip_ap and skip_ce default to 0.
        Assert.Equal(new[]
        {
            "return 0", "text _numberText 10 (Discrete)", "text modeCombo Interpret f1", "text regCountText 8", "text sizeText 1",
            "text operationsList 0 Cwc invert info|1 Binary Cwc bin and 15", "text regCountText 16", "text operationsList 0 Cwc invert info",
            "text |||rule_id<>,skip_ap<0>,skip_vc<1>,skip_ce<0>,register_address<10009>,enable_up<1>,options<" +
                B64("{\"Mode\":2,\"MaskOperations\":[],\"InversionOperations\":[{\"Index\":0}]}") + ">",
            "return 0"
        }, Host($"call {E}LoadFlagRegister MODBUS_WRAPPER_DESCRETE|3|SETUP|hwnd<{{hwnd}}>,register_address<10009>,skip_vc<1>,enable_up<1>,options<{o}>\n" +
            "text _numberText\ntext modeCombo\ntext regCountText\ntext sizeText\ntext operationsList\nui modeCombo 2\ntext regCountText\n" +
            $"ui opAddButton\nmenu Op invert\ntext operationsList\nbstr {E}SaveFlagRegister\ncall {E}ExitFlagRegister\n"));
    }

    [Fact]
    public void OperationChainIsEditedThroughTheAddMenuAndStepDialogs()
    {
        // Builds reverse 2, shift right 3 and XOR mask 00FF (saved as 255), moves the mask above
        // the shift, then removes the shift. The saved Index values follow the final list
        // positions, ShiftOperations is saved empty, and Mode stays 0 because the setup gave no
        // options.
        Assert.Equal(new[]
        {
            "return 0", "text operationsList 0 Reverse Reverse 2|1 Shift scf dir right by 3",
            "text operationsList 0 Reverse Reverse 2|1 Shift scf dir right by 3|2 Binary Cwc bin xor 255",
            "text operationsList 0 Reverse Reverse 2|1 Binary Cwc bin xor 255|2 Shift scf dir right by 3",
            "text operationsList 0 Reverse Reverse 2|1 Binary Cwc bin xor 255",
            "text |||rule_id<>,skip_ap<0>,skip_vc<0>,skip_ce<0>,register_address<30000>,enable_up<1>,options<" +
                B64("{\"Mode\":0,\"ReverseOperations\":[{\"Mode\":2,\"Index\":0}],\"ShiftOperations\":[],\"MaskOperations\":[{\"Mode\":2,\"Mask\":255,\"Index\":1}]}") + ">", "return 0"
        }, Host($"call {E}LoadDigitalRegister MODBUS_WRAPPER_INPUT|2|SETUP|hwnd<{{hwnd}}>,register_address<30000>,enable_up<1>\n" +
            "ui opAddButton\nmenu Reverse 2\nui opAddButton\nmenu Op shift\nui directionCombo 1\nui shiftSpin 3\nui okButton\n" +
            "text operationsList Shift\nui opAddButton\nmenu Op mask\nui modeCombo 2\nui valueHexText 00FF\nui okButton\ntext operationsList Binary\n" +
            $"ui operationsList 2\nui opUpButton\ntext operationsList\nui operationsList 2\nui opRemoveButton\ntext operationsList\nbstr {E}SaveDigitalRegister\n" +
            $"call {E}ExitDigitalRegister\n"));
    }

    /// <summary>
    /// Each case loads a two-step chain: a coil flag register with two inversions, or an input
    /// digital register with two reverses.
    /// </summary>
    [Theory]
    [InlineData(false, "MODBUS_WRAPPER_COIL|1|SETUP|register_address<1>", "{\"Mode\":1,\"InversionOperations\":[{\"Index\":0},{\"Index\":1}]}")]
    [InlineData(true, "MODBUS_WRAPPER_INPUT|2|SETUP|register_address<30000>", "{\"Mode\":0,\"ReverseOperations\":[{\"Mode\":2,\"Index\":0},{\"Mode\":2,\"Index\":1}]}")]
    public void UpIsOffOnTheFirstStepWhenTheArrowKeysSelectedIt(bool digital, string setup, string options)
    {
        // In process: the host gives no keys. The user clicks the second step, then presses the Up arrow.
        PropWrapper.CommonWrapperControl c = digital ? new PropWrapper.DigitalRegisterWrapperControl() : new PropWrapper.FlagRegisterWrapperControl();
        // The form is shown so the list has a window handle and laid-out item bounds for the click
        // below.
        new Form { Controls = { c } }.Show();
        c.SetData(new ITV.Misc.Msg($"{setup},options<{B64(options)}>"));
        var list = (ListView)c.Controls.Find("operationsList", true).Single();
        // Focus and selection on item 1 match what a click on the second step leaves behind.
        list.FocusedItem = list.Items[1];
        list.Items[1].Selected = true;
        // OnMouseDown is protected, so reflection raises it with a point inside item 1's bounds.
        typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 2, list.Items[1].Bounds.Y + 1, 0) });
        var key = Message.Create(list.Handle, 0x100, (IntPtr)Keys.Up, IntPtr.Zero); // WM_KEYDOWN
        // The key goes through the control's preprocessing rather than the native list; afterwards
        // item 0 must be selected and Up disabled, since the first step cannot move up.
        list.PreProcessMessage(ref key);
        Assert.Equal(new[] { true, false }, new[] { list.Items[0].Selected, c.Controls.Find("opUpButton", true).Single().Enabled });
    }

    [Fact]
    public void LoadRefusesNoWindowAnotherRegisterTypeAndBrokenOptions()
    {
        // hwnd<0> is refused with 1. A coil address in the digital loader still returns 0 but
        // shows Bad reg type and saves an empty string. Options that are not base64 make the flag
        // loader return -1.
        Assert.Equal(new[] { "return 1", "return 0", "text _numberText Bad reg type", "text |||", "return -1" },
            Host($"call {E}LoadDigitalRegister MODBUS_WRAPPER_INPUT|1|SETUP|hwnd<0>\n" +
                $"call {E}LoadDigitalRegister MODBUS_WRAPPER_COIL|1|SETUP|hwnd<{{hwnd}}>,register_address<1>\ntext _numberText\nbstr {E}SaveDigitalRegister\n" +
                $"call {E}LoadFlagRegister MODBUS_WRAPPER_COIL|1|SETUP|hwnd<{{hwnd}}>,register_address<1>,options<not base64>\n"));
    }
}

/// <summary>
/// Runs the settings parsers and TryInterpret directly on register bytes, with no host.
/// </summary>
public class ValueInterpretation
{
    static string B64(string s) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(s)); }

    [Fact]
    public void DigitalValueRunsItsStepsInIndexOrderOverTheRegisterWords()
    {
        // The JSON lists the steps out of order; they run by Index: reverse mode 6, then a right
        // shift by 4, then AND with 65535.
        var s = DigitalRegisterSettings.Parse(B64("{\"Mode\":2,\"MaskOperations\":[{\"Mode\":1,\"Mask\":65535,\"Index\":2}]," +
            "\"ShiftOperations\":[{\"Direction\":1,\"Count\":4,\"Index\":1}],\"ReverseOperations\":[{\"Mode\":6,\"Index\":0}]}"));
        Assert.True(s.TryInterpret(new byte[] { 0x12, 0x34, 0x56, 0x78 }, out RegisterValue v));
        // 0x12345678 shifted right by 4 is 0x01234567, and ANDed with 0xFFFF it gives 0x4567; the
        // u suffix matters, as Value is compared as an object and must be a boxed uint.
        Assert.Equal(0x4567u, v.Value);
        // PostOperatedRaw keeps the 4-byte width in big-endian order, with the cleared high word
        // as zeros.
        Assert.Equal(new byte[] { 0, 0, 0x45, 0x67 }, v.PostOperatedRaw);
        // Mode 2 needs four bytes; two are refused.
        Assert.False(s.TryInterpret(new byte[] { 1, 2 }, out v));
        Assert.True(DigitalRegisterSettings.Parse(B64("{\"Mode\":1}")).TryInterpret(new byte[] { 0xFF, 0xFE }, out v));
        // Mode 1 reads two bytes as a big-endian short, so 0xFFFE is -2, and Value must be a boxed
        // short.
        Assert.Equal((short)-2, v.Value);
    }

    [Fact]
    public void SignedMinimumReadsAndDoubleWordBitsReverseWithinTheDoubleWord()
    {
        Assert.True(DigitalRegisterSettings.Parse(B64("{\"Mode\":1}")).TryInterpret(new byte[] { 0x80, 0x00 }, out RegisterValue v));
        // 0x8000 reads as -32768, the short minimum.
        Assert.Equal(short.MinValue, v.Value);
        Assert.True(DigitalRegisterSettings.Parse(B64("{\"Mode\":2,\"ReverseOperations\":[{\"Mode\":7,\"Index\":0}]}")).TryInterpret(new byte[] { 0, 1, 0, 0 }, out v));
        Assert.Equal(0x80000000u, v.Value);
    }

    [Fact]
    public void FlagsAreInvertedAndMaskedWithinTheirWidth()
    {
        // Inversion runs first, then XOR with 255 at index 1.
        var s = FlagRegisterSettings.Parse(B64("{\"Mode\":2,\"MaskOperations\":[{\"Mode\":2,\"Mask\":255,\"Index\":1}],\"InversionOperations\":[{\"Index\":0}]}"));
        Assert.True(s.TryInterpret(new byte[] { 0x12, 0x34 }, out RegisterValue v));
        // ~0x1234 is 0xEDCB, and XOR 0x00FF turns the low byte back to 0x34, giving 0xED34 as a
        // boxed ushort.
        Assert.Equal((ushort)0xED34, v.Value);
        Assert.Equal(new byte[] { 0xED, 0x34 }, v.PostOperatedRaw);
        // Mode 2 flags need two bytes; one is refused.
        Assert.False(s.TryInterpret(new byte[] { 1 }, out v));
        // Without Mode the value is a bool: the byte 0xFF, inverted, must yield false.
        Assert.True(FlagRegisterSettings.Parse(B64("{\"InversionOperations\":[{\"Index\":0}]}")).TryInterpret(new byte[] { 0xFF }, out v));
        Assert.Equal(false, v.Value);
    }
}
