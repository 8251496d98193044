/*
 * Drives the access-control root through message text, as the host would. The constructor gets the
 * program's non-public child factory by reflection, primes SprParser's parameter names and clears
 * the palm template cache singleton, so each test starts fresh. A loopback TcpListener on a free
 * port stands in for terminals. Bs4Online accepts one connection and gives the test a writer and
 * reader for the line protocol; Terminal accepts every connection on background threads, greets
 * each and drains it. Outgoing messages are collected and awaited by action, with timeouts.
 * DorranorRules checks the shift-work interval rule on its own.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using ITV;
using ITV.AppSetting;
using ITV.Misc;
using QuadeDor;
using SharpUtils;
using Tests.Shared;
using Xunit;

// Jobs through Root as DebugForm joins it (Program's createDelegate); the terminal is a local TCP peer of stubs/TorlarelSdk.
public class DorranorJobs : IDisposable
{
    readonly CollectingSender core = new CollectingSender();
    readonly Root root;
    /// <summary>
    /// Port 0 lets the system pick a free port; tests put LocalEndpoint's port into ip_port.
    /// </summary>
    readonly TcpListener terminal = new TcpListener(IPAddress.Loopback, 0);

    public DorranorJobs()
    {
        // Binds the non-public static QuadeDor.Program.createDelegate to CreateChildDelegate; the
        // bind throws if the signature does not match.
        var create = (CreateChildDelegate)Delegate.CreateDelegate(typeof(CreateChildDelegate),
            typeof(Root).Assembly.GetType("QuadeDor.Program").GetMethod("createDelegate", BindingFlags.NonPublic | BindingFlags.Static));
        SprParser.Init(new System.Collections.Generic.Dictionary<int, string> { { 0, "surname" }, { 1, "patronymic" }, { 2, "torlarel2_fingerprint" } }, null,
            new System.Collections.Generic.List<string> { "palm_veins", "torlarel2_fingerprint", "torlarel_face", "surname", "patronymic" }); // as Main does
        typeof(Root).Assembly.GetType("QuadeDor.TemplatesCacheHelper").GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static)
            .SetValue(null, null); // each Root is a fresh program run; a released one shut the palm cache down
        root = new Root("1", create) { MessageSender = core };
        terminal.Start();
        // The root INIT opens no connection; terminals are created later by child INITs.
        Send("DORRANOR|1|INIT|ident_use<0>,accounts_params_count<14>,accounts_ex_params_count<3>");
    }

    public void Dispose() { root.Release(); terminal.Stop(); }

    void Send(string text) { Msg m = new Msg(text); root.OnMessage(ref m); }
    /// <summary>
    /// Waits up to 15 seconds for the first message with that action, or returns null.
    /// </summary>
    Msg Wait(string action, int ms = 15000) { return core.WaitFor(m => m.Action == action, ms); }

    StreamReader Bs4Online(StreamWriter[] w, string type = "DORRANOR_BS4", string pars = "")
    {
        // pars is appended directly, so it must start with a comma. The array stands in for an out
        // parameter because the reader is the return value.
        Send($"{type}|11|INIT|parent_type<DORRANOR>,parent_id<1>,ip<127.0.0.1>,ip_port<{((IPEndPoint)terminal.LocalEndpoint).Port}>,serial<7001>,system_mode<0>{pars}");
        // Blocks until the driver connects for this controller.
        var s = terminal.AcceptTcpClient().GetStream();
        w[0] = new StreamWriter(s, Encoding.ASCII) { AutoFlush = true, NewLine = "\n" };
        // The greeting's serial 7001 matches serial<7001> in the INIT.
        w[0].WriteLine("HELLO 7001 TORLAREL4_2_15b");
        return new StreamReader(s, Encoding.ASCII);
    }

    // A terminal that takes every connection (the driver reconnects after INIT), greets it and reads what it is sent.
    void Terminal(string type, string pars)
    {
        new System.Threading.Thread(() =>
        {
            try
            {
                while (true)
                {
                    var s = terminal.AcceptTcpClient().GetStream();
                    // Greets with serial 7003 to match serial<7003>, then drains the stream so the
                    // driver's writes never stall.
                    new StreamWriter(s, Encoding.ASCII) { AutoFlush = true, NewLine = "\n" }.WriteLine("HELLO 7003 FW_1_0");
                    new System.Threading.Thread(() => { try { s.CopyTo(Stream.Null); } catch (Exception) { } }) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }
        }) { IsBackground = true }.Start();
        Send($"{type}|13|INIT|parent_type<DORRANOR>,parent_id<1>,ip<127.0.0.1>,ip_port<{((IPEndPoint)terminal.LocalEndpoint).Port}>,serial<7003>,system_mode<0>{pars}");
    }

    // A photo as the host keeps it (InstallPath\Bmp\Person\<id>.bmp): a textured skin-coloured oval on a blue wall.
    static void Photo(string id, int shift)
    {
        // Photos go under the host's InstallPath as read from its settings.
        string dir = Path.Combine(ITVRegInfo.GetValue("InstallPath", IntellectRoot.Root), "Bmp", "Person");
        Directory.CreateDirectory(dir);
        // Seeded with shift, so each photo's noise can be reproduced.
        var rnd = new Random(shift);
        using (var b = new Bitmap(200, 240, PixelFormat.Format24bppRgb)) // 24-bit, as the face SDK reads it (Mono's Bitmap.Clone does not convert 32-bit)
        {
            for (int y = 0; y < 240; y++)
                for (int x = 0; x < 200; x++)
                {
                    // An oval centred at (100 + shift, 120) with radii 60 and 80; for shift -12
                    // the centre is x = 88.
                    double dx = (x - 100 - shift) / 60.0, dy = (y - 120) / 80.0;
                    int n = rnd.Next(-10, 11);
                    // Inside the oval, skin tones vary by -10 to +10 per pixel; outside, the wall
                    // is flat.
                    b.SetPixel(x, y, dx * dx + dy * dy <= 1 ? Color.FromArgb(220 + n, 170 + n, 140 + n) : Color.FromArgb(60, 90, 150));
                }
            b.Save(Path.Combine(dir, id + ".bmp"), ImageFormat.Bmp);
        }
    }

    [Fact]
    public void WriteSpr_QuasarTwoPhotoUsers_BothWrittenWithFaceTemplates()
    {
        foreach (var id in new[] { "931", "932" })
        {
            // Opposite shifts give the two users different photos.
            Photo(id, id == "931" ? -12 : 12);
            Send($"DORRANOR|1|SETUP_PERSON|person_id<{id}>,name<P{id}>,parent_id<1>,is_locked<0>,is_apb<0>,level_id<*>");
        }
        Terminal("DORRANOR_QUASAR", ",create_template<1>,algo_type<1>");
        Assert.NotNull(Wait("SYSTEM_MESSAGE")); // the clock set once the link is up
        Send("DORRANOR_QUASAR|13|WRITE_SPR|");
        Msg info = Wait("INFO", 20000);
        // Both users must be written, each with a palm/face template.
        Assert.Equal("2", info.GetParam("users_count"));
        Assert.Equal("2", info.GetParam("palms_count"));
        // Only a 10 ms check, since extraction failures would already be collected by now.
        Assert.Null(core.WaitFor(m => m.Action == "TEMPL_EXTRACT_FAIL", 10));
    }

    [Fact]
    public void Messages_FillTheirPlaceholders()
    {
        Terminal("DORRANOR_BS4", "");
        // The firmware comes from the terminal's greeting; the user count is 0.
        Assert.Equal("Controller data requested. Firmware: FW_1_0. Users: 0.", Wait("LINK_OK").GetParam("param0"));
        Assert.Equal("System time of controller successfully updated. succesfully done.", Wait("SYSTEM_MESSAGE").GetParam("param0"));
    }

    [Fact]
    public void ControllerLink_ConnectsAndSyncsTime()
    {
        var w = new StreamWriter[1];
        var r = Bs4Online(w);
        Assert.NotNull(Wait("LINK_OK"));
        Assert.Equal("LINK_OK", Wait("SET_STATE").GetParam("state"));
        // After link up, the driver's first line is TIME with the current year.
        Assert.StartsWith("TIME " + DateTime.Now.Year, r.ReadLine());
    }

    [Fact]
    public void TerminalLog_CardEvent_AccessIn()
    {
        var w = new StreamWriter[1];
        Bs4Online(w, "DORRANOR_BS5M"); // BS5M reads the terminal log (BS4 does not)
        Wait("LINK_OK");
        // A log line from the terminal becomes ACCESS_IN from controller 11, dated today as
        // dd-MM-yy.
        w[0].WriteLine("LOG 153 5 123456");
        Msg e = Wait("ACCESS_IN");
        Assert.Equal("11", e.SourceId);
        Assert.Equal(DateTime.Now.ToString("dd-MM-yy"), e.GetParam("date"));
    }

    [Fact]
    public void ControllerLink_NoTerminal_LinkLost()
    {
        // With the listener stopped and port 1, the connection fails, so LINK_LOST comes from 12.
        terminal.Stop();
        Send("DORRANOR_BS4|12|INIT|parent_type<DORRANOR>,parent_id<1>,ip<127.0.0.1>,ip_port<1>,serial<7002>,system_mode<0>");
        Assert.Equal("12", Wait("LINK_LOST").SourceId);
    }

    [Fact]
    public void RelayOn_ReachesTerminal()
    {
        var w = new StreamWriter[1];
        var r = Bs4Online(w);
        Wait("LINK_OK");
        // Skips the TIME line written after link up.
        r.ReadLine();
        Send("DORRANOR_BS4|11|RELAY_ON|");
        Assert.Equal("RELAY 1 ON", r.ReadLine());
    }

    [Fact]
    public void Search_ReportsBegunAndResult()
    {
        Send("DORRANOR|1|SEARCH|");
        // The search result reports zero controllers found on the loopback-only setup.
        Assert.NotNull(core.WaitFor(m => m.Action == "SYSTEM_MESSAGE" && m.GetParam("param0").Contains("found 0"), 8000));
    }

    [Fact]
    public void LevelChange_ReaderHolderWithoutCardOrNumericId_OtherUsersStillWritten()
    {
        Send("DORRANOR|1|SET_PARAMS|ident_use<0>,accounts_params_count<14>,accounts_ex_params_count<3>,acs_dynamic<1>");
        Send("DORRANOR_PROXE|12|INIT|parent_type<DORRANOR>,parent_id<1>,ip<127.0.0.1>,ip_port<1>,serial<7002>,system_mode<0>");
        Send("DORRANOR_PROXE_READER|14|INIT|parent_type<DORRANOR_PROXE>,parent_id<12>,serial<5>,number<0>");
        // Ties the reader to its controller's device as search would, since no search runs here.
        root.FindFirstChild<ProxEReader>(x => true, true).InitAbstarctDevice(root.FindFirstChild<Controller>(c => c.CoreId == "12", true)._abstractDevice); // as a found child reader
        var r = Bs4Online(new StreamWriter[1], pars: ",u_palms_count<0>");
        Wait("LINK_OK");
        // "abc" is not a numeric id; the write must still reach 950.
        foreach (var id in new[] { "abc", "950" })
            Send($"DORRANOR|1|SETUP_PERSON|person_id<{id}>,name<P{id}>,parent_id<1>,is_locked<0>,is_apb<0>,level_id<7>");
        string level = "DORRANOR|1|SETUP_LEVEL|level<7>,READER.reader_id.count<2>,READER.reader_type.0<DORRANOR_PROXE_READER>,READER.reader_id.0<14>," +
            "READER.time_zone.0<*>,READER.reader_type.1<DORRANOR_BS4>,READER.reader_id.1<11>,READER.time_zone.1<*>";
        Send(level);
        // Sending the same level twice makes it a change, so both versions exist.
        Send(level); // a change: both versions exist
        string l;
        while ((l = r.ReadLine()) != "USER ADD 950") Assert.NotNull(l);
    }

    /// <summary>
    /// A fixed session guid g and source PERSON 5 are reused by every session message.
    /// </summary>
    void Session(string type, string id, string action, string pars = "") =>
        Send($"{type}|{id}|PEXT_RUN_REACT|pext_action<{action}>,pext_session_guid<g>,pext_src_type<PERSON>,pext_src_id<5>{pars}");

    [Fact]
    public void FaceIdentity_FindsEnrolledUser()
    {
        // The same base64 string is stored for 905 and sent for the check, so the match is exact.
        string face = Convert.ToBase64String(Encoding.ASCII.GetBytes("face-of-user-905"));
        Send($"DORRANOR|1|SETUP_PERSON|person_id<905>,name<Ann>,parent_id<1>,is_locked<0>,is_apb<0>,torlarel_face<{face}>");
        Session("DORRANOR", "1", "PEXT_SESSION_STARTED");
        Session("DORRANOR", "1", "CHECK_FACE_IDENTITY", $",face_template<{face}>");
        Assert.Equal("905", core.WaitFor(m => m.GetParam("pext_action") == "SESSION_FACE_DATA", 8000).GetParam("face_user"));
    }

    [Fact]
    public void CapturePalm_TerminalScan_SessionPalmData()
    {
        var w = new StreamWriter[1];
        var r = Bs4Online(w);
        Wait("LINK_OK");
        Session("DORRANOR_BS4", "11", "PEXT_SESSION_STARTED");
        Session("DORRANOR_BS4", "11", "START_CAPTURE_PALM");
        string l;
        while ((l = r.ReadLine()) != "SCAN BIO 101") Assert.NotNull(l);
        w[0].WriteLine("BIO 77 0A0B0C");
        Msg m = core.WaitFor(x => x.GetParam("pext_action") == "SESSION_PALM_DATA", 8000);
        // The hex 0A0B0C is re-encoded as base64 "CgsM"; both fields keep a trailing space.
        Assert.Equal("CgsM ", m.GetParam("palm_template"));
        Assert.Equal("77 ", m.GetParam("palm_quality"));
    }

    // A core that acts on LINK_OK the moment it is reported.
    sealed class OnLinkOk : SharpHandlers.IMessageSender
    {
        public SharpHandlers.IMessageSender Next; public Action Then;
        /// <summary>
        /// Forwards first, then calls Then on the same thread while the driver is still reporting
        /// LINK_OK.
        /// </summary>
        public void SendMsg(ref Msg msg) { Next.SendMsg(ref msg); if (msg.Action == "LINK_OK") Then(); }
    }

    [Fact]
    public void CaptureSession_StartedOnLinkOk_Accepted()
    {
        root.MessageSender = new OnLinkOk { Next = core, Then = () => Session("DORRANOR_BS4", "11", "PEXT_SESSION_STARTED") };
        Bs4Online(new StreamWriter[1]);
        Assert.Equal("SESSION_ACCEPTED", core.WaitFor(m => m.Action == "PEXT_RUN_EVENT", 8000)?.GetParam("pext_action"));
    }

    [Fact]
    public void AirPalmIdentity_FindsCachedPalm()
    {
        // A 532-byte template with its first and last bytes set; the same bytes are cached and
        // then checked.
        var b = new byte[532]; b[0] = 9; b[531] = 6;
        string palm = Convert.ToBase64String(b);
        Send("DORRANOR|1|SETUP_PERSON|person_id<906>,name<Bo>,parent_id<1>,is_locked<0>,is_apb<0>,surname<Li>,patronymic<K>");
        Send($"DORRANOR|1|PERSON_PALMS|person_id<906>,palm_veins<{palm}>");
        Send("DORRANOR_AIR_PALM|21|INIT|parent_type<DORRANOR>,parent_id<1>");
        Session("DORRANOR_AIR_PALM", "21", "PEXT_SESSION_STARTED");
        Session("DORRANOR_AIR_PALM", "21", "CHECK_PALM_IDENTITY", $",palm_template<{palm}>");
        // The user info is name, surname and patronymic, followed by the id in brackets.
        Assert.Equal("Bo Li K (906)", core.WaitFor(m => m.GetParam("pext_action") == "SESSION_PALM_DATA", 8000).GetParam("palm_user_info"));
    }
}

// Rules the SPR write rests on.
public class DorranorRules
{
    [Fact]
    public void SingleDayShiftwork_KeepsItsDayAtAnyTimeOfDay()
    {
        var now = new DateTime(2026, 3, 4, 15, 30, 0); // a Wednesday
        var shift = new Timezone.ShiftworkInterval(now.Date, now.Date.AddHours(9), now.Date.AddHours(18), 0, false);
        // Day is a bit mask; 1 << 2 = 4 is the bit for the shift's weekday, and it is kept even
        // with now inside the shift hours.
        Assert.Equal(1 << 2, Timezone.Interval.FromShiftwork(shift, now).Day);
    }
}
