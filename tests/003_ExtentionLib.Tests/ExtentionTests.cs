/*
 * Drives ExtentionMain in two ways. Direct calls check its name, its bound parameter names and its
 * short-value text. The dialog runs in a child PluginHost process under mono. Each run gets a
 * script on stdin: "obj" lines for the object tree, a "dialog" line with an optional stored value,
 * then "ui" lines that set controls and press apply or cancel. The host prints the tree and a
 * "result" line whose last word is the new value: base64 of XML in the default encoding, one
 * element per object with a guid attribute and six option children. Several tests feed one run's
 * result into the next to check round trips.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using ExtentionLib;
using QuadeDor;
using Xunit;

// Jobs through ExtentionMain, the class the host creates: plain entries in-process, the dialog through the
// PluginHost program (the host UI), with the core's objects given as "obj" lines.
public class ExtentionJobs
{
    /// <summary>
    /// R is the guid of the APL2 root, A of the APL2_AAN reader and G of the visitor group; the
    /// drive's guid appears only inline in Tree.
    /// </summary>
    const string R = "11111111-1111-1111-1111-111111111111", A = "33333333-3333-3333-3333-333333333333", G = "44444444-4444-4444-4444-444444444444";
    /// <summary>
    /// Each obj line gives type, guid, parent guid ("-" for none) and display name, so the tree is
    /// root, drive under it, reader under the drive, and the group directly under the root; "ui
    /// mainTree" later selects a node by its display name.
    /// </summary>
    const string Tree = "obj APL2 " + R + " - Ctrl\nobj APL2_DRV 22222222-2222-2222-2222-222222222222 " + R + " Drv\n" +
        "obj APL2_AAN " + A + " 22222222-2222-2222-2222-222222222222 Rdr\nobj APL2_AAN_VIS_GROUP " + G + " " + R + " Guests\n";
    /// <summary>
    /// Used only for in-process calls; every dialog run makes its own instance inside the host
    /// process.
    /// </summary>
    readonly ExtentionMain ext = new ExtentionMain();

    /// <summary>
    /// Writes the whole script and closes stdin so the host reaches end of input; stdout is read
    /// asynchronously before waiting, so a host that fills the pipe cannot block while the test
    /// waits for exit; a host still running after 60 s is killed so the test cannot hang.
    /// </summary>
    static string Host(string script)
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        var p = Process.Start(new ProcessStartInfo("mono", "PluginHost.exe ExtentionLib.dll")
            { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
        p.StandardInput.Write(script);
        p.StandardInput.Close();
        var output = p.StandardOutput.ReadToEndAsync();
        if (!p.WaitForExit(60000)) p.Kill();
        Assert.True(p.HasExited && output.Wait(5000));
        return output.Result;
    }

    /// <summary>
    /// Exactly one line may start with "result " (Single throws otherwise), its second word must
    /// equal dialogResult, and the last space-separated word is returned, e.g. "result OK abc"
    /// gives "abc".
    /// </summary>
    static string Value(string output, string dialogResult = "OK")
    {
        string line = output.Split('\n').Single(l => l.StartsWith("result "));
        Assert.StartsWith("result " + dialogResult + " ", line);
        return line.Substring(line.LastIndexOf(' ') + 1);
    }

    /// <summary>
    /// Undoes the value encoding: base64 to bytes, bytes to text with Encoding.Default, text to
    /// XML; tests that build values themselves use the same encoding the other way.
    /// </summary>
    static XElement Xml(string value) { return XElement.Parse(Encoding.Default.GetString(Convert.FromBase64String(value))); }

    /// <summary>
    /// Returns the one child with this element name and guid attribute, null if none, and throws if
    /// two match.
    /// </summary>
    static XElement Opt(XElement root, string name, string guid) { return root.Elements(name).SingleOrDefault(e => (string)e.Attribute("guid") == guid); }

    [Fact]
    public void HostBindsTheExtensionToItsParam()
    {
        Assert.Equal("Apl2ParamExt", ext.ExtentionName);
        Assert.Equal(new[] { "apl2_ext" }, ext.SuiatableParamNames);
    }

    [Fact]
    public void ShortValueTellsConfiguredFromUnconfigured()
    {
        // Any non-blank string gives the configured label, while a blank string or a non-string
        // value gives the unconfigured one; a foreign parameter name gets empty text and no dialog
        // at all.
        Assert.Equal("(Выбрать приоритетные группы)...", ext.CreateShortStringValue("apl2_ext", "PEE+"));
        Assert.Equal("Несконфигурирован..", ext.CreateShortStringValue("apl2_ext", " "));
        Assert.Equal("Несконфигурирован..", ext.CreateShortStringValue("apl2_ext", 5));
        Assert.Equal("", ext.CreateShortStringValue("other", "PEE+"));
        Assert.Null(ext.GetExtentionDialogForm("other", "", null));
    }

    [Fact]
    public void DialogBuildsTheTreeAndAppliesRootOptions()
    {
        string output = Host(Tree + "dialog apl2_ext\nui mainTree Ctrl\nui useLongTimesCheck 1\nui visEscortTypeCombo 1\nui visEscortGroupOrListCombo 1\nui applyButton\n");
        Assert.StartsWith("tree APL2\n", output);
        XElement root = Xml(Value(output));
        XElement o = Opt(root, "APL2", R);
        // Children in order: both host-check flags false, UseLongTimes true, AllowOnePass false,
        // escort type 1, and the group picked at index 1 stored as G's guid.
        Assert.Equal(new[] { "false", "false", "true", "false", "1", G }, o.Elements().Select(e => e.Value));
        // Only the root gets an entry because no other node was customized.
        Assert.Single(root.Elements());
    }

    [Fact]
    public void CustomizeClonesRootOptionsIntoReaderAndUncustomizeDropsThem()
    {
        string start = Value(Host(Tree + "dialog apl2_ext\nui mainTree Ctrl\nui useLongTimesCheck 1\nui applyButton\n"));
        // The reader's new entry starts as a copy of the root's options, so UseLongTimes set on
        // the root shows up on it, while AllowOnePass ticked on the reader leaves the root's
        // false.
        XElement custom = Xml(Value(Host(Tree + "dialog apl2_ext " + start + "\nui mainTree Rdr\nui customizeCheck 1\nui allowOnePassCheck 1\nui applyButton\n")));
        Assert.Equal("true", Opt(custom, "APL2_AAN", A).Element("UseLongTimes").Value);
        Assert.Equal("true", Opt(custom, "APL2_AAN", A).Element("AllowOnePass").Value);
        Assert.Equal("false", Opt(custom, "APL2", R).Element("AllowOnePass").Value);
        // The customized XML is encoded again by the test and fed back; unticking customize
        // removes the reader's entry.
        string back = Value(Host(Tree + "dialog apl2_ext " + Convert.ToBase64String(Encoding.Default.GetBytes(custom.ToString())) + "\nui mainTree Rdr\nui customizeCheck 0\nui applyButton\n"));
        Assert.Null(Opt(Xml(back), "APL2_AAN", A));
    }

    [Fact]
    public void CancelReturnsTheStoredValue()
    {
        string stored = Value(Host(Tree + "dialog apl2_ext\nui mainTree Ctrl\nui allowOnePassCheck 1\nui applyButton\n"));
        // Cancel returns the stored value unchanged, with "Cancel" as the result word, even though
        // a checkbox was toggled first.
        Assert.Equal(stored, Value(Host(Tree + "dialog apl2_ext " + stored + "\nui mainTree Ctrl\nui allowOnePassCheck 0\nui cancelButton\n"), "Cancel"));
    }

    [Fact]
    public void EscortTypeChangeIsKeptAndResetsTheGroup()
    {
        string stored = Value(Host(Tree + "dialog apl2_ext\nui mainTree Ctrl\nui visEscortTypeCombo 1\nui visEscortGroupOrListCombo 1\nui applyButton\n"));
        // Switching escort type from 1 to 3 keeps 3 and resets the group guid to the empty guid,
        // so a group picked for the old type does not carry over.
        XElement o = Opt(Xml(Value(Host(Tree + "dialog apl2_ext " + stored + "\nui mainTree Ctrl\nui visEscortTypeCombo 3\nui applyButton\n"))), "APL2", R);
        Assert.Equal("3", o.Element("VisEscortType").Value);
        Assert.Equal(Guid.Empty.ToString(), o.Element("VisEscortGroupGuid").Value);
    }

    [Fact]
    public void OptionsOfObjectsGoneFromTheTreeAreDropped()
    {
        string stored = Value(Host(Tree + "dialog apl2_ext\nui mainTree Rdr\nui customizeCheck 1\nui applyButton\n"));
        // The second tree keeps only the first root line and adds a second root with guid G; the
        // stored reader entry has no node any more and is dropped, leaving root entries in the
        // order R then G.
        XElement root = Xml(Value(Host(Tree.Split('\n')[0] + "\nobj APL2 " + G + " - Ctrl2\ndialog apl2_ext " + stored + "\nui mainTree Ctrl2\nui useLongTimesCheck 1\nui applyButton\n")));
        Assert.Equal(new[] { R, G }, root.Elements().Select(e => (string)e.Attribute("guid")));
        // A stored value that is not base64 makes the host print an "error " line.
        Assert.Contains("error ", Host("dialog apl2_ext not-base64\n"));
    }

    [Fact]
    public void ExtractKeepsOnlyWellFormedEntries()
    {
        // Builds the six option elements with boolean text in mixed forms ("True", "true", "1",
        // "false") so the parse rules show in the result.
        string Opts(string guid, string vis) => "<HostCheckBeforeDenied>True</HostCheckBeforeDenied><HostCheckBeforeGrant>true</HostCheckBeforeGrant>" +
            "<UseLongTimes>1</UseLongTimes><AllowOnePass>false</AllowOnePass><VisEscortType>" + vis + "</VisEscortType><VisEscortGroupGuid>" + guid + "</VisEscortGroupGuid>";
        // Four entries: root R with escort type 7, a reader with guid "bad", reader A with escort
        // type 300 (beyond a byte), and a second root G.
        string xml = "<EvmeriaSDK2ExtRoot><APL2 guid='" + R + "'>" + Opts(G, "7") + "</APL2><APL2_AAN guid='bad'>" + Opts(G, "1") + "</APL2_AAN>" +
            "<APL2_AAN guid='" + A + "'>" + Opts(G, "300") + "</APL2_AAN><APL2 guid='" + G + "'>" + Opts(G, "1") + "</APL2></EvmeriaSDK2ExtRoot>";
        PersonOptionsExtractor.Extract(Convert.ToBase64String(Encoding.Default.GetBytes(xml)), out var roots, out var aans);
        PersonOptions o = roots[new Guid(R)];
        // Only lowercase "true" reads as true: "True" and "1" both come out false.
        Assert.Equal(new object[] { false, true, false, false, (byte)7, new Guid(G) },
            new object[] { o.HostCheckBeforeDenied, o.HostCheckBeforeGrant, o.UseLongTimes, o.AllowOnePass, o.VisEscortType, o.VisEscortGroupGuid });
        // Of the four entries only root R survives, and neither reader entry is kept.
        Assert.Single(roots);
        Assert.Empty(aans);
        // A root element of another name yields empty dictionaries rather than an error.
        PersonOptionsExtractor.Extract(Convert.ToBase64String(Encoding.Default.GetBytes("<Other/>")), out roots, out aans);
        Assert.Empty(roots);
    }
}
