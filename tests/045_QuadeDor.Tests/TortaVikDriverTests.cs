/*
 * Runs the driver's Root end to end against one in-process Server on a local port, with the test
 * class itself as the Root's message sender. Every message the Root sends is recorded, and each
 * CORE request other than SET_STATE gets an answer on a pool thread, sent back through OnMessage
 * the way the core would. The last INIT, SET_PARAMS or SETUP_* message for each object is kept, so
 * an UPDATE_OBJECT is answered by merging its parameters into that message. Tests drive the Root
 * with text messages, change the server's store, raise events or states on it, then wait for sent
 * messages or poll the server's store and call log. Each test gets a new Root, but all share the
 * one static server, which the constructor clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using ITV.Misc;
using Newtonsoft.Json.Linq;
using QuadeDor.WebAPI;
using SharpHandlers;
using SharpUtils;
using Tests.Shared;
using TortaVik;
using Xunit;

namespace QuadeDor.Tests
{
    /// <summary>The driver's root as the window joins it, against the server stand-in; the sender answers
    /// the driver's CORE requests as the core does (INIT / SET_PARAMS / SETUP_* / DELETE back).</summary>
    public class TortaVikDriverTests : IMessageSender, IDisposable
    {
        /// <summary>
        /// One server for the whole class, started once on port 18392 with the admin/secret login
        /// that connect() sends; every connect() targets this port.
        /// </summary>
        static readonly Server Srv = start();
        static Server start() { var s = new Server(18392, "admin", "secret"); s.Start(); return s; }
        /// <summary>
        /// Maps each core directory type to the root-level SETUP action the core answers with and
        /// the parameter that holds the new object's id. reply() uses the map to answer
        /// CREATE_OBJECT for these types, and send() uses it to build the key under which the
        /// answer is stored.
        /// </summary>
        static readonly Dictionary<string, string[]> Spr = new Dictionary<string, string[]> {
            { "TIME_ZONE", new[] { "SETUP_TIMEZONE", "time_zone" } }, { "LEVEL", new[] { "SETUP_LEVEL", "level" } },
            { "DEPARTMENT", new[] { "SETUP_DEPARTMENT", "department" } }, { "PERSON", new[] { "SETUP_PERSON", "person_id" } } };
        /// <summary>
        /// Records every message the Root sends, so tests wait on it instead of on callbacks.
        /// </summary>
        readonly CollectingSender _sent = new CollectingSender();
        /// <summary>
        /// Keyed "type|id", for example "PERSON|6" or "TORTAVIK_DOOR|1.2". Holds a copy of the last
        /// message that created or set up each object. Locked because replies run on pool threads
        /// while tests also call send().
        /// </summary>
        readonly Dictionary<string, Msg> _objects = new Dictionary<string, Msg>();
        readonly Root _root;
        /// <summary>
        /// _ids starts at 100 and is raised with Interlocked, so concurrent replies never hand out
        /// the same id. _dev and _door hold the server tokens that connect() creates.
        /// </summary>
        int _ids = 100, _dev, _door;

        public TortaVikDriverTests()
        {
            // The server is static, so objects and calls left by an earlier test would otherwise
            // satisfy this test's lookups and counts.
            lock (Srv.Store) foreach (var l in Srv.Store.Values) l.Clear();
            lock (Srv.Calls) Srv.Calls.Clear();
            // The parser state is global; re-initialising it here gives each Root an empty
            // directory and registers the device and door as reader types, so level readers can
            // point at doors.
            SprParser.Init(Settings.UserExtParams, Settings.CommonExtParams, null);
            SprParser.InitTimeZoneExParams(Settings.CommonExtParams);
            SprParser.InitAccessLevelExParams(Settings.CommonExtParams);
            SprParser.InitReaderTypes("TORTAVIK_DEVICE", "TORTAVIK_DOOR");
            // Setting MessageSender to this routes everything the Root sends through SendMsg
            // below.
            _root = new Root("1", SprParser.Get(), new WebAPIClient()) { MessageSender = this };
        }

        public void Dispose() { _root.Release(); }

        /// <summary>
        /// Records the message first, then, only for CORE requests other than SET_STATE, queues an
        /// answer. State changes go unanswered, as they need none.
        /// </summary>
        public void SendMsg(ref Msg msg)
        {
            _sent.SendMsg(ref msg);
            // A ref parameter can't be captured by the lambda, so the message is copied to a local
            // first.
            var m = msg;
            // The answer is built on a pool thread, so it reaches OnMessage outside the Root's own
            // send call.
            if (m.SourceType == "CORE" && m.Action != "SET_STATE") ThreadPool.QueueUserWorkItem(_ => reply(m));
        }

        void reply(Msg m)
        {
            // Objects created through the core get "101", "102" and so on. Answers come in four
            // kinds: DELETE_OBJECT becomes DELETE; UPDATE_OBJECT replays the stored message;
            // CREATE_OBJECT of a directory type becomes a SETUP_* on the root; any other creation
            // becomes an INIT, placed under a device for a door and under the root otherwise.
            string type = m.GetParam("objtype"), parent = m.GetParam("parent_id"), id = "" + Interlocked.Increment(ref _ids);
            Msg r;
            if (m.Action == "DELETE_OBJECT") r = new Msg(type, m.GetParam("objid"), "DELETE");
            else if (m.Action == "UPDATE_OBJECT")
            {
                // Throws if the object was never stored, so an update can only follow a creation
                // or INIT that send() has seen.
                lock (_objects) r = (Msg)_objects[type + "|" + m.GetParam("objid")].Clone();
                // A replayed root or device INIT is turned into SET_PARAMS, so the Root treats it
                // as changed settings and not as a new object.
                if (r.Action == "INIT") r.Action = "SET_PARAMS";
            }
            else if (Spr.ContainsKey(type)) r = new Msg("TORTAVIK_ROOT", "1", Spr[type][0], Spr[type][1] + "<" + id + ">,parent_id<" + parent + ">,is_locked<0>,is_apb<0>");
            else r = new Msg(type, id, "INIT", "parent_type<" + (type == "TORTAVIK_DOOR" ? "TORTAVIK_DEVICE" : "TORTAVIK_ROOT") + ">,parent_id<" + parent + ">");
            // The request's own parameters overwrite the answer's, so a CREATE with name<Day> or
            // an UPDATE with a new tortavik_token comes back carrying them.
            foreach (var p in m.Where(p => p.Key != "objtype" && p.Key != "objid" && p.Key != "parent_id")) r.SetParam(p.Key, p.Value);
            // Going through send() stores the answer before the Root sees it, so a later
            // UPDATE_OBJECT for it finds the merged version.
            send(r);
        }

        void send(Msg m)
        {
            // If no entry matches, FirstOrDefault returns a default pair whose Key is null, which
            // the check below treats as "not a SETUP message".
            var spr = Spr.FirstOrDefault(s => s.Value[0] == m.Action);
            // SETUP messages are keyed by directory type and their id parameter: SETUP_PERSON with
            // person_id<6> is stored as "PERSON|6". INIT and SET_PARAMS are keyed by their source,
            // such as "TORTAVIK_ROOT|1". Other actions are passed on unstored.
            if (spr.Key != null || m.Action == "INIT" || m.Action == "SET_PARAMS")
                lock (_objects) _objects[spr.Key != null ? spr.Key + "|" + m.GetParam(spr.Value[1]) : m.SourceType + "|" + m.SourceId] = (Msg)m.Clone();
            // Delivery happens after storing, so a reply to an UPDATE_OBJECT sent while the Root
            // handles this message already sees it.
            _root.OnMessage(ref m);
        }

        void send(string text) { send(new Msg(text)); }

        Msg wait(string action, string param0 = null, int ms = 8000)
        {
            // With param0 given, it matches any message whose param0 contains that text, so a
            // prefix such as "Import: done" is enough. The tests treat a null result as "nothing
            // matched in ms milliseconds".
            return _sent.WaitFor(m => m.Action == action && (param0 == null || m.GetParam("param0").Contains(param0)), ms);
        }

        /// <summary>
        /// Matches the first recorded message for the object with that state. Earlier messages
        /// still count, so a state only proves that the value was sent at some point.
        /// </summary>
        void state(string id, string st) { Assert.NotNull(_sent.WaitFor(m => m.GetParam("objid") == id && m.GetParam("state") == st)); }

        static void until(Func<bool> done)
        {
            // Polls up to 100 times at 100 ms, about ten seconds, then asserts once more, so a
            // late success still passes.
            for (int i = 0; i < 100 && !done(); i++) Thread.Sleep(100);
            Assert.True(done());
        }

        /// <summary>
        /// The trailing space stops "Authenticate" from also matching a longer call name that
        /// starts with it.
        /// </summary>
        static List<string> calls(string name) { lock (Srv.Calls) return Srv.Calls.Where(c => c.StartsWith(name + " ")).ToList(); }

        /// <summary>
        /// Newtonsoft parses the relaxed JSON used here, with single quotes and unquoted names. The
        /// server returns the token it assigns, which later JSON refers to by number.
        /// </summary>
        static int add(string kind, string json) { return Srv.Add(kind, JObject.Parse(json)); }

        /// <summary>Root INIT (with the server's predefined always/never tokens when given), optional tree, INIT_CONFIRM.</summary>
        void connect(string password = "secret", bool tree = true, string extra = "")
        {
            // The device and door go into the server's store before the INIT, so the tokens sent
            // in the tree already exist on the server.
            _dev = add("Device", "{Name:'Ctl',HealthStatus:0}");
            _door = add("Door", "{Name:'Front',DeviceToken:" + _dev + ",EntranceToken:11,ExitToken:12,HealthStatus:0}");
            // The four predefined tokens are sent as 0 here; extra appends more parameters, such
            // as the ones predefined() returns or virtual_dynamic<1>.
            send("TORTAVIK_ROOT|1|INIT|token<0>,address<127.0.0.1>,port<18392>,login<admin>,password<" + password + ">,sync_photos<0>,virtual_dynamic<0>,"
                + "schedule_always<0>,schedule_never<0>,access_group_always<0>,access_group_never<0>" + extra);
            // The tree is sent only after CONFIRM_INIT, and INIT_CONFIRM comes last, so the driver
            // has its root before its children and the full tree before the connection starts.
            Assert.NotNull(wait("CONFIRM_INIT"));
            if (tree)
            {
                // The ids 1.1 and 1.2 are the ones the state and event tests expect, with the door
                // under the device.
                send("TORTAVIK_DEVICE|1.1|INIT|parent_type<TORTAVIK_ROOT>,parent_id<1>,token<" + _dev + ">,name<Ctl>,serial<S-1>");
                send("TORTAVIK_DOOR|1.2|INIT|parent_type<TORTAVIK_DEVICE>,parent_id<1.1>,token<" + _door + ">,name<Front>,entrancetoken<11>,exittoken<12>,"
                    + "pintime<5>,doortime<7>,unknowncardsalarm<0>,antipassbackmode<1>,doorforcedalarmenabled<1>,doorleftopenalarmenabled<0>");
            }
            send("TORTAVIK_ROOT|1|INIT_CONFIRM|");
            // With a wrong password the login fails, so no event subscription ever appears and
            // waiting for one would fail the test.
            if (password == "secret") until(() => Srv.HasSubscribers);
        }

        /// <summary>The server's always/never schedules and groups, named on the root, so the sync keeps them as they are.</summary>
        string predefined()
        {
            // The four server objects are created in the order Always, Never for schedules, then
            // for groups. The result starts with a comma so it can be passed straight to connect()
            // as extra.
            return string.Format(",schedule_always<{0}>,schedule_never<{1}>,access_group_always<{2}>,access_group_never<{3}>",
                add("Schedule", "{Name:'Always'}"), add("Schedule", "{Name:'Never'}"), add("AccessGroup", "{Name:'Always'}"), add("AccessGroup", "{Name:'Never'}"));
        }

        [Fact]
        public void Init_connects_and_the_event_channel_brings_the_states()
        {
            connect();
            Assert.NotNull(wait("CONNECTED"));
            Assert.NotNull(wait("EVENT_CHANNEL_OPEN", "127.0.0.1:18392"));
            // The initial states come over the event channel: the root connected, the device with
            // HealthStatus 0 as OK, and the door as NORMAL.
            state("1", "CONNECTED");
            state("1.1", "OK");
            state("1.2", "NORMAL");
        }

        [Fact]
        public void Wrong_password_is_reported_as_disconnected()
        {
            connect("bad", false);
            Assert.NotNull(wait("DISCONNECTED", "Invalid login or password"));
            // The short wait only checks that no CONNECTED was sent after the failure.
            Assert.Null(wait("CONNECTED", ms: 300));
        }

        [Fact]
        public void With_https_the_login_is_not_sent_as_plain_http()
        {
            // The stand-in speaks plain HTTP only, so a TLS login never reaches its Authenticate.
            send("TORTAVIK_ROOT|1|INIT|token<0>,address<127.0.0.1>,port<18392>,https<1>,login<admin>,password<secret>,sync_photos<0>,virtual_dynamic<0>");
            send("TORTAVIK_ROOT|1|INIT_CONFIRM|");
            // The expected message text starts with the host and port followed by a space.
            Assert.NotNull(wait("DISCONNECTED", "127.0.0.1:18392 "));
            Assert.Empty(calls("Authenticate"));
        }

        [Fact]
        public void Ended_session_closes_the_channel_and_the_driver_logs_in_again()
        {
            connect();
            // Ending the server's sessions must close the event channel and report a 401 before
            // the driver logs in again by itself.
            Srv.DropSessions();
            Assert.NotNull(wait("EVENT_CHANNEL_CLOSED"));
            Assert.NotNull(wait("DISCONNECTED", "401"));
            // Clearing the log keeps the CONNECTED from the first login from satisfying the wait
            // for the new one.
            _sent.Clear();
            Assert.NotNull(wait("CONNECTED", ms: 10000));
        }

        [Fact]
        public void A_hub_that_does_not_start_ends_the_session_and_is_retried_after_5_s()
        {
            // A server whose web API answers but whose hub is missing (404).
            var paths = new List<string>();
            // A separate listener on port 18393 plays a server whose /json/ calls succeed and
            // whose other paths, including the hub's negotiate, answer 404.
            var http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:18393/");
            http.Start();
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    // Each pass closes its response in the loop step. GetContext throws once the
                    // listener is closed, which ends the loop through the empty catch.
                    for (HttpListenerContext c; (c = http.GetContext()) != null; c.Response.Close())
                    {
                        lock (paths) paths.Add(c.Request.Url.Segments.Last());
                        c.Response.StatusCode = c.Request.Url.AbsolutePath.StartsWith("/json/") ? 200 : 404;
                        // 13 is the byte length of this ASCII body, so the whole UserSID object is
                        // written.
                        c.Response.OutputStream.Write(Encoding.UTF8.GetBytes("{UserSID:'s'}"), 0, 13);
                    }
                }
                catch (Exception) { } // closed
            });
            send("TORTAVIK_ROOT|1|INIT|token<0>,address<127.0.0.1>,port<18393>,login<admin>,password<secret>,sync_photos<0>,virtual_dynamic<0>");
            send("TORTAVIK_ROOT|1|INIT_CONFIRM|");
            // The first three requests are the login, the failed negotiate and the logout that
            // ends the session.
            until(() => { lock (paths) return paths.Count >= 3; });
            // The extra second without a fourth request shows the retry does not come early, which
            // is what keeps the joined path list exactly three long.
            Thread.Sleep(1000);
            http.Close();
            lock (paths) Assert.Equal("Authenticate negotiate Logout", string.Join(" ", paths));
            Assert.NotNull(wait("DISCONNECTED", "404"));
        }

        [Fact]
        public void Read_cfg_creates_the_servers_devices_and_doors_and_deletes_the_others()
        {
            connect(tree: false);
            // D9 points at token 999, which the server doesn't have, so reading the configuration
            // must delete it.
            send("TORTAVIK_DEVICE|D9|INIT|parent_type<TORTAVIK_ROOT>,parent_id<1>,token<999>,name<Gone>");
            send("TORTAVIK_ROOT|1|READ_CFG|_react_description<Read config>");
            Assert.NotNull(wait("SYSTEM_MESSAGE", "Read config: done"));
            // The created device and door arrive as CREATE_OBJECT; their replies come back as
            // INIT, so the door's parent_id can be checked against the CoreId the Root gave the
            // new device.
            Assert.NotNull(_sent.WaitFor(m => m.Action == "DELETE_OBJECT" && m.GetParam("objid") == "D9"));
            var dev = _sent.WaitFor(m => m.Action == "CREATE_OBJECT" && m.GetParam("objtype") == "TORTAVIK_DEVICE");
            Assert.Equal("" + _dev, dev.GetParam("token"));
            var door = _sent.WaitFor(m => m.Action == "CREATE_OBJECT" && m.GetParam("objtype") == "TORTAVIK_DOOR");
            Assert.Equal("11", door.GetParam("entrancetoken"));
            Assert.Equal(_root.FindFirstChild<Device>(d => true).CoreId, door.GetParam("parent_id"));
        }

        [Fact]
        public void Write_cfg_after_read_cfg_keeps_the_servers_settings()
        {
            connect(tree: false);
            // The server values are changed before READ_CFG, so writing the configuration back
            // must send these values and not the ones connect() started with.
            lock (Srv.Store) { Srv.Find("Device", _dev)["Serial"] = "S-7"; Srv.Find("Door", _door)["DoorTime"] = 9; }
            send("TORTAVIK_ROOT|1|READ_CFG|_react_description<Read config>");
            Assert.NotNull(wait("SYSTEM_MESSAGE", "Read config: done"));
            send("TORTAVIK_ROOT|1|WRITE_CFG|_react_description<Write config>");
            Assert.NotNull(wait("SYSTEM_MESSAGE", "Write config: done"));
            Assert.Equal("S-7", (string)Srv.Find("Device", _dev)["Serial"]);
            Assert.Equal(9, (int)Srv.Find("Door", _door)["DoorTime"]);
        }

        [Fact]
        public void Server_events_become_device_and_door_events()
        {
            connect();
            // Ann (person 6) gets facility 18 and card 13398 on the core; the events below carry a
            // card code that the driver must resolve to her.
            send("TORTAVIK_ROOT|1|SETUP_PERSON|person_id<6>,name<Ann>,parent_id<5>,is_locked<0>,is_apb<0>,card<13398>,facility_code<18>,level_id<>");
            // Sender token 11 is the door's entrance token, so the event belongs to door 1.2. Code
            // 1 must become ACCESS_DENIED, naming Ann and her card in param0 and her id in param1.
            Srv.Raise(JObject.Parse("{Device:{Token:" + _dev + "},Sender:{Token:11},Message:{Code:1,Name:'Denied'},CardCode:'0000123456'}"));
            var denied = wait("ACCESS_DENIED");
            Assert.Equal("Denied Ann (18)13398", denied.GetParam("param0"));
            Assert.Equal("6", denied.GetParam("param1"));
            Assert.Equal("13398", wait("SCAN_CARD_SUCCESS").GetParam("card"));
            // An unreadable card code doesn't stop the event; it still arrives as a SYSTEM_MESSAGE
            // with its code.
            Srv.Raise(JObject.Parse("{Device:{Token:" + _dev + "},Sender:{Token:12},Message:{Code:8,Name:'Passed'},CardCode:'BAD'}"));
            Assert.Equal("8", wait("SYSTEM_MESSAGE", "Passed").GetParam("code"));
            // With no Sender, the event belongs to the device, so code 21 is expected as a FAULT
            // from 1.1.
            Srv.Raise(JObject.Parse("{Device:{Token:" + _dev + "},Message:{Code:21,Name:'Battery'}}"));
            Assert.Equal("1.1", wait("FAULT", "Battery").SourceId);
            // A code with no name is still passed on, with the number itself in param0.
            Srv.Raise(JObject.Parse("{Device:{Token:" + _dev + "},Message:{Code:77}}"));
            Assert.Equal("77", wait("SYSTEM_MESSAGE", "77").GetParam("code"));
        }

        [Fact]
        public void Server_states_become_device_and_door_states()
        {
            connect();
            // Device flags are joined with '+' around the health part: tamper and low battery on a
            // healthy device give TAMPER+BATTERY_LOW+OK. A bad health status replaces the whole
            // state, and an unlisted value such as 9 gives UNKNOWN.
            Srv.SetState("Device", _dev, JObject.Parse("{TamperAlarm:true,BatteryLevel:1}"));
            state("1.1", "TAMPER+BATTERY_LOW+OK");
            Srv.SetState("Device", _dev, JObject.Parse("{HealthStatus:1}"));
            state("1.1", "NOT_CONNECTED");
            Srv.SetState("Device", _dev, JObject.Parse("{HealthStatus:9}"));
            state("1.1", "UNKNOWN");
            // A door's HardwareState must map to combined states, here OPEN+BLOCK, until its
            // health status says it is not connected.
            Srv.SetState("Door", _door, JObject.Parse("{HardwareState:5}"));
            state("1.2", "OPEN+BLOCK");
            Srv.SetState("Door", _door, JObject.Parse("{HealthStatus:1}"));
            state("1.2", "NOT_CONNECTED");
        }

        [Fact]
        public void Door_and_device_reacts_command_the_server()
        {
            connect();
            send("TORTAVIK_DOOR|1.2|BLOCK|");
            state("1.2", "BLOCK");
            send("TORTAVIK_DOOR|1.2|FREE_PASSAGE|");
            state("1.2", "FREE_PASSAGE");
            send("TORTAVIK_DOOR|1.2|NORMAL|");
            state("1.2", "NORMAL");
            send("TORTAVIK_DOOR|1.2|OUT|");
            Assert.Equal("9", wait("SYSTEM_MESSAGE", "Exit by operator").GetParam("code"));
            send("TORTAVIK_DOOR|1.2|IN|");
            Assert.NotNull(wait("SYSTEM_MESSAGE", "Entry by operator"));
            send("TORTAVIK_DEVICE|1.1|BLOCK_ALL|");
            // Waiting until the sixth door state, the BLOCK from BLOCK_ALL, has arrived keeps the
            // following NORMAL_ALL from changing the order of the list.
            until(() => doorStates().Count == 6);
            send("TORTAVIK_DEVICE|1.1|NORMAL_ALL|");
            // UNKNOWN and NORMAL come from the connection. OUT and IN only report operator
            // passages and add no state, so seven states are expected.
            until(() => doorStates().SequenceEqual(new[] { "UNKNOWN", "NORMAL", "BLOCK", "FREE_PASSAGE", "NORMAL", "BLOCK", "NORMAL" }));
        }

        /// <summary>
        /// Lists the state parameter of every recorded message for 1.2, in the order sent.
        /// </summary>
        List<string> doorStates() { return _sent.Sent.Where(m => m.GetParam("objid") == "1.2").Select(m => m.GetParam("state")).ToList(); }

        [Fact]
        public void Write_cfg_sets_devices_and_doors_and_uploads()
        {
            connect();
            // After WRITE_CFG the core's values must be on the server: the serial, DoorTime 7 from
            // doortime<7>, and the forced-door alarm from its 0/1 flag as a boolean.
            send("TORTAVIK_ROOT|1|WRITE_CFG|");
            until(() => calls("DeviceUpload").Count == 1);
            Assert.Equal("S-1", (string)Srv.Find("Device", _dev)["Serial"]);
            var door = Srv.Find("Door", _door);
            Assert.Equal(7, (int)door["DoorTime"]);
            Assert.True((bool)door["DoorForcedAlarmEnabled"]);
            // The upload call in the log must name the device token in brackets.
            Assert.Contains("[" + _dev + "]", calls("DeviceUpload")[0]);
        }

        [Fact]
        public void A_running_react_is_not_started_twice_and_a_failure_is_reported()
        {
            connect();
            send("TORTAVIK_ROOT|1|DEVICE_UPLOAD|_react_description<Upload>");
            // The second request arrives while the first is running and must be refused, not
            // queued.
            send("TORTAVIK_ROOT|1|DEVICE_UPLOAD|_react_description<Upload>");
            Assert.NotNull(wait("SYSTEM_MESSAGE", "Upload: still running"));
            Assert.NotNull(wait("SYSTEM_MESSAGE", "Upload: done"));
            // With the server's devices gone, an upload for 1.1 must end in an error report.
            lock (Srv.Store) Srv.Store["Device"].Clear();
            send("TORTAVIK_DEVICE|1.1|DEVICE_UPLOAD|_react_description<Upload>");
            Assert.NotNull(wait("SYSTEM_MESSAGE", "Upload: error: "));
        }

        [Fact]
        public void Read_spr_imports_schedules_access_groups_departments_and_employees()
        {
            string ids = predefined();
            // Days are stored in minutes: 480 is 08:00 and 1440 is the end of the day, sent as
            // 23:59:59. Both listed days share one interval, and their mask is 3, bits 0 and 1.
            int day = add("Schedule", "{Name:'Day',Period:7,Weekly:true,Days:[{Intervals:[{Start:480,Finish:1440}]},{Intervals:[{Start:480,Finish:1440}]}]}");
            connect(extra: ids);
            int staff = add("AccessGroup", "{Name:'Staff',Rules:[{DoorToken:" + _door + ",ScheduleToken:" + day + "}]}");
            int hq = add("Department", "{Name:'HQ',ParentToken:0,AccessGroupToken:" + staff + "}");
            int ann = add("Employee", "{Name:'Ann',DepartmentToken:" + hq + ",AccessGroupInherited:true}");
            add("Card", "{Code:'0000123456',UserToken:" + ann + "}");
            send("TORTAVIK_ROOT|1|READ_SPR|_react_description<Import>");
            // The import can take longer, hence the 20 s wait.
            Assert.NotNull(wait("SYSTEM_MESSAGE", "Import: done", 20000));
            // A wait of 0 ms only searches what is already recorded, which after "done" includes
            // every creation.
            Func<string, Msg> created = t => _sent.WaitFor(m => m.Action == "CREATE_OBJECT" && m.GetParam("objtype") == t, 0);
            var tz = created("TIME_ZONE");
            Assert.Equal("Day", tz.GetParam("name"));
            Assert.Equal("08:00:00|23:59:59|3", tz.GetParam("INTERVAL.time1.0") + "|" + tz.GetParam("INTERVAL.time2.0") + "|" + tz.GetParam("INTERVAL.days.0"));
            var level = created("LEVEL");
            // A level reader refers to the door by its core id and to the schedule by the number
            // the driver gave the imported timezone.
            Assert.Equal("1.2|" + Core.Instance.TokenIndex.Find<Timezone>(day).Number, level.GetParam("READER.reader_id.0") + "|" + level.GetParam("READER.time_zone.0"));
            Assert.Equal("" + Core.Instance.TokenIndex.Find<Level>(staff).Number, created("DEPARTMENT").GetParam("level_id"));
            var person = created("PERSON");
            Assert.Equal(Core.Instance.TokenIndex.Find<Department>(hq).Id, person.GetParam("parent_id"));
            Assert.Equal("Ann|13398|18|,", string.Join("|", new[] { "name", "card", "facility_code", "level_id" }.Select(person.GetParam)));
            // Only Day, Staff, HQ and Ann are created; the predefined Always and Never objects are
            // not imported.
            Assert.Equal(4, _sent.Sent.Count(m => m.Action == "CREATE_OBJECT"));
        }

        [Fact]
        public void Import_stops_at_a_name_that_the_core_already_has()
        {
            string ids = predefined();
            add("Schedule", "{Name:'Day',Period:1,Days:[]}");
            connect(extra: ids);
            // The core already has a timezone named Day with no server token, so importing the
            // server's Day must stop with a name conflict.
            send("TORTAVIK_ROOT|1|SETUP_TIMEZONE|time_zone<3>,name<Day>,tortavik_token<0>,INTERVAL.days.count<0>");
            send("TORTAVIK_ROOT|1|READ_SPR|_react_description<Import>");
            Assert.NotNull(wait("SYSTEM_MESSAGE", "Import: error: Schedule Day import: name conflict"));
        }

        void sprObjects()
        {
            // One chain of core objects with no server tokens: timezone 3, level 4 giving door 1.2
            // on timezone 3, department 5 with level 4, and person 6 in department 5 with a card.
            send("TORTAVIK_ROOT|1|SETUP_TIMEZONE|time_zone<3>,name<Day>,tortavik_token<>,INTERVAL.days.count<1>,INTERVAL.time1.0<08:00:00>,INTERVAL.time2.0<17:00:00>,INTERVAL.days.0<5>");
            send("TORTAVIK_ROOT|1|SETUP_LEVEL|level<4>,name<Staff>,tortavik_token<>,READER.reader_id.count<1>,READER.reader_type.0<TORTAVIK_DOOR>,READER.reader_id.0<1.2>,READER.time_zone.0<3>");
            send("TORTAVIK_ROOT|1|SETUP_DEPARTMENT|department<5>,name<HQ>,tortavik_token<>,level_id<4>");
            send("TORTAVIK_ROOT|1|SETUP_PERSON|person_id<6>,name<Ann>,surname<Lee>,parent_id<5>,is_locked<0>,is_apb<0>,card<13398>,facility_code<18>,level_id<4>,tortavik_token<>");
        }

        [Fact]
        public void Write_spr_exports_the_cores_acs_data_and_keeps_the_servers_tokens()
        {
            connect(extra: predefined());
            sprObjects();
            send("TORTAVIK_ROOT|1|SETUP_TIMEZONE|time_zone<7>,name<Shift>,tortavik_token<>,INTERVAL.days.count<1>,INTERVAL.time1.0<08:00:00>,INTERVAL.time2.0<20:00:00>,INTERVAL.days.0<512,01.03.2024,3>");
            send("TORTAVIK_ROOT|1|WRITE_SPR|_react_description<Export>");
            Assert.NotNull(wait("SYSTEM_MESSAGE", "Export: done", 20000));
            Func<string, string, JObject> named = (k, n) => { lock (Srv.Store) return Srv.Store[k].Single(o => (string)o["Name"] == n); };
            var day = named("Schedule", "Day");
            // Lists each exported day's intervals with a non-zero end. The mask 5 covers days 0
            // and 2, and 08:00–17:00 becomes 480–1020 minutes.
            Assert.Equal("[480,1020][][480,1020][][][][]", string.Concat(day["Days"].Select(d => "[" + string.Join(",", d["Intervals"].Where(i => (int)i["Finish"] > 0).SelectMany(i => new[] { i["Start"], i["Finish"] })) + "]")));
            // The shift cycle starts on its first day, where the exported day 0 lies.
            var shift = named("Schedule", "Shift");
            var first = shift["Days"][0]["Intervals"][0];
            Assert.Equal(new DateTime(2024, 3, 1) + "|480-1200", (DateTime)shift["StartDate"] + "|" + first["Start"] + "-" + first["Finish"]);
            var staff = named("AccessGroup", "Staff");
            Assert.Equal(_door + ">" + day["Token"], (string)staff["Rules"][0]["DoorToken"] + ">" + staff["Rules"][0]["ScheduleToken"]);
            var hq = named("Department", "HQ");
            Assert.Equal(staff["Token"], hq["AccessGroupToken"]);
            // The employee is exported under her name and surname joined.
            var ann = named("Employee", "Ann Lee");
            Assert.Equal(hq["Token"], ann["DepartmentToken"]);
            Assert.Equal(staff["Token"], ann["AccessGroupToken"]);
            lock (Srv.Store) Assert.Equal((int)ann["Token"], (int)Srv.Store["Card"].Single(c => (string)c["Code"] == "0000123456")["UserToken"]);
            // The export writes each new server token back through UPDATE_OBJECT. reply() merges
            // it into the stored SETUP message, so the parser's in-memory objects now hold it.
            Assert.Equal("" + ann["Token"], SprParser.Get().IntellectUsers["6"].ExtendedParams["tortavik_token"]);
            Assert.Equal("" + day["Token"], SprParser.Get().IntellectTimeZones[3].ExtendedParams["tortavik_token"]);
            until(() => calls("DeviceUpload").Count == 1);
        }

        [Fact]
        public void Write_spr_sends_no_card_code_that_loses_its_facility()
        {
            connect(extra: predefined());
            sprObjects();
            // Four cards with four facility codes; the check below expects two of them to be
            // exported.
            send("TORTAVIK_ROOT|1|SETUP_PERSON|person_id<6>,name<Ann>,surname<Lee>,parent_id<5>,is_locked<0>,is_apb<0>,card<13398 100000 5 305419896>,facility_code<18 1 300 0>,level_id<4>,tortavik_token<>");
            send("TORTAVIK_ROOT|1|WRITE_SPR|_react_description<Export>");
            Assert.NotNull(wait("SYSTEM_MESSAGE", "Export: done", 20000));
            // Only the codes for the first and last card are expected on the server.
            lock (Srv.Store) Assert.Equal(new[] { "0000123456", "0012345678" }, Srv.Store["Card"].Select(c => (string)c["Code"]));
        }

        [Fact]
        public void Predefined_schedules_and_groups_are_made_once_and_saved_on_the_root()
        {
            connect();
            send("TORTAVIK_ROOT|1|WRITE_SPR|_react_description<First>");
            // With tokens of 0, the export must create the Always and Never objects and save their
            // tokens on the root through an UPDATE_OBJECT.
            var update = _sent.WaitFor(m => m.Action == "UPDATE_OBJECT" && m.GetParam("objtype") == "TORTAVIK_ROOT");
            lock (Srv.Store)
            {
                Assert.Equal("Always|Never", string.Join("|", Srv.Store["Schedule"].Select(s => s["Name"])));
                // reply() replays the root's stored INIT as SET_PARAMS with these tokens, and that
                // is the change that restarts the connection.
                Assert.Equal("" + Srv.Store["Schedule"][0]["Token"], update.GetParam("schedule_always"));
                Assert.Equal("" + Srv.Store["AccessGroup"][1]["Token"], update.GetParam("access_group_never"));
                Assert.Equal(new[] { _door }, Srv.Store["AccessGroup"][0]["Rules"].Select(r => (int)r["DoorToken"]));
                Assert.Equal((int)Srv.Store["Schedule"][0]["Token"], (int)Srv.Store["AccessGroup"][0]["Rules"][0]["ScheduleToken"]);
            }
            // The saved tokens restart the connection, which cancels the running export.
            Assert.NotNull(wait("SYSTEM_MESSAGE", "First: error"));
            // Clearing the log stops the channel opened by connect() from satisfying the next
            // wait.
            _sent.Clear();
            Assert.NotNull(wait("EVENT_CHANNEL_OPEN"));
            send("TORTAVIK_ROOT|1|WRITE_SPR|_react_description<Export>");
            Assert.NotNull(wait("SYSTEM_MESSAGE", "Export: done"));
            lock (Srv.Store) Assert.Equal(2, Srv.Store["Schedule"].Count);
        }

        [Fact]
        public void Live_changes_reach_the_server_with_virtual_dynamic_on()
        {
            // With virtual_dynamic on, each SETUP message must reach the server without an
            // explicit export.
            connect(extra: ",virtual_dynamic<1>");
            sprObjects();
            until(() => Srv.Store["Employee"].Count == 1);
            Assert.Equal("Ann Lee", (string)Srv.Store["Employee"][0]["Name"]);
            // Sending Ann again with her server token and no card must update the same employee
            // and remove her card on the server.
            send("TORTAVIK_ROOT|1|SETUP_PERSON|person_id<6>,name<Ann>,surname<Lee>,parent_id<5>,is_locked<0>,is_apb<0>,card<>,facility_code<>,level_id<4>,tortavik_token<" + Srv.Store["Employee"][0]["Token"] + ">");
            until(() => { lock (Srv.Store) return Srv.Store["Card"].Count == 0; });
        }
    }
}
