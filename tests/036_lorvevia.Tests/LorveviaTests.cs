/*
 * Runs the cabinet driver's Root against a QKEY service hosted in the test process on a loopback
 * port. Each Rig builds its own service and seeds it with places and a key. It then sets up
 * SprParser and sends the INIT messages a host would, for the root, one block, two places and one
 * key. Every rig gets a distinct root id, so one test's waits never match another rig's messages.
 * Tests drive the cabinet with text commands and check what the root reports or writes back into
 * the cabinet's owner records. The last test calls Synchronizer directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using CSharpRunUtils.IntellectTree.Synchronization;
using GarroliaStandIn;
using ITV.Misc;
using lorvevia.run.Intellect.Objects;
using SharpUtils;
using Tests.Shared;
using Xunit;

// Jobs through the cabinet root as DebugForm joins it: Msg in through OnMessage, out through the sender;
// the cabinet's QKEY web service stand-in runs in-process on 127.0.0.1.
public class LorveviaJobs
{
    /// <summary>
    /// Shared by all rigs and raised with Interlocked, so ids R1, R2, … stay distinct even when
    /// rigs run at the same time.
    /// </summary>
    static int _roots;

    sealed class Rig : IDisposable
    {
        public readonly QkeyService Cabinet;
        public readonly CollectingSender Core = new CollectingSender();
        public readonly Root Root;
        public readonly string Id = "R" + Interlocked.Increment(ref _roots);

        /// <summary>As Program.Main and the core: the parser, the root's INIT (with any SPR config, "@" standing for its id), then a block, its two places and a key.</summary>
        public Rig(string spr = "", params string[] cabinet)
        {
            // Binding to port 0 lets the system choose a free port. The port is read and the
            // listener stopped, so the service can take that port.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            Cabinet = new QkeyService(port, "pw");
            // The base seed is one block with two places and key K1 in the first place; each test
            // can append its own commands.
            foreach (var c in new[] { "place 1 1", "place 1 2 YES 2 OFF", "key K1 Office 1 1" }.Concat(cabinet))
                Cabinet.Execute(c);
            // SprParser is static: extra parameter 0 is named surname, which the Person string
            // fills. LORVEVIA_KEY is the reader type that the access levels in SendUsers and
            // SETUP_LEVEL name.
            SprParser.Init(new Dictionary<int, string> { { 0, "surname" } }, null, null);
            SprParser.InitReaderTypes("LORVEVIA_KEY");
            // createDelegate is a non-public static method, so it is looked up by reflection in
            // the root's assembly.
            var create = (CreateChildDelegate)Delegate.CreateDelegate(typeof(CreateChildDelegate),
                typeof(Root).Assembly.GetType("lorvevia.run.Program").GetMethod("createDelegate", BindingFlags.NonPublic | BindingFlags.Static));
            Root = new Root(Id, create) { MessageSender = Core };
            // Any SPR text is appended to the root INIT after every "@" in it is replaced with
            // this rig's id.
            In(Params(Cabinet.Port, "INIT", "pw") + spr.Replace("@", Id));
            // The block with _id 1 sits under the root, its places 1 and 2 under the block, and
            // key K1 directly under the root; ids are the root id plus B, P1, P2 and K.
            In("LORVEVIA_BLOCK|" + Id + "B|INIT|parent_type<LORVEVIA>,parent_id<" + Id + ">,_id<1>");
            In("LORVEVIA_PLACE|" + Id + "P1|INIT|parent_type<LORVEVIA_BLOCK>,parent_id<" + Id + "B>,_id<1>");
            In("LORVEVIA_PLACE|" + Id + "P2|INIT|parent_type<LORVEVIA_BLOCK>,parent_id<" + Id + "B>,_id<2>");
            In("LORVEVIA_KEY|" + Id + "K|INIT|parent_type<LORVEVIA>,parent_id<" + Id + ">,_id<K1>");
        }

        public string Params(int port, string action, string password, string ip = "127.0.0.1")
        {
            // The connection parameters SET_PARAMS also uses, so tests can swap the port, password
            // or address one at a time.
            return "LORVEVIA|" + Id + "|" + action + "|_cabinet_ip<" + ip + ">,_cabinet_port<" + port + ">,_password<" + password + ">,_internal_dynamic<1>";
        }

        public void In(string text) { var m = new Msg(text); Root.OnMessage(ref m); }

        public void React(string action, string parameters = "") { In("LORVEVIA|" + Id + "|" + action + "|" + parameters); }

        /// <summary>An event of this rig's object (id suffix: "" root, B, P1, P2, K).</summary>
        public Msg Wait(string obj, string action, Func<Msg, bool> more = null)
        {
            // Fails the test here if the event does not come within 20 s, so callers need no null
            // check.
            Msg m = Core.WaitFor(x => x.SourceId == Id + obj && x.Action == action && (more == null || more(x)), 20000);
            Assert.NotNull(m);
            return m;
        }

        public void State(string obj, string state)
        {
            Assert.NotNull(Core.WaitFor(x => x.Action == "SET_STATE" && x.GetParam("objid") == Id + obj && x.GetParam("state") == state, 20000));
        }

        /// <summary>
        /// The root is released before the service it polls is stopped.
        /// </summary>
        public void Dispose() { Root.Release(); Cabinet.Stop(); }
    }

    /// <summary>
    /// Left open after is_locked&lt;, so callers append "0&gt;" or "1&gt;".
    /// </summary>
    const string Person = "person_id<5>,name<Brown>,parent_id<2>,is_apb<0>,level_id<3>,surname<Ann>,is_locked<";

    [Fact]
    public void Init_ConnectsAndPollsPlaceAndKeyStates()
    {
        using (var r = new Rig())
        {
            // CONNECTING must name the address as ip:port.
            r.Wait("", "CONNECTING", m => m.GetParam("param0") == "127.0.0.1:" + r.Cabinet.Port);
            r.Wait("", "CONNECTED");
            r.State("", "CONNECTED");
            r.State("P1", "HOLD");
            // The key name from the seed comes back with a leading space.
            Assert.Equal(" Office", r.Wait("P1", "ANALOG_PARAMS").GetParam("ANALOG.value.0"));
            // The extra fields of the seed command place 1 2 YES 2 OFF give P2 this state.
            r.State("P2", "FIX+ERROR+OFF");
            r.State("K", "PUTBACK");
            // Picking up K1 as person 5 must turn P1 ON, set the key to PICKUP and report person 5
            // in its analog values.
            r.Cabinet.Execute("pickup K1 5");
            r.State("P1", "ON");
            r.State("K", "PICKUP");
            r.Wait("K", "ANALOG_PARAMS", m => m.GetParam("person_id") == "5");
        }
    }

    [Fact]
    public void CabinetLog_BecomesEventsOfCabinetBlockPlaceAndKey()
    {
        using (var r = new Rig())
        {
            r.Wait("", "CONNECTED");
            foreach (var c in new[] { "pickup K1 5", "putback K1", "event DOOR_OPEN 0 0", "event BLOCK_ALARM 1 0" })
                r.Cabinet.Execute(c);
            // Each log entry must reach its object: the place on pickup, the key on pickup and
            // putback, the root for the door event, block 1 for the block alarm.
            Assert.Equal("K1", r.Wait("P1", "KEYEVNT_1").GetParam("_key_id"));
            Assert.Equal("5", r.Wait("K", "ACCESS_OUT1").GetParam("person_id"));
            r.Wait("K", "ACCESS_IN");
            r.Wait("", "DOOR_OPEN");
            r.Wait("B", "BLOCK_ALARM");
        }
    }

    [Fact]
    public void Connection_ReconnectsAfterExpiredSession_ReportsPasswordServiceAndAddressErrors()
    {
        using (var r = new Rig())
        {
            r.Wait("", "CONNECTED");
            r.Core.Clear();
            // Once the cabinet ends the session, the root must report DISCONNECTED and then
            // connect again on its own.
            r.Cabinet.Execute("expire");
            r.Wait("", "DISCONNECTED");
            r.Wait("", "CONNECTED");
            // A wrong password must yield the error text Password error.
            r.In(r.Params(r.Cabinet.Port, "SET_PARAMS", "other"));
            r.Wait("", "CONNECTION_ERROR", m => m.GetParam("param0") == "Password error");
            // Earlier errors are cleared so the next CONNECTION_ERROR must come from port 1.
            r.Core.Clear();
            r.In(r.Params(1, "SET_PARAMS", "pw"));
            r.Wait("", "CONNECTION_ERROR");
            r.In(r.Params(r.Cabinet.Port, "SET_PARAMS", "pw", "no host"));
            // An address that cannot be resolved must be reported with host and port.
            r.Wait("", "CONNECTION_ERROR", m => m.GetParam("param0") == "Wrong cabinet address: no host:" + r.Cabinet.Port);
        }
    }

    [Fact]
    public void Sync_CreatesBlocksPlacesAndKeys_FailsBeforeConnecting()
    {
        // The extra place 2 1 adds a second block with one place.
        using (var r = new Rig("", "place 2 1"))
        {
            r.React("SYNC");
            // SYNC before the connection is up must fail.
            r.Wait("", "SYNC_ERROR");
            r.Wait("", "CONNECTED");
            r.React("SYNC");
            r.Wait("", "SYNC_END");
            // Removing the root id turns objid R1.1 into .1 and parent_id R1 into an empty field,
            // hence the double space in the block and key entries.
            Assert.Equal(new[] { "LORVEVIA_BLOCK .1  1", "LORVEVIA_PLACE .1.1 .1 1", "LORVEVIA_PLACE .1.2 .1 2", "LORVEVIA_BLOCK .2  2", "LORVEVIA_PLACE .2.1 .2 1", "LORVEVIA_KEY .1  K1" },
                r.Core.Sent.Where(m => m.Action == "CREATE_OBJECT").Select(m => string.Join(" ", m.GetParam("objtype"), m.GetParam("objid"), m.GetParam("parent_id"), m.GetParam("_id")).Replace(r.Id, "")));
        }
    }

    [Fact]
    public void SendUsers_AddsKeyHoldersDeletesStrangers_ReportsDuplicatePins()
    {
        const char S = '\u0002';
        Func<string, string, string> user = (id, pin) => string.Join(S.ToString(), id, "N" + id, "", "", pin, "", "", "0", "0", "3", "", "", "2", "", "F" + id);
        using (var r = new Rig(",accounts_params_count<14>,accounts_ex_params_count<1>,access_levels_ex_params_count<0>,access_levels<3" + S + "LORVEVIA_KEY" + S + "@K" + S + "*" + S + "0" + S + "0" + S + "0>,accounts<"
            + user("7", "") + "\u0001" + user("8", "11") + "\u0001" + user("9", "11") + ">", "owner 99 Old"))
        {
            r.Wait("", "CONNECTED");
            r.React("SEND_USERS");
            r.Wait("", "USER_DUPLICATE_PIN", m => m.GetParam("person_id") == "9");
            r.Wait("", "USERS_STATIC_ERROR");
            // Owner 7 must get first name F7 and key K1, owner 99 must be marked D, and owner 8
            // must not exist.
            Assert.Equal("F7 K1", r.Cabinet.Owner("7").Attribute("FIRSTNAME").Value + " " + r.Cabinet.Owner("7").Element("ACCESS").Element("KEY").Attribute("KEY_ID").Value);
            Assert.Equal("D", r.Cabinet.Owner("99").Attribute("DEL_STAT").Value);
            Assert.Null(r.Cabinet.Owner("8"));
            // Giving 9 its own pin 12 ends the clash, so the next SEND_USERS must end without
            // error.
            r.React("SETUP_PERSON", "person_id<9>,name<N9>,parent_id<2>,is_locked<0>,is_apb<0>,level_id<3>,pin<12>");
            r.Wait("", "USER_DYNAMIC_COMPLETE", m => m.GetParam("person_id") == "9");
            r.React("SEND_USERS");
            r.Wait("", "USERS_STATIC_END");
        }
    }

    [Fact]
    public void PersonAndLevelChanges_UpdateTheOwner_OnlyWhenItDiffers()
    {
        using (var r = new Rig())
        {
            r.Wait("", "CONNECTED");
            // Level 3 gets one reader, this rig's key, in time zone *.
            r.React("SETUP_LEVEL", "level<3>,READER.reader_id.count<1>,READER.reader_type.0<LORVEVIA_KEY>,READER.reader_id.0<" + r.Id + "K>,READER.time_zone.0<*>");
            r.React("SETUP_PERSON", Person + "0>");
            r.Wait("", "USER_DYNAMIC_COMPLETE", m => m.GetParam("person_id") == "5");
            Assert.Equal("K1", r.Cabinet.Owner("5").Element("ACCESS").Element("KEY").Attribute("KEY_ID").Value);
            r.Core.Clear();
            r.React("SETUP_PERSON", Person + "0>");
            // Sending the same person again must not change the owner, so no completion may arrive
            // within 2 s.
            Assert.Null(r.Core.WaitFor(m => m.Action == "USER_DYNAMIC_COMPLETE", 2000));
            r.React("SETUP_LEVEL", "level<3>,READER.reader_id.count<0>");
            r.Wait("", "USER_DYNAMIC_COMPLETE");
            // A level with no readers must remove the owner's ACCESS element.
            Assert.Null(r.Cabinet.Owner("5").Element("ACCESS"));
            r.Core.Clear();
            r.React("SETUP_PERSON", Person + "1>");
            r.Wait("", "USER_DYNAMIC_COMPLETE");
            // A locked person must be marked D in the cabinet.
            Assert.Equal("D", r.Cabinet.Owner("5").Attribute("DEL_STAT").Value);
        }
    }

    [Fact]
    public void Refresh_ResendsStatesAndAnalogValues()
    {
        using (var r = new Rig())
        {
            // Waiting for the first analog values before clearing makes sure the ones after
            // REFRESH are resent.
            r.Wait("P1", "ANALOG_PARAMS");
            r.Wait("K", "ANALOG_PARAMS");
            r.Core.Clear();
            r.React("REFRESH");
            r.State("P1", "HOLD");
            r.State("K", "PUTBACK");
            r.Wait("P1", "ANALOG_PARAMS");
        }
    }

    [Fact]
    public void SyncNewNodeSkipsTheIdOfAKeptStoredSibling()
    {
        var stored = new SyncObject("R", "1");
        var kept = new SyncObject("T", "1.1") { SyncOptions = SyncOptions.Update };
        kept.Address["_id"] = new SyncParam(1);
        stored.AddChild(kept);
        var device = new SyncObject("R");
        var added = new SyncObject("T");
        added.Address["_id"] = new SyncParam(2);
        device.AddChild(added);
        Synchronizer.Synchronize(stored, device);
        // The new child with _id 2 cannot take 1.1, which the kept stored sibling holds, so it
        // must become 1.2.
        Assert.Equal("1.2", added.Id);
    }
}
