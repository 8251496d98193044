/*
 * Runs the Sphinx driver root against a local device server and a fresh MariaDB. Link is an xUnit
 * class fixture: it sets up and starts mariadbd on port 20390 in a temporary data folder, creates
 * the personal table with one row, and starts Sphinx.Server with access points 5 and 6. It then
 * builds the root and sends INIT, CHECK and the INITs of access point 5 and output 5.3. The
 * fixture is built once and shared by every test of SphinxDriver, so device and database state
 * carry over between tests. Tests push device commands, check the root's outbound messages with
 * Wait, and check what the device received with Saw, which blocks on the device's Log lines.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using ITV.Misc;
using MySql.Data.MySqlClient;
using QuadeDor;
using Tests.Shared;
using Xunit;

// The driver's root joined as the driver window joins it, linked to the server stand-in on 127.0.0.1:3308.
public sealed class Link : IDisposable
{
    /// <summary>
    /// DbPort 20390 is the port the MariaDB started below listens on.
    /// </summary>
    public readonly Sphinx.Server Device = new Sphinx.Server { Login = "admin", Password = "secret", DbPort = 20390, DbUser = "root" };
    // The controller's MariaDB (TC-DB-MAIN) on 127.0.0.1:20390, a server of the test's own, holding the personal row of user 7.
    public const string Db = "server=127.0.0.1;port=20390;user id=root;database=TC-DB-MAIN";
    /// <summary>
    /// A fresh data folder per fixture, deleted in Dispose.
    /// </summary>
    readonly string data = Path.Combine(Path.GetTempPath(), "sphinx-db-" + Guid.NewGuid().ToString("N"));
    readonly Process mariadb;
    public readonly CollectingSender Sent = new CollectingSender();
    /// <summary>
    /// Lines the device logs. They are added from Device.Log under a lock on the list itself, and
    /// Saw waits on that lock.
    /// </summary>
    readonly List<string> seen = new List<string>();
    readonly SphinxServer root;

    public Link()
    {
        // Creates the system tables in the data folder, which must exist before the daemon can
        // start on it.
        Start("mariadb-install-db", "--no-defaults --user=root --auth-root-authentication-method=normal --datadir=" + data).WaitForExit();
        mariadb = Start("mariadbd", "--no-defaults --user=root --skip-name-resolve --port=20390 --bind-address=127.0.0.1 --socket=" + data + "/sock --datadir=" + data);
        using (var c = new MySqlConnection("server=127.0.0.1;port=20390;user id=root"))
        {
            // Retries every half second while the daemon starts; once i reaches 60 the filter no
            // longer matches and the MySqlException escapes, after about 30 seconds.
            for (int i = 0; ; i++)
                try { c.Open(); break; }
                catch (MySqlException) when (i < 60) { Thread.Sleep(500); }
            // The one personal row names user 7 as 'ITV7|John Smith' with no card format yet;
            // WRITE_SPR fills it in later.
            new MySqlCommand("CREATE DATABASE `TC-DB-MAIN`; CREATE TABLE `TC-DB-MAIN`.personal (NAME varchar(100), CODEKEY_DISP_FORMAT varchar(10));"
                + " INSERT INTO `TC-DB-MAIN`.personal (NAME) VALUES ('ITV7|John Smith')", c).ExecuteNonQuery();
        }
        // Subscribed before Start so no start-up line is missed; PulseAll wakes any Saw waiting on
        // the list.
        Device.Log += s => { lock (seen) { seen.Add(s); Monitor.PulseAll(seen); } };
        Device.Command("ap 5 Door");
        Device.Command("ap 6 Gate");
        Device.Start();
        Program.InitSpr();
        // Program.CreateChild builds the children, and every message the root sends is collected
        // in Sent.
        root = new SphinxServer("1", Program.CreateChild) { MessageSender = Sent };
        const char S = '\u0002';
        // accounts holds 14 base plus 2 extra fields, 16 in all, for user 7 John; the two extra
        // fields are Smith and W58.
        Send("SPHINX_SRV|1|INIT|ip<127.0.0.1>,login<admin>,passw<secret>,dbpassw<x>,work_mode<0>,card_type<32>,include_day<0>,acs_dynamic<0>,port<3306>,dbver<0>"
            + ",access_levels_ex_params_count<0>,access_levels<3" + S + "SPHINX_AP" + S + "5" + S + "*" + S + "0" + S + "0" + S + "0>"
            + ",accounts_params_count<14>,accounts_ex_params_count<2>,accounts<" + string.Join(S.ToString(), "7", "John", "20", "777", "", "", "", "0", "0", "3", "", "", "2", "", "Smith", "W58") + ">");
        Send("SPHINX_SRV|1|CHECK|");
        Send("SPHINX_AP|5|INIT|parent_type<SPHINX_SRV>,parent_id<1>,ap_id<5>,auto_acs_entry<0>,auto_acs_exit<0>,acs_ctrl_entry<1>,acs_ctrl_exit<0>");
        Send("SPHINX_OUTPUT|5.3|INIT|parent_type<SPHINX_AP>,parent_id<5>,number<3>");
        // The constructor returns only once the device has logged a subscribe.
        Saw("subscribe from");
    }

    static Process Start(string exe, string args)
    {
        return Process.Start(new ProcessStartInfo(exe, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
    }

    public void Send(string text)
    {
        Msg msg = new Msg(text);
        root.OnMessage(ref msg);
    }

    public Msg Wait(string action, string param = null, string value = null)
    {
        // Ten-second limit; when param is given, the message must carry exactly that value.
        Msg m = Sent.WaitFor(x => x.Action == action && (param == null || x.GetParam(param) == value), 10000);
        Assert.True(m != null, "no " + action + " " + value);
        return m;
    }

    /// <summary>Waits for a line the stand-in printed for a packet it received.</summary>
    public void Saw(string line)
    {
        // Each pulse rechecks every line logged so far, and a wait that times out fails with the
        // missing line in the message.
        DateTime end = DateTime.Now.AddSeconds(10);
        lock (seen)
            while (!seen.Any(s => s.Contains(line)))
                Assert.True(Monitor.Wait(seen, end - DateTime.Now) || DateTime.Now < end, "device got no " + line);
    }

    public void Dispose()
    {
        // The root is released before the device stops; the database is killed and awaited so its
        // files are free before its folder is removed.
        root.Release();
        Device.Stop();
        mariadb.Kill();
        mariadb.WaitForExit();
        Directory.Delete(data, true);
    }
}

public class SphinxDriver : IClassFixture<Link>
{
    readonly Link link;

    public SphinxDriver(Link link)
    {
        this.link = link;
        // xUnit builds a new SphinxDriver for each test with the same Link, so clearing here
        // leaves each test only its own messages.
        link.Sent.Clear();
    }

    [Fact]
    public void Connect_LogsInSubscribesAndCreatesTheDevices()
    {
        // SYNC_TREE reads the device's access points: 5 is known and updated, while 6, "Gate", is
        // new and is created through CORE.
        link.Send("SPHINX_SRV|1|SYNC_TREE|");
        Msg create = link.Wait("CREATE_OBJECT", "objtype", "SPHINX_AP");
        Assert.Equal(new[] { "Gate", "6", "CORE" }, new[] { create.GetParam("name"), create.GetParam("ap_id"), create.SourceType });
        link.Wait("UPDATE_OBJECT", "objid", "5");
        link.Saw("delegation 1");
        link.Saw("last id");
    }

    [Fact]
    public void DoorMode_SendsTheModeAndEchoesTheOperatorAction()
    {
        // LOCK on the server sets access point 5 to mode 1 and echoes "# lock" as a system
        // message; NORM on the point sends mode 0.
        link.Send("SPHINX_SRV|1|LOCK|");
        link.Saw("mode ap 5 1");
        Assert.Equal("# lock", link.Wait("SYSTEM_MESSAGE").GetParam("param0"));
        link.Wait("LOCKED");
        link.Send("SPHINX_AP|5|NORM|");
        link.Saw("mode ap 5 0");
        link.Wait("NORMAL");
    }

    [Fact]
    public void ApCommands_GoToTheDevice()
    {
        link.Send("SPHINX_AP|5|OPEN_OUT|");
        link.Send("SPHINX_AP|5|RESET|");
        link.Send("SPHINX_AP|5|OP_ACCESS|");
        link.Saw("open ap 5 direction 2");
        link.Saw("reset ap 5");
        link.Saw("operator reply ap 5 allow 1");
    }

    [Fact]
    public void DeviceEvents_BecomeApEventsAndStates()
    {
        // The FE06 event carries facility 12 and card 345, which come out on ACCESS_IN.
        link.Device.Command("event 5 FE06 2 1 32 12 345");
        Msg pass = link.Wait("ACCESS_IN");
        Assert.Equal(new[] { "345", "12" }, new[] { pass.GetParam("card"), pass.GetParam("facility_code") });
        link.Wait("ACCESS_ADUNLOCK");
        link.Device.Command("event 5 FE07 2 6 24 1 2");
        Assert.Contains("(1) 2", link.Wait("ACCESS_DENIED").GetParam("param0"));
        link.Device.Command("event 5 FE08 0 0");
        link.Wait("FIRE_BEGIN");
        Assert.NotNull(link.Sent.WaitFor(m => m.Action == "SET_STATE" && m.GetParam("state").Contains("FIRE"), 10000)); // a state of the test before may come first
        // Cleared so the SET_STATE awaited next is the one caused by PROCESS_ALARM.
        link.Sent.Clear();
        link.Send("SPHINX_AP|5|PROCESS_ALARM|");
        Assert.DoesNotContain("FIRE", link.Wait("SET_STATE").GetParam("state"));
        link.Saw("all states");
        link.Device.Command("opend 5");
        link.Wait("OP_END");
    }

    [Fact]
    public void DeviceStatus_GivesLinkPowerAndOutputs()
    {
        // The first state command loses the point's link; the second sets it again, and the point
        // reports UNLOCKED.
        link.Device.Command("state 5 0 0");
        link.Wait("LINK_LOST");
        link.Device.Command("state 5 1 2");
        link.Wait("LINK_SET");
        link.Wait("UNLOCKED");
        // Variable 13 with bit 28 set moves the point's state to battery power.
        link.Device.Command("var 5 13 " + (1 << 28));
        Assert.NotNull(link.Sent.WaitFor(m => m.GetParam("state").Contains("POWER_ACCU"), 10000));
        // Variable 21 set to 8 reports output 5.3 as ON.
        link.Device.Command("var 5 21 8");
        Assert.Equal("5.3", link.Wait("ON").SourceId);
        // Two link-quality readings 200 ms apart, after which PROGRESS_PARAMS is expected.
        link.Device.Command("quality 5 128");
        Thread.Sleep(200);
        link.Device.Command("quality 5 255");
        link.Wait("PROGRESS_PARAMS");
    }

    [Fact]
    public void BatteryReportedTwice_StaysOnBattery()
    {
        // FE0F ending 0 reports line power and ending 1 battery; a repeated battery report must
        // keep the state on battery.
        link.Device.Command("event 5 FE0F 0 0");
        link.Wait("POWER_LINE");
        link.Device.Command("event 5 FE0F 0 1");
        Msg first = link.Wait("POWER_ACCU");
        link.Device.Command("event 5 FE0F 0 1");
        Assert.NotNull(link.Sent.WaitFor(m => m.Action == "POWER_ACCU" && !ReferenceEquals(m, first), 10000));
        // Sent.Sent is the full list of messages, and the newest SET_STATE must still name
        // POWER_ACCU.
        Assert.Contains("POWER_ACCU", link.Sent.Sent.Last(m => m.Action == "SET_STATE").GetParam("state"));
    }

    [Fact]
    public void BatteryVariableTwice_ThenLinePower_LeavesBattery()
    {
        // Line power, then battery twice; the 200 ms pauses give each change time to be handled
        // before the next.
        link.Device.Command("var 5 13 0");
        Thread.Sleep(200);
        link.Device.Command("var 5 13 " + (1 << 28));
        Assert.NotNull(link.Sent.WaitFor(m => m.GetParam("state").Contains("POWER_ACCU"), 10000));
        link.Device.Command("var 5 13 " + (1 << 28));
        Thread.Sleep(200);
        // Cleared so the SET_STATE awaited is the one after line power returns.
        link.Sent.Clear();
        link.Device.Command("var 5 13 0");
        Assert.DoesNotContain("POWER_ACCU", link.Wait("SET_STATE").GetParam("state"));
    }

    [Fact]
    public void AccessRequest_IsAnsweredAndRaisedWhereThePlatformDecides()
    {
        // An access request from point 5 for card 345 is answered to the device with reason 3 and
        // raised as OP_REQUEST_IN.
        link.Device.Command("request 5 12 345 1");
        link.Saw("reason 3 direction 32");
        Msg req = link.Wait("OP_REQUEST_IN");
        Assert.Equal(new[] { "3", "345" }, new[] { req.GetParam("deny_reason"), req.GetParam("card") });
        // The same request with a last value of 2 is answered with direction 0.
        link.Device.Command("request 5 12 345 2");
        link.Saw("reason 3 direction 0");
        // A request from point 9, which the device was not given, is answered with reason 5.
        link.Device.Command("request 9 12 345 1");
        link.Saw("reason 5");
    }

    [Fact]
    public void WriteSpr_ClearsWritesRulesAndSyncs()
    {
        // WRITE_SPR clears the device database, writes the access rules, then syncs; the personal
        // row's name ends up among the device's employees.
        link.Send("SPHINX_SRV|1|WRITE_SPR|");
        link.Wait("SYSTEM_MESSAGE", "param0", "Database successfully cleared.");
        link.Saw("db 0");
        link.Saw("ITVFullAccess -> ");
        link.Wait("SYSTEM_MESSAGE", "param0", "Success");
        link.Saw("sync");
        Assert.Contains("ITV7|John Smith", link.Device.Employees.Values);
    }

    [Fact]
    public void WriteSpr_SetsTheCardFormatOfTheUsersRow()
    {
        // Runs the same write, then reads the user's row straight from MariaDB: W58, the last
        // accounts field, is stored as the card format.
        link.Send("SPHINX_SRV|1|WRITE_SPR|");
        link.Wait("SYSTEM_MESSAGE", "param0", "Success");
        using (var c = new MySqlConnection(Link.Db))
        {
            c.Open();
            Assert.Equal("W58", new MySqlCommand("SELECT CODEKEY_DISP_FORMAT FROM personal WHERE NAME = 'ITV7|John Smith'", c).ExecuteScalar());
        }
    }

    [Fact]
    public void CheckAutoExist_WithoutAPlateIsAnError()
    {
        // An empty lic_plate yields CHECK_AUTO_ERROR with a non-empty message.
        link.Send("SPHINX_SRV|1|CHECK_AUTO_EXIST|lic_plate<>");
        Assert.NotEmpty(link.Wait("CHECK_AUTO_ERROR").GetParam("param0"));
    }
}
