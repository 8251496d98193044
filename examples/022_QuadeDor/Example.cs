// Example: the host shows 022's four settings controls on one form, passes each its saved data and reads back what it
// would save. Usage: Example TYPE BEGIN END PASSWORD RANGE, e.g. Example 2 08:00 18:00 secret99 "01-02-20 10:00:00+03-04-21 11:30:00".
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using QuadeDor;

static class Example
{
    /// <summary>
    /// B64 and Text are inverses only when given the same Encoding, so each payload below is
    /// decoded with the encoding it was built with: UTF-8 for the plan control and Encoding.Default
    /// for the multicard control.
    /// </summary>
    static string B64(string s, Encoding e) => Convert.ToBase64String(e.GetBytes(s));
    static string Text(string b64, Encoding e) => e.GetString(Convert.FromBase64String(b64));
    /// <summary>
    /// The true argument searches nested child controls too. Single throws unless exactly one
    /// control has that name, and the cast throws if that control is not a T.
    /// </summary>
    static T Find<T>(Control c, string name) where T : Control => (T)c.Controls.Find(name, true).Single();

    [STAThread]
    static void Main(string[] args)
    {
        var plan = new ReaderPassControl();
        // The Left and Top offsets place the four controls in a two-by-two grid at (0,0), (520,0),
        // (0,420) and (520,420).
        var multicard = new DoorMulticardControl { Left = 520 };
        var sadp = new SADPSettingsControl { Top = 420 };
        var range = new DateTimeRangeControl { Top = 420, Left = 520 };
        var form = new Form { Text = "022 settings controls", Width = 1100, Height = 800 };
        form.Controls.AddRange(new Control[] { plan, multicard, sadp, range });
        // Show returns at once and no message loop is started, so every call below runs right
        // after the form appears.
        form.Show();

        plan.SetPlanData(B64($"<HikvisionReaderAccessModesWeekPlan><Monday><Interval type=\"{args[0]}\" begin=\"{args[1]}\" end=\"{args[2]}\"/></Monday></HikvisionReaderAccessModesWeekPlan>", Encoding.UTF8), "1,2,5");
        Console.WriteLine("ReaderPassControl: " + Text(plan.GetDataString(), Encoding.UTF8));
        // The first string is joined with + so that "\x1" is not read together with the following
        // "2" as "\x12", because C# \x takes up to four hex digits.
        multicard.SetupParameters(B64("1\x2Lobby\x1" + "2\x2Vault", Encoding.Default), B64("<HikvisionDoorMulticardRoot><Group id=\"2\" swipe_times=\"3\"/></HikvisionDoorMulticardRoot>", Encoding.Default));
        Console.WriteLine("DoorMulticardControl: " + Text(multicard.GetDataString(), Encoding.Default));
        Find<TextBox>(sadp, "passwordText").Text = args[3];
        Find<CheckBox>(sadp, "activationFlagCheck").Checked = true;
        SADPRoutineSettings.TryParse(sadp.GetSADPRoutineSettingsString(), out var settings);
        Console.WriteLine($"SADPSettingsControl: password {settings.Password}, activate {settings.Activate}, address {settings.IpAddress}:{settings.IpPort}");
        // The range is one argument containing spaces, so it must be quoted on the command line,
        // as in the usage example.
        range.SetupDateTimes(args[4]);
        Console.WriteLine("DateTimeRangeControl: " + range.GetDataString());
        form.Close();
    }
}
