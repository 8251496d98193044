using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using ITV.Misc;
using QuadeDor.run.Devices;
using QuadeDor.run.Factories;
using QuadeDor.run.Telegrams.Response;
using Schindler;
using SharpUtils;
using Tests.Shared;
using Xunit;

namespace QuadeDor.Tests
{
    public class LiftDriverTests : IDisposable
    {
        const string S = "\u0002";
        /// <summary>
        /// The static Lift lives for all tests, so its state is cleared in the constructor rather
        /// than restarted.
        /// </summary>
        static readonly LiftSystem Lift = start();
        readonly CollectingSender _core = new CollectingSender();
        readonly Root _root;

        static LiftSystem start() { var l = new LiftSystem(); l.Start(); return l; }

        static string user(string id, string name, string card, string level, string surname)
        {
            // The result has 16 fields: 14 base fields plus 2 extra fields, matching
            // accounts_params_count<14> and accounts_ex_params_count<2>. The level is at index 9
            // and the surname at index 14, the first extra field.
            return string.Join(S, id, name, "1", card, "", "", "", "0", "0", level, "", "", "2", "", surname, "");
        }

        public LiftDriverTests()
        {
            // As Program.Main prepares the parser and hands the root to the window.
            SprParser.Init(new Dictionary<int, string> { { 0, "surname" }, { 1, "access_levels" } }, null, null);
            SprParser.InitReaderTypes("SCHINDLER_PROFILE");
            // The private static createDelegate in QuadeDor.Program is bound as the child factory,
            // so children are built as the program builds them.
            var create = (CreateChildDelegate)Delegate.CreateDelegate(typeof(CreateChildDelegate),
                typeof(Root).Assembly.GetType("QuadeDor.Program").GetMethod("createDelegate", BindingFlags.NonPublic | BindingFlags.Static));
            // The static non-public Address is reset so an address from an earlier test does not
            // carry over.
            typeof(Root).GetProperty("Address", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Lift.Users.Clear();
            Lift.Silent = false;
            string x;
            // Both queues are drained; the || tries Calls first and moves on to Received only once
            // Calls is empty.
            while (Lift.Calls.TryDequeue(out x) || Lift.Received.TryDequeue(out x)) { }
            _root = new Root("1", create) { MessageSender = _core };
        }

        public void Dispose() { _root.Release(); }

        void send(string text) { var m = new Msg(text); _root.OnMessage(ref m); }

        Msg wait(string action, string param0 = null, int ms = 15000)
        {
            // A match needs the action and, if given, param0 containing the text; the default wait
            // is 15 s.
            return _core.WaitFor(m => m.Action == action && (param0 == null || m.GetParam("param0").Contains(param0)), ms);
        }

        static void until(Func<bool> done)
        {
            // The check runs up to 100 times at 50 ms, about 5 s, then is asserted once more.
            for (int i = 0; i < 100 && !done(); i++) Thread.Sleep(50);
            Assert.True(done());
        }

        void init(string address = "127.0.0.1", string delay = "0")
        {
            // Access level 3 maps to SCHINDLER_PROFILE P1. User 7 Smith has level 3, and user 9
            // Green has level 4, which has no entry.
            send("SCHINDLER|1|INIT|address<" + address + ">,accounts_params_count<14>,accounts_ex_params_count<2>,access_levels_ex_params_count<0>,access_levels<3"
                + S + "SCHINDLER_PROFILE" + S + "P1" + S + "*" + S + "0" + S + "0" + S + "0>,accounts<"
                + user("7", "Smith", "305419896", "3", "John") + "\u0001" + user("9", "Green", "77", "4", "Mary") + ">");
            send("SCHINDLER_PROFILE|P1|INIT|parent_type<SCHINDLER>,parent_id<1>,name_profile<Penthouse>");
            // Device D1 stands for terminal T1, and its delay feeds the wait before a lift call.
            send("SCHINDLER_DEVICE|D1|INIT|parent_type<SCHINDLER>,parent_id<1>,id_terminal<T1>,delay<" + delay + ">");
        }

        void connected(string delay = "0")
        {
            init(delay: delay);
            Assert.Equal("127.0.0.1", wait("CONNECTED").GetParam("param0"));
        }

        [Fact]
        public void Init_connects_to_the_lift_system() { connected(); }

        [Fact]
        public void Session_polls_both_ports_and_keeps_alive_acks_quiet()
        {
            connected();
            until(() => Lift.Received.Count(t => t.EndsWith("00")) >= 4);
            Assert.Contains(Lift.Received, t => t.StartsWith("5050"));
            // No SYS_INFO appears within 200 ms, so the periodic replies are not reported.
            Assert.Null(wait("SYS_INFO", ms: 200));
        }

        [Fact]
        public void Init_with_no_ip_address_is_an_error()
        {
            // "lift-host" is not an IP address, so INIT reports an error and never connects.
            init("lift-host");
            Assert.NotNull(wait("ERROR", "not an IP"));
            Assert.Null(wait("CONNECTED", ms: 500));
        }

        [Fact]
        public void Silent_lift_system_is_reconnected()
        {
            connected();
            Lift.Silent = true;
            Assert.NotNull(wait("DISCONNECTED", "No reply", 6000));
            Lift.Silent = false;
            // Clearing removes the first CONNECTED, so the wait below needs a new connection.
            _core.Clear();
            Assert.NotNull(wait("CONNECTED", ms: 8000));
        }

        [Fact]
        public void Host_user_changes_reach_the_lift_system()
        {
            connected();
            send("SCHINDLER|1|SETUP_PERSON|person_id<8>,name<Brown>,parent_id<2>,is_locked<0>,is_apb<0>,card<1>,facility_code<1>,level_id<3>,surname<Ann>,begin<01.01.2025>");
            Assert.NotNull(wait("SYS_INFO", "User Brown sent"));
            Assert.NotNull(wait("SYS_INFO", "Records port: user saved"));
            // Level 3 gives profile Penthouse, and begin 01.01.2025 yields a validity running from
            // 2025-01-01 00:00:00 to the next day. Card 1 is stored as "0000000001000000".
            Assert.Equal("8|Brown|Ann||||Penthouse|0000000001000000|||2025-01-01 00:00:00|2025-01-02 00:00:00|", string.Join("|", Lift.Users["8"]));
            send("SCHINDLER|1|SETUP_DELPERSON|person_id<8>,core_reassign<0>");
            Assert.NotNull(wait("SYS_INFO", "User Brown removed"));
            Assert.NotNull(wait("SYS_INFO", "Records port: user deleted"));
            Assert.False(Lift.Users.ContainsKey("8"));
        }

        [Fact]
        public void Send_spr_resends_every_user()
        {
            connected();
            send("SCHINDLER|1|SEND_SPR|");
            Assert.NotNull(wait("SYS_INFO", "Sending users"));
            until(() => Lift.Users.Count == 2);
            // Card 305419896 is 0x12345678 and is stored as eight zeros followed by 78563412, its
            // bytes in reverse order.
            Assert.Equal("Penthouse|0000000078563412", string.Join("|", Lift.Users["7"].Skip(6).Take(2)));
            // User 9's level 4 has no profile, so field 6 is empty.
            Assert.Equal("", Lift.Users["9"][6]);
        }

        [Fact]
        public void Granted_access_places_a_lift_call_by_profile()
        {
            connected();
            send("SCHINDLER|1|SEND_SPR|");
            // After SEND_SPR the lift knows user 7, so access on T1 produces the call
            // "T1|Penthouse|7".
            send("SCHINDLER|1|ACCESS_IN|info_user<7>,id_terminal<T1>");
            Msg info = wait("SYS_INFO", "terminal T1");
            Assert.Equal("7 Smith John", info.GetParam("param1") + " " + info.GetParam("name") + " " + info.GetParam("surname"));
            Assert.NotNull(wait("SYS_INFO", "Call port: lift call placed"));
            Assert.Contains("T1|Penthouse|7", Lift.Calls);
        }

        [Fact]
        public void Type_call_1_calls_by_id_without_a_restart_and_waits_the_terminal_delay()
        {
            // Terminal delay 1 is expected to hold the call back for at least 900 ms. With
            // type_call<1> the call names only the user, "T1|7", and no DISCONNECTED shows that no
            // restart happened.
            connected("1");
            send("SCHINDLER|1|SEND_SPR|");
            send("SCHINDLER|1|SET_PARAMS|address<127.0.0.1>,type_call<1>");
            var clock = Stopwatch.StartNew();
            send("SCHINDLER|1|SET_ACCESS|param1<7>,id_terminal<T1>");
            until(() => Lift.Calls.Contains("T1|7"));
            Assert.True(clock.ElapsedMilliseconds >= 900);
            Assert.Null(wait("DISCONNECTED", ms: 100));
        }

        [Theory]
        [InlineData("9", "No lift profile")]
        [InlineData("5", "User not found: 5")]
        public void Access_without_profile_or_user_places_no_call(string id, string text)
        {
            connected();
            // User 9 has no lift profile and user 5 is not in the accounts at all; neither
            // produces a call.
            send("SCHINDLER|1|ACCESS_IN|info_user<" + id + ">,id_terminal<T1>");
            Assert.NotNull(wait("SYS_INFO", text));
            Thread.Sleep(300);
            Assert.Empty(Lift.Calls);
        }

        [Fact]
        public void Error_reply_is_reported_as_error()
        {
            connected();
            send("SCHINDLER|1|ACCESS_IN|info_user<7>,id_terminal<T1>");
            Assert.NotNull(wait("ERROR", "Call port: unknown user"));
        }

        [Fact]
        public void Reply_error_code_is_read_up_to_the_bar()
        {
            // ETX is appended to the bytes, and n is the number of bytes offered to the parser.
            Func<string, int, Response> parse = (t, n) => FactoryResponse.GetResponse(Encoding.ASCII.GetBytes(t + "\u0003"), n, DevPort.CALL_PORT);
            // n 9 covers STX, "00503", "2|" and ETX; the error code 2 is read up to the bar.
            Assert.Equal("Error(5050)2", parse("\u000200503" + "2|", 9).TypeError);
            // With no code after "00503", 7 bytes are not an error reply.
            Assert.False(parse("\u000200503", 7).IsError);
            // Offering 5 bytes of a 6-byte buffer returns null.
            Assert.Null(parse("\u00020050", 5));
            // a truncated read: no bar, no ETX
            Assert.Equal("Error(5050)2", FactoryResponse.GetResponse(Encoding.ASCII.GetBytes("\u0002005032"), 7, DevPort.CALL_PORT).TypeError);
        }

        [Fact]
        public void New_address_restarts_and_delete_ends_the_session()
        {
            // The first INIT fails on the host name; SET_PARAMS with an IP address then connects,
            // and DELETE ends the session and reports the address.
            init("lift-host");
            Assert.NotNull(wait("ERROR"));
            send("SCHINDLER|1|SET_PARAMS|address<127.0.0.1>");
            Assert.NotNull(wait("CONNECTED"));
            send("SCHINDLER|1|DELETE|");
            Assert.NotNull(wait("DISCONNECTED", "127.0.0.1"));
        }
    }
}
