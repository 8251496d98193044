/*
 * Tests the settings controls by hosting each one in a visible form, feeding it data through its
 * own setup calls, working its child controls by name and reading the result back from its data
 * string. Shown has to come first so that handles and layout exist. Get finds a child by name
 * anywhere below the control. B64 and Xml wrap and unwrap the base64 XML the controls exchange,
 * and Plan and Groups flatten it into short strings. Mouse, X and M drive the day ruler in pixels,
 * converting minutes through its borders.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using QuadeDor;
using SharpUtils;
using Xunit;

// No entry class is in the tree: the host shows each public control in its settings window and passes the data in and
// out through the control's own calls (SetPlanData/GetDataString, SetupParameters, ...); the user works the controls.
public class ControlTests
{
    static T Shown<T>(T control) where T : Control
    {
        // Showing the form creates handles and runs layout, and the ruler borders used by X depend
        // on that layout.
        var window = new Form { ClientSize = new System.Drawing.Size(800, 500) };
        window.Controls.Add(control);
        window.Show();
        return control;
    }

    /// <summary>
    /// Find searches recursively, and Single throws when no child or more than one child has the
    /// name.
    /// </summary>
    static T Get<T>(Control c, string name) where T : Control { return (T)c.Controls.Find(name, true).Single(); }

    /// <summary>
    /// UTF-8 is used unless another encoding is given; the multicard control uses Encoding.Default
    /// in both directions.
    /// </summary>
    static string B64(string s, Encoding e = null) { return Convert.ToBase64String((e ?? Encoding.UTF8).GetBytes(s)); }

    static XElement Xml(string b64, Encoding e = null) { return XElement.Parse((e ?? Encoding.UTF8).GetString(Convert.FromBase64String(b64))); }

    // Days with intervals, as "Day:type/begin-end,..."
    static string Plan(ReaderPassControl c)
    {
        // Days without intervals are left out, so an empty plan gives an empty string. A Monday
        // interval of type 2 from 08:00 to midnight reads "Monday:2/480-1440".
        return string.Join(" ", Xml(c.GetDataString()).Elements().Where(d => d.HasElements).Select(d => d.Name + ":" +
            string.Join(",", d.Elements().Select(i => $"{(string)i.Attribute("type")}/{(string)i.Attribute("begin")}-{(string)i.Attribute("end")}"))));
    }

    // The user on the day ruler: Mono's font scales it, so minutes and x are taken from its borders.
    static void Mouse(Control c, string e, int minute)
    {
        // The protected mouse handler is invoked by reflection with the left button, at y 30 and
        // at the x for the minute.
        typeof(Control).GetMethod(e, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, X(c, minute), 30, 0) });
    }

    /// <summary>
    /// Maps minutes linearly onto the pixels between the left and right borders over 1440 minutes.
    /// With borders 10 and 730, minute 720 gives 10 + round(720 * 720 / 1440) = 370.
    /// </summary>
    static int X(Control c, int minute) { var r = ((IntervalControl)c).GetBorders(); return r.Item1 + (int)Math.Round(minute * (r.Item2 - r.Item1) / 1440.0); }

    /// <summary>
    /// Gives the minute the control will read back for that pixel, so expectations include pixel
    /// rounding. With borders 10 and 730, minute 601 maps to x 310 (300.5 rounds to even), which
    /// reads back as 600.
    /// </summary>
    static int M(Control c, int minute) { var r = ((IntervalControl)c).GetBorders(); return (int)Math.Round((X(c, minute) - r.Item1) * 1440.0 / (r.Item2 - r.Item1)); }

    [Fact]
    public void WeekPlanLoadsOnlyKnownModesAndSavesTheDayEndAs1440()
    {
        var c = Shown(new ReaderPassControl());
        // Monday's 08:00-24:00 becomes 480-1440 and Sunday's end 1439 is saved as 1440. Tuesday
        // keeps only 5/60-120, dropping the type 23 interval and the interval with a non-numeric
        // begin.
        c.SetPlanData(B64("<HikvisionReaderAccessModesWeekPlan><Monday><Interval type=\"2\" begin=\"08:00\" end=\"24:00\"/></Monday>" +
            "<Tuesday><Interval type=\"23\" begin=\"0\" end=\"60\"/><Interval type=\"5\" begin=\"x\" end=\"90\"/><Interval type=\"5\" begin=\"60\" end=\"120\"/></Tuesday>" +
            "<Sunday><Interval type=\"1\" begin=\"0\" end=\"1439\"/></Sunday></HikvisionReaderAccessModesWeekPlan>"), "2,5,23,x");
        Assert.Equal("Sunday:1/0-1440 Monday:2/480-1440 Tuesday:5/60-120", Plan(c));
        Assert.Equal(new[] { true, true, false, true, false }, new[] { 1, 2, 4, 5, 23 }.Select(i => Get<RadioButton>(c, "acsTypeRadio" + i).Enabled));
        // Nothing is selected after loading, so the time pickers stay disabled.
        Assert.False(Get<DateTimePicker>(c, "intervalStartPicker").Enabled);
    }

    [Fact]
    public void UserDrawsMovesEditsAndRemovesIntervalsInTheCheckedMode()
    {
        var c = Shown(new ReaderPassControl());
        // Empty data with only mode 7 allowed; once radio 7 is checked, newly drawn intervals get
        // type 7.
        c.SetPlanData("", "7");
        Get<RadioButton>(c, "acsTypeRadio7").Checked = true;
        var wed = Get<IntervalControl>(c, "intervalWed");
        // Dragging from 600 to 720 draws an interval and selects it, which enables the pickers
        // with its bounds.
        Mouse(wed, "OnMouseDown", 600); Mouse(wed, "OnMouseMove", 720); Mouse(wed, "OnMouseUp", 720);
        DateTimePicker start = Get<DateTimePicker>(c, "intervalStartPicker"), end = Get<DateTimePicker>(c, "intervalEndPicker");
        Assert.True(start.Enabled);
        Assert.Equal(new[] { M(wed, 600), M(wed, 720) }, new[] { (int)start.Value.TimeOfDay.TotalMinutes, (int)end.Value.TimeOfDay.TotalMinutes });
        // Setting the end picker to 690 (11:30) changes the selected interval directly.
        end.Value = DateTime.Today.AddMinutes(690);
        Assert.Equal($"Wednesday:7/{M(wed, 600)}-690", Plan(c));
        // A drag inside the interval from 650 to 670 moves it by the pixel-rounded difference, so
        // both of its bounds shift by moved.
        int moved = M(wed, 670) - M(wed, 650), begin = M(wed, 600) + moved;
        Mouse(wed, "OnMouseDown", 650); Mouse(wed, "OnMouseMove", 670); Mouse(wed, "OnMouseUp", 670);
        Mouse(wed, "OnMouseDown", 980); Mouse(wed, "OnMouseUp", 980); // a click draws nothing
        Mouse(wed, "OnMouseDown", 580); Mouse(wed, "OnMouseMove", 780); Mouse(wed, "OnMouseUp", 780); // stops at the next one
        // The moved interval is listed first, and the one drawn from 580 ends at its begin.
        Assert.Equal($"Wednesday:7/{begin}-{690 + moved},7/{M(wed, 580)}-{begin}", Plan(c));
        // The click selects the moved interval, and the first item of the control's menu removes
        // it.
        Mouse(wed, "OnMouseDown", 660); Mouse(wed, "OnMouseUp", 660);
        ((ContextMenuStrip)typeof(IntervalControl).GetField("mainMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wed)).Items[0].PerformClick();
        Assert.Equal($"Wednesday:7/{M(wed, 580)}-{begin}", Plan(c));
    }

    static string Groups(DoorMulticardControl c)
    {
        // Lists each Group element as id "x" swipe_times, in document order.
        return string.Join(",", Xml(c.GetDataString(), Encoding.Default).Elements("Group").Select(g => g.Attribute("id").Value + "x" + g.Attribute("swipe_times").Value));
    }

    static DoorMulticardControl Multicard(int groups, string saved)
    {
        var c = Shown(new DoorMulticardControl());
        // The group list is "id\x2name" records joined by "\x1", base64 in Encoding.Default like
        // the saved XML.
        c.SetupParameters(B64(string.Join("\x1", Enumerable.Range(1, groups).Select(i => i + "\x2" + "Group " + i)), Encoding.Default),
            B64("<HikvisionDoorMulticardRoot>" + saved + "</HikvisionDoorMulticardRoot>", Encoding.Default));
        return c;
    }

    [Fact]
    public void MulticardGroupsAreAddedOrderedSwipedAndRemoved()
    {
        // Id 9 is not in the group list and "x" is not a number, so only 2x3 is loaded. The left
        // list shows the groups still unused.
        var c = Multicard(3, "<Group id=\"2\" swipe_times=\"3\"/><Group id=\"9\" swipe_times=\"1\"/><Group id=\"3\" swipe_times=\"x\"/>");
        ListView groups = Get<ListView>(c, "groupsListView"), result = Get<ListView>(c, "groupsResultListView");
        Assert.Equal("2x3", Groups(c));
        Assert.Equal(new[] { "Group 1", "Group 3" }, groups.Items.Cast<ListViewItem>().Select(i => i.Text));
        // Group 1 is appended at result index 1, so down is disabled. Moving it up and raising its
        // swipe count once gives 1x2.
        groups.Items[0].Selected = true;
        Get<Button>(c, "groupAddBtn").PerformClick();
        result.Items[1].Selected = true;
        Assert.False(Get<Button>(c, "groupDownBtn").Enabled);
        Get<Button>(c, "groupUpBtn").PerformClick();
        Get<Button>(c, "swipeUpBtn").PerformClick();
        Assert.Equal("1x2,2x3", Groups(c));
        result.Items[0].Selected = false;
        result.Items[1].Selected = true;
        // The removed group 2 goes back to the left list, which stays sorted by name.
        Get<Button>(c, "groupRemoveBtn").PerformClick();
        Assert.Equal("1x2", Groups(c));
        Assert.Equal(new[] { "Group 2", "Group 3" }, groups.Items.Cast<ListViewItem>().Select(i => i.Text));
    }

    [Fact]
    public void MulticardKeepsSevenGroupsAndSwipesWithin1To255()
    {
        // With seven groups added, Add stays disabled even with a group selected. Group 1 is
        // already at 255 and group 2 is at 1, and the expected "1x255,2x1" shows neither count
        // changes.
        var c = Multicard(8, string.Concat(Enumerable.Range(1, 7).Select(i => $"<Group id=\"{i}\" swipe_times=\"{(i == 1 ? 255 : 1)}\"/>")));
        Get<ListView>(c, "groupsListView").Items[0].Selected = true;
        Assert.False(Get<Button>(c, "groupAddBtn").Enabled);
        ListView result = Get<ListView>(c, "groupsResultListView");
        result.Items[0].Selected = true;
        Get<Button>(c, "swipeUpBtn").PerformClick();
        result.Items[0].Selected = false;
        result.Items[1].Selected = true;
        Get<Button>(c, "swipeDownBtn").PerformClick();
        Assert.StartsWith("1x255,2x1,", Groups(c));
    }

    [Fact]
    public void MulticardGapInTheSelectionCannotBeMovedSoNoGroupIsLost()
    {
        var c = Multicard(7, string.Concat(Enumerable.Range(1, 7).Select(i => $"<Group id=\"{i}\" swipe_times=\"1\"/>")));
        ListView result = Get<ListView>(c, "groupsResultListView");
        // Rows 1, 2, 4 and 5 leave a gap at 3; moving them up changes nothing, so all seven groups
        // stay in their order.
        foreach (int i in new[] { 1, 2, 4, 5 }) result.Items[i].Selected = true; // 1+2+4+5 = (1+5)*4/2
        Get<Button>(c, "groupUpBtn").PerformClick();
        Assert.Equal("1x1,2x1,3x1,4x1,5x1,6x1,7x1", Groups(c));
    }

    [Fact]
    public void SadpSettingsNeedAnActionAnEightCharacterPasswordAndValidAddresses()
    {
        var c = Shown(new SADPSettingsControl());
        // A 7-character password keeps the activation box disabled, and the 8th character enables
        // it.
        Get<TextBox>(c, "passwordText").Text = "1234567";
        Assert.False(Get<CheckBox>(c, "activationFlagCheck").Enabled);
        Get<TextBox>(c, "passwordText").Text = "12345678";
        // With no action chosen the settings string is empty, the same as with an invalid address.
        Assert.Equal("", c.GetSADPRoutineSettingsString());
        Get<CheckBox>(c, "activationFlagCheck").Checked = true;
        SADPRoutineSettings s;
        Assert.True(SADPRoutineSettings.TryParse(c.GetSADPRoutineSettingsString(), out s));
        Assert.Equal(new object[] { "12345678", true, false, "192.0.0.64", (ushort)8000 }, new object[] { s.Password, s.Activate, s.SetupNetwork, s.IpAddress, s.IpPort });
        Get<CheckBox>(c, "setupNetworkFlagCheck").Checked = true;
        Assert.True(Get<GroupBox>(c, "networkGroup").Enabled);
        // An address with three parts gives an empty string.
        Get<TextBox>(c, "ipAddrEdit").Text = "127.0.0";
        Assert.Equal("", c.GetSADPRoutineSettingsString());
        Get<TextBox>(c, "ipAddrEdit").Text = "127.0.0.1";
        Assert.True(SADPRoutineSettings.TryParse(c.GetSADPRoutineSettingsString(), out s));
        Assert.Equal(new object[] { true, "127.0.0.1" }, new object[] { s.SetupNetwork, s.IpAddress });
    }

    [Fact]
    public void DateTimeRangeRoundTripsAndFallsBackToTheFullRange()
    {
        var c = Shown(new DateTimeRangeControl());
        // Each bound is "dd-MM-yy HH:mm:ss" and the two are joined by "+". A single value without
        // "+" falls back to the full range 01-01-00 to 01-01-57.
        c.SetupDateTimes("01-02-20 10:00:00+03-04-21 11:30:00");
        Assert.Equal("01-02-20 10:00:00+03-04-21 11:30:00", c.GetDataString());
        c.SetupDateTimes("01-02-20 10:00:00");
        Assert.Equal("01-01-00 00:00:00+01-01-57 00:00:00", c.GetDataString());
        // Bounds just inside the full range are kept as given.
        c.SetupDateTimes("02-01-00 00:00:00+31-12-56 00:00:00");
        Assert.Equal("02-01-00 00:00:00+31-12-56 00:00:00", c.GetDataString());
    }

    [Fact]
    public void HelpersConvertBcdAndReadAMissingSettingAsItsDefault()
    {
        // toBCD puts the tens in the high nibble, so 42 becomes 0x42. 0x4A has a low nibble of 10,
        // which is not a decimal digit, so it throws.
        Assert.Equal(new byte[] { 0x42, 42 }, new[] { BSDParser.toBCD(42), BSDParser.fromBCD(0x42) });
        Assert.Throws<ArgumentException>(() => BSDParser.fromBCD(0x4A));
        // A missing setting reads as the given default, and writing it returns false.
        Assert.Equal("def", ModuleRegInfo.GetValue("none", "def"));
        Assert.False(ModuleRegInfo.SetValue("none", "x"));
    }
}
