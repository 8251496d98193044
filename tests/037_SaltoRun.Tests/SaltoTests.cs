/*
 * Drives the Salto root the way a host would. Each test builds a Rig, which seeds an in-process
 * ShipServer with doors, a zone and encoders, then feeds text messages to the root through
 * OnMessage. Everything the root sends lands in a CollectingSender, which Wait and State search
 * with predicates. Poll reads the server's own records until a condition holds. The Rig
 * constructor returns only after LINK_ON, and Dispose releases the root before stopping the
 * server. The last tests call the STP/SHIP framing and the Salto date and time-zone types
 * directly, without a rig.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using ITV.Misc;
using Salto.Run;
using SaltoStandIn;
using Tests.Shared;
using Xunit;
using SaltoRoot = Salto.Run.Salto;

// Jobs through the Salto root as DebugForm joins it: Msg in through OnMessage, out through the sender;
// the lock server's SHIP stand-in runs in-process on 127.0.0.1.
public class SaltoJobs
{
    sealed class Rig : IDisposable
    {
        /// <summary>
        /// Built with 0, and the port actually used is read back from Server.Port when the INIT
        /// text is made, so every server the tests start is addressed by its own port.
        /// </summary>
        public readonly ShipServer Server = new ShipServer(0);
        public readonly CollectingSender Core = new CollectingSender();
        /// <summary>
        /// The root under test has id 1, and every SALTO message in this file carries that id.
        /// </summary>
        public readonly SaltoRoot Root = new SaltoRoot("1");

        /// <summary>Doors and the encoder first, so audit entries already on the server find door 1.1.</summary>
        public Rig(params string[] server)
        {
            // Each string is a command in the server's own line language: the fixed ones make
            // doors D1 and D2, zone Z1 over both, and encoders E1 and E2 on two loopback
            // addresses.
            foreach (var l in new[] { "door D1 Front", "door D2 Back", "zone Z1 Hall D1,D2", "encoder E1 127.0.0.1", "encoder E2 127.0.0.2" }.Concat(server))
                Server.Execute(l);
            // Set before any message goes in, so the replies to the INIT messages below already
            // reach Core.
            Root.MessageSender = Core;
            // Door 1.1 is tied to server door D1, and encoder 1.9 to E1, before the root's INIT
            // names 1.9 as its encoder_id.
            In("SALTO_DOOR|1.1|INIT|salto_id<D1>,name<Front>,open_time<6>,ext_open_time<20>,apb<0>,write_log<1>");
            In("SALTO_ENCODER|1.9|INIT|salto_id<E1>,timeout<1>");
            // The ACS configuration travels base64 in acs_param: person 5 on level L1 with door
            // 1.1 and timezone *.
            In(Init(Server.Port, "INIT") + ",acs_param<" + Acs("PERSON|5|SETUP|person_id<5>,first_name<Ann>,level_id<L1>,ext_door.0<1.1>,ext_timezone.0<*>") + ">");
            // Every test starts from a live link; if none comes, the Assert inside Wait fails the
            // constructor.
            Wait("SALTO", "1", "LINK_ON");
        }

        public static string Init(int port, string action)
        {
            return "SALTO|1|" + action + "|ip<127.0.0.1>,port<" + port + ">,encoder_id<1.9>,message_count<200>,dynamic<0>,ACCESSLEVEL.internal_id.count<0>,USERSETTINGS.time_zone.count<0>";
        }

        /// <summary>
        /// Joins the lines with \n and base64-encodes them in the system default encoding, the form
        /// acs_param takes.
        /// </summary>
        public static string Acs(params string[] lines) { return Convert.ToBase64String(Encoding.Default.GetBytes(string.Join("\n", lines))); }

        /// <summary>
        /// OnMessage runs on the caller's thread, so anything the root does synchronously happens
        /// inside the test.
        /// </summary>
        public void In(string text) { var m = new Msg(text); Root.OnMessage(ref m); }

        public Msg Wait(string type, string id, string action, Func<Msg, bool> more = null)
        {
            // Matches source type, id and action, then the optional extra predicate; WaitFor gives
            // null when nothing matched, which the next line turns into a failure.
            Msg m = Core.WaitFor(x => x.SourceType == type && x.SourceId == id && x.Action == action && (more == null || more(x)));
            Assert.NotNull(m);
            return m;
        }

        /// <summary>
        /// State changes go to CORE with an empty source id, and objid plus state pick the door,
        /// e.g. State("1.1", "NORMAL").
        /// </summary>
        public Msg State(string id, string state) { return Wait("CORE", "", "SET_STATE", x => x.GetParam("objid") == id && x.GetParam("state") == state); }

        /// <summary>The server's record once it meets ok (default: it exists).</summary>
        public XElement Poll(ShipServer server, string entity, string id, Func<XElement, bool> ok = null)
        {
            XElement e = null;
            // Up to 50 reads 100 ms apart, about five seconds; with no ok the condition is that
            // the record exists, and x => x == null waits for a deletion instead.
            for (int i = 0; i < 50 && !(ok ?? (x => x != null))(e = server.Get(entity, id)); i++) Thread.Sleep(100);
            // Rechecks the last read, so a timeout fails the test instead of returning a record
            // that misses the condition.
            Assert.True((ok ?? (x => x != null))(e));
            return e;
        }

        /// <summary>
        /// The root is released first, so its link ends before the server it talks to goes away.
        /// </summary>
        public void Dispose() { Root.Release(); Server.Stop(); }
    }

    [Fact]
    public void Init_LinksUp_DoorStatesFollowTheLink()
    {
        using (var r = new Rig())
        {
            // The door is reported UNKNOWN first and NORMAL once the link is up.
            r.State("1.1", "UNKNOWN");
            r.State("1.1", "NORMAL");
            r.In("SALTO_DOOR|1.1|OPEN|");
            r.Wait("SALTO_DOOR", "1.1", "OPEN"); // answered: the server holds the link that drop closes
            // Cleared so the waits below only see what follows the drop, not the start-up LINK_ON
            // and states.
            r.Core.Clear();
            // The drop closes the server's side of the link; the root must report LINK_LOST, put
            // the door back to UNKNOWN and link up again by itself.
            r.Server.Execute("drop");
            r.Wait("SALTO", "1", "LINK_LOST");
            r.State("1.1", "UNKNOWN");
            r.Wait("SALTO", "1", "LINK_ON");
        }
    }

    [Fact]
    public void LinkBackAfterAPause_AuditPollingGoesOnWithoutNesting()
    {
        using (var r = new Rig())
        {
            // DELETE takes the link down without releasing the rig's root.
            r.In("SALTO|1|DELETE|");
            r.Wait("SALTO", "1", "LINK_LOST");
            Thread.Sleep(1500); // the polling thread finds the link down and waits to reconnect
            int depth = 0;
            // Counts EventReadingThread frames on the stack when the first audit event goes out; a
            // reading loop started inside another would show two.
            r.Core.OnSent = m => { if (m.Action == "DoorOpen_Key") depth = new System.Diagnostics.StackTrace().GetFrames().Count(f => f.GetMethod().Name == "EventReadingThread"); };
            // SET_PARAMS with the same address brings the link back.
            r.In(Rig.Init(r.Server.Port, "SET_PARAMS"));
            r.Server.Execute("event 17 D1 5");
            r.Wait("SALTO", "1", "UPDATE_OBJECT", x => x.GetParam("last_audit_trail") != ""); // sent after the event, on its thread
            Assert.Equal(1, depth);
        }
    }

    [Fact]
    public void SecondInit_OneThreadSendsTheQueuedCommands()
    {
        using (var r = new Rig())
        {
            // Drops the start-up messages, so the LINK_ON awaited next belongs to the second INIT.
            r.Core.Clear();
            r.In(Rig.Init(r.Server.Port, "INIT"));
            r.Wait("SALTO", "1", "LINK_ON");
            // Gives any thread left from the first INIT time to settle before sending starts.
            Thread.Sleep(200);
            var threads = new System.Collections.Concurrent.ConcurrentDictionary<int, bool>();
            // Records the managed thread id behind each encoder reply or server error; a second
            // sending thread would add a second key.
            r.Core.OnSent = m => { if (m.SourceType == "SALTO_ENCODER" || m.Action == "SERVER_ERROR") threads[Thread.CurrentThread.ManagedThreadId] = true; };
            // Twenty CANCEL_KEY commands queued at once, each ending as an encoder answer or a
            // SERVER_ERROR.
            for (int i = 0; i < 20; i++) r.In("SALTO_ENCODER|1.9|CANCEL_KEY|person_id<5>");
            // Waits up to about five seconds for all twenty outcomes before counting threads.
            for (int i = 0; i < 50 && r.Core.Sent.Count(x => x.SourceType == "SALTO_ENCODER" || x.Action == "SERVER_ERROR") < 20; i++) Thread.Sleep(100);
            Assert.Single(threads);
        }
    }

    [Fact]
    public void SetParams_NewAddressReconnectsAndDynamicPushesChangedUsers_DeleteStops()
    {
        using (var r = new Rig())
        {
            // A second server on its own port, which the SET_PARAMS below points the root at.
            var other = new ShipServer(0);
            r.In("SALTO_DOOR|1.2|INIT|salto_id<D2>,open_time<6>,ext_open_time<20>,apb<0>");
            // Turns dynamic on and raises both list counts from 0 to 1, then adds a USERSETTINGS
            // entry giving person 5 door 1.2 with timezone *.
            r.In(Rig.Init(other.Port, "SET_PARAMS").Replace("dynamic<0>,", "dynamic<1>,").Replace("count<0>", "count<1>")
                + ",USERSETTINGS.person_id.0<5>,USERSETTINGS.zone_type.0<SALTO_DOOR>,USERSETTINGS.zone_id.0<1.2>,USERSETTINGS.time_zone.0<*>");
            // Moving to the new address drops the old link first.
            r.Wait("SALTO", "1", "LINK_LOST");
            // With dynamic on, the changed user 5 is pushed to the new server, where door 1.2
            // appears as D2.
            Assert.Equal("D2", r.Poll(other, "SaltoDBUser", "5").Descendants("ExtDoorID").Single().Value);
            r.Core.Clear();
            // After DELETE, a RECONNECT must not bring the link back: no LINK_ON within 1.5
            // seconds passes.
            r.In("SALTO|1|DELETE|");
            r.Wait("SALTO", "1", "LINK_LOST");
            r.In("SALTO|1|RECONNECT|");
            Assert.Null(r.Core.WaitFor(x => x.Action == "LINK_ON", 1500));
            // The second server is not the rig's, so it is stopped here.
            other.Stop();
        }
    }

    [Fact]
    public void ReadTree_CreatesNewDoorsEncodersAndZones()
    {
        using (var r = new Rig())
        {
            // READ_TREE compares the server's doors, encoders and zones with the objects the root
            // already has.
            r.In("SALTO|1|READ_TREE|");
            // D2 has no object yet, so it is created, with objid 1.2.
            Assert.Equal("D2", r.Wait("SALTO", "1", "CREATE_OBJECT", x => x.GetParam("objid") == "1.2").GetParam("salto_id"));
            // Door 1.1 already exists, so it is updated with the server's name instead of created.
            r.Wait("SALTO", "1", "UPDATE_OBJECT", x => x.GetParam("objid") == "1.1" && x.GetParam("salto_name") == "Front");
            r.Wait("SALTO", "1", "CREATE_OBJECT", x => x.GetParam("objtype") == "SALTO_ENCODER" && x.GetParam("salto_id") == "E2");
            // E1 is already encoder 1.9, so no message mentions it.
            Assert.Null(r.Core.Sent.Find(x => x.GetParam("salto_id") == "E1"));
            var zone = r.Wait("SALTO", "1", "CREATE_OBJECT", x => x.GetParam("objtype") == "SALTO_ZONE");
            // Zone Z1 lists its doors by the object ids of D1 and D2.
            Assert.Equal(new[] { "Z1", "1.1", "1.2" }, new[] { zone.GetParam("salto_id"), zone.GetParam("DOOR.id.0"), zone.GetParam("DOOR.id.1") });
        }
    }

    [Fact]
    public void SetupTimezoneAndHoliday_AreWrittenToTheServer()
    {
        using (var r = new Rig())
        {
            r.In("SALTO|1|SETUP_TIMEZONE|time_zone<2>,tz0_time1<08:00>,tz0_time2<17:30>,tz0_days<31>");
            // The calendar read back holds a single Date, 2026-12-25 from day0; day1's 32.12.26
            // adds no entry.
            r.In("SALTO|1|SETUP_HOLIDAY|day0<25.12.26>,day1<32.12.26>");
            // The timezone table is stored under the given time_zone id 2 and holds one interval.
            var tz = r.Poll(r.Server, "SaltoDBTimezoneTable", "2").Descendants("SaltoDBTimezone").Single();
            // Times gain seconds on the server: 08:00 becomes 08:00:00.
            Assert.Equal(new[] { "1", "08:00:00", "17:30:00", "1", "0" }, new[] { "TimezoneID", "StartTime", "EndTime", "Friday", "Saturday" }.Select(n => tz.Element(n).Value));
            Assert.Equal("2026-12-25", r.Poll(r.Server, "SaltoDBCalendar", "0").Descendants("Date").Single().Value);
        }
    }

    [Fact]
    public void Persons_CheckFirst_SetupWritesUserAndKey_DeleteRemovesIt()
    {
        using (var r = new Rig())
        {
            // SETUP_DELPERSON writes nothing itself; it asks the host for CHECK_PERSON on person
            // 5.
            r.In("SALTO|1|SETUP_DELPERSON|person_id<5>");
            r.Wait("SALTO", "1", "CHECK_PERSON", x => x.GetParam("person_id") == "5");
            // Updates the existing user 5 in place; the last name is checked below.
            r.In("SALTO|1|REAL_SETUP_PERSON|person_id<5>,first_name<Ann>,last_name<Lee>,is_locked<0>");
            r.In("SALTO_ENCODER|1.9|CANCEL_KEY|person_id<5>");   // the key the default encoder gave
            // The second cancel finds no key, and the server answers with an error starting 300.
            r.In("SALTO_ENCODER|1.9|CANCEL_KEY|person_id<5>");
            Assert.StartsWith("300 - ", r.Wait("SALTO", "1", "SERVER_ERROR").GetParam("param0"));
            Assert.Equal("Lee", r.Server.Get("SaltoDBUser", "5").Element("LastName").Value);
            // Only the second cancel fails.
            Assert.Single(r.Core.Sent, x => x.Action == "SERVER_ERROR");
            r.In("SALTO|1|REAL_DEL_PERSON|person_id<5>");
            // Waits until the user record is gone.
            r.Poll(r.Server, "SaltoDBUser", "5", x => x == null);
        }
    }

    [Fact]
    public void SetupOfANewPerson_AssignsAKeyOnTheDefaultEncoder()
    {
        using (var r = new Rig())
        {
            r.In("SALTO|1|REAL_SETUP_PERSON|person_id<6>,first_name<Bo>,last_name<Kim>,is_locked<0>");
            // Person 6 is new on the server, so the setup asks the default encoder 1.9 to assign a
            // key.
            r.Wait("SALTO_ENCODER", "1.9", "ASSIGN_KEY", x => x.GetParam("person_id") == "6");
        }
    }

    [Fact]
    public void EncoderKeyCommands_AnswerOnTheEncoder()
    {
        using (var r = new Rig())
        {
            r.In("SALTO|1|REAL_SETUP_PERSON|person_id<6>,first_name<Bo>,last_name<Kim>,is_locked<0>");
            // Explicit ASSIGN_KEY and CANCEL_KEY are each answered on encoder 1.9, and neither
            // raises a server error.
            r.In("SALTO_ENCODER|1.9|ASSIGN_KEY|person_id<6>");
            r.Wait("SALTO_ENCODER", "1.9", "ASSIGN_KEY", x => x.GetParam("person_id") == "6");
            r.In("SALTO_ENCODER|1.9|CANCEL_KEY|person_id<6>");
            r.Wait("SALTO_ENCODER", "1.9", "CANCEL_KEY", x => x.GetParam("person_id") == "6");
            Assert.DoesNotContain(r.Core.Sent, x => x.Action == "SERVER_ERROR");
        }
    }

    [Fact]
    public void Levels_SetupWritesGroupAndIdMap_DeleteRemovesIt()
    {
        using (var r = new Rig())
        {
            // The level's setup text travels base64 in acs_param, as at start-up.
            r.In("SALTO|1|SETUP_LEVEL|level<L1>,acs_param<" + Rig.Acs("LEVEL|L1|SETUP|name<Staff>,ext_door.0<1.1>,ext_timezone.0<3>") + ">");
            // The root reports its level map by UPDATE_OBJECT; L1 lands at index 2, whose salto_id
            // is the server's group id.
            var map = r.Wait("SALTO", "1", "UPDATE_OBJECT", x => x.GetParam("ACCESSLEVEL.internal_id.2") == "L1");
            var group = r.Poll(r.Server, "SaltoDBGroup", map.GetParam("ACCESSLEVEL.salto_id.2"));
            // The group keeps the name, door 1.1 as D1 and timezone 3.
            Assert.Equal(new[] { "Staff", "D1", "3" }, new[] { "Name", "ExtDoorID", "TimezoneTableID" }.Select(n => group.Descendants(n).Single().Value));
            r.In("SALTO|1|SETUP_DELLEVEL|level<L1>");
            // Deleting the level removes the group under the same mapped id.
            r.Poll(r.Server, "SaltoDBGroup", map.GetParam("ACCESSLEVEL.salto_id.2"), x => x == null);
        }
    }

    [Fact]
    public void SendCfg_WritesTheConfig_FailsWithoutIt_BreakStopsIt()
    {
        using (var r = new Rig())
        {
            // Zone 1.5 over door 1.1 exists only on the root's side before the write.
            r.In("SALTO_ZONE|1.5|INIT|name<Lobby>,DOOR.type.count<1>,DOOR.id.0<1.1>");
            // SEND_CFG writes the whole configuration: person 7 and level L1.
            r.In("SALTO|1|SEND_CFG|acs_param<" + Rig.Acs("PERSON|7|SETUP|person_id<7>,last_name<Roe>,level_id<L1>", "LEVEL|L1|SETUP|name<Staff>") + ">");
            r.Wait("SALTO", "1", "CFG_WRITE_DONE");
            // The server id given to the new zone comes back as its salto_id.
            string zone = r.Wait("SALTO", "1", "UPDATE_OBJECT", x => x.GetParam("objid") == "1.5").GetParam("salto_id");
            Assert.Equal("D1", r.Poll(r.Server, "SaltoDBZone", zone).Descendants("ExtDoorID").Single().Value);
            // Z1 is not part of the configuration, so the write removes it.
            r.Poll(r.Server, "SaltoDBZone", "Z1", x => x == null);
            // Person 7 gets exactly one group, from level L1.
            Assert.Single(r.Poll(r.Server, "SaltoDBUser", "7").Descendants("ExtGroupID"));
            // Without acs_param there is nothing to write, and the result is CFG_WRITE_FAILED.
            r.In("SALTO|1|SEND_CFG|");
            r.Wait("SALTO", "1", "CFG_WRITE_FAILED");
            r.Core.OnSent = m => { if (m.Action == "UPDATE_OBJECT") r.In("SALTO|1|BREAK_CFG|"); }; // the break comes while the write runs
            r.In("SALTO|1|SEND_CFG|acs_param<" + Rig.Acs("LEVEL|L1|SETUP|name<Staff>") + ">");
            r.Wait("SALTO", "1", "CFG_WRITE_BROKEN");
        }
    }

    [Fact]
    public void DoorCommands_AnswerPerDoor_UnknownDoorIsServerError()
    {
        using (var r = new Rig())
        {
            // Each door command is answered from the door's own object; EMERGENCY_CLOSE answers as
            // EMERGENCYCLOSE.
            r.In("SALTO_DOOR|1.1|OPEN|");
            r.Wait("SALTO_DOOR", "1.1", "OPEN");
            r.In("SALTO_DOOR|1.1|EMERGENCY_CLOSE|");
            r.Wait("SALTO_DOOR", "1.1", "EMERGENCYCLOSE");
            // Door 1.7 maps to D7, which the server lacks, so its command ends in SERVER_ERROR
            // code 100.
            r.In("SALTO_DOOR|1.7|INIT|salto_id<D7>,open_time<6>,ext_open_time<20>,apb<0>");
            r.In("SALTO_DOOR|1.7|EMERGENCY_OFF|");
            Assert.Equal("100", r.Wait("SALTO_DOOR", "1.7", "SERVER_ERROR").GetParam("param0"));
        }
    }

    [Fact]
    public void AuditTrail_EventsGoToTheirDoorOrRoot_AccessAndConnectionFollow()
    {
        // These audit events are on the server before the root links, so the root reads them as
        // existing audit entries.
        using (var r = new Rig("event 17 D1 5", "event 33 D1 5", "event 56 D1", "event 28 D1 admin 2", "event 1001 D1", "event 1000 D1"))
        {
            // param1 carries the person id 5.
            Assert.Equal("5", r.Wait("SALTO_DOOR", "1.1", "DoorOpen_Key").GetParam("param1"));
            r.Wait("SALTO_DOOR", "1.1", "ACCESS_IN");
            r.Wait("SALTO_DOOR", "1.1", "ACCESS_OUT1");
            // One of the events surfaces on the root instead of the door.
            r.Wait("SALTO", "1", "FH_StartOfOfficeModeOnline");
            // The online open by admin names the operator in param0.
            Assert.Equal("Operator: admin", r.Wait("SALTO_DOOR", "1.1", "DoorOpen_OnLineCommand").GetParam("param0"));
            r.Wait("SALTO_DOOR", "1.1", "CONNECT");
            // A DISCONNECT anywhere in the sent messages fails the test.
            Assert.Null(r.Core.Sent.Find(x => x.Action == "DISCONNECT"));
            // After reading, the root stores its audit position through UPDATE_OBJECT with
            // last_audit_trail.
            r.Wait("SALTO", "1", "UPDATE_OBJECT", x => x.GetParam("last_audit_trail") != "");
        }
    }

    [Fact]
    public void Stp_FramesByLength_RejectsOtherProtocols()
    {
        // Frames are STP/00/<length>/<payload>, so "abc" gives STP/00/3/abc.
        Assert.Equal("STP/00/3/abc", Encoding.ASCII.GetString(STP.CreatePacket("abc")));
        // Only length bytes of payload are taken: 3 here, so "def" past the frame is dropped.
        Assert.Equal("abc", STP.ParsePacket(Encoding.ASCII.GetBytes("STP/00/3/abcdef"), 15));
        // A prefix other than STP throws ArgumentException.
        Assert.Throws<ArgumentException>(() => STP.ParsePacket(Encoding.ASCII.GetBytes("XTP/00/1/a"), 10));
        // A response element with no command gives an empty CmdName.
        Assert.Equal("", SHIP.ParseMessage("<RequestResponse>").CmdName);
    }

    [Fact]
    public void SaltoTimes_KeepColonsUnderACultureWithOtherTimeSeparator()
    {
        // The culture belongs to the thread, so it is saved here and restored in finally for later
        // tests on the same thread.
        var old = Thread.CurrentThread.CurrentCulture;
        var culture = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
        // With "." as separator, a format that used the culture's time separator would print
        // 14.07.09 instead of 14:07:09.
        culture.DateTimeFormat.TimeSeparator = ".";
        Thread.CurrentThread.CurrentCulture = culture;
        try
        {
            var t = new Salto.Run.Types.SaltoDateTime(new DateTime(2024, 3, 5, 14, 7, 9));
            Assert.Equal("2024-03-05T14:07:09", t.ToString());
            Assert.Equal("14:07:09", t.ToStrTime());
        }
        finally { Thread.CurrentThread.CurrentCulture = old; }
    }

    [Fact]
    public void TimeZoneWithNoDay_ReadsBackWithNoDay()
    {
        var zone = new Salto.Run.Types.SaltoTimeZone();
        zone.Days.SetAllDays(false);
        var back = new Salto.Run.Types.SaltoTimeZone();
        // Round-trips through XML: a zone with no days set must read back with an empty day list.
        back.Parse(zone.GetXmlNode(new System.Xml.XmlDocument()));
        Assert.Equal("", back.Days.ToString());
    }
}
