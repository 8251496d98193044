using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Protocol;
using QuadeDor;
using Xunit;

public class RuleTests
{
    [Theory]
    [InlineData((int)EventIOIDs.Speed, new byte[] { 0, 120 }, "120 km/h")]
    [InlineData((int)EventIOIDs.Speed, new byte[] { 1, 100 }, "*Value is not in expected range*")]
    [InlineData((int)EventIOIDs.ExternalVoltage, new byte[] { 0x30, 0xD4 }, "12.5000 V")]
    [InlineData((int)EventIOIDs.AxisX, new byte[] { 0xFF, 0x38 }, "-200 mG")]
    [InlineData((int)EventIOIDs.OverSpeeding, new byte[] { 255 }, "255 km/h")]
    [InlineData((int)EventIOIDs.SleepMode, new byte[] { 2 }, "Deep Sleep")]
    [InlineData((int)EventIOIDs.SleepMode, new byte[] { 9 }, "*Undefined value*")]
    [InlineData((int)EventIOIDs.DallasTemperature1, new byte[] { 0, 0, 0, 235 }, "23.5°C")]
    [InlineData((int)EventIOIDs.DallasTemperature1, new byte[] { 0, 0, 0x27, 0x10 }, "*Value cann`t be converted*")]
    public void IOValueText(int id, byte[] raw, string text)
    {
        EventIOParamsBase p;
        Assert.True(EventIOSync.TryGetParametersSync((EventIOIDs)id, out p));
        Assert.Equal(text, p.GetStringValue(raw));
    }

    [Fact]
    public void RuleControl_ChecksSavedIds_GroupCheckReachesLeaves()
    {
        RuleControl control = new RuleControl();
        control.SetupParameters(Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"EventIOIDs\":[239,24,1000]}")));
        Assert.Equal("{\"EventIOIDs\":[24,239]}", Encoding.UTF8.GetString(Convert.FromBase64String(control.GetDataString())));
        TreeView tree = (TreeView)control.Controls[0].Controls[0];
        TreeNode eventual = tree.Nodes[0], leaf = eventual.Nodes[0];
        eventual.Checked = true;
        Assert.All(eventual.Nodes.Cast<TreeNode>(), n => Assert.True(n.Checked));
        leaf.Checked = false;
        Assert.False(eventual.Checked);
        Assert.Equal(eventual.Nodes.Count + 1, Encoding.UTF8.GetString(Convert.FromBase64String(control.GetDataString())).Split(',').Length);
    }

    [Fact]
    public void EnableRule_OnlyOneOrZero()
    {
        Assert.Equal(1, MiroNor.LoadRule("0|"));
        MiroNor.LoadRule("1|"); // makes the control (here user32 is missing, so it then returns EXCEPTION)
        Assert.Equal(1, MiroNor.EnableRule("yes"));
        Assert.Equal(0, MiroNor.EnableRule("0"));
    }
}
