/*
 * Tests the BS2Net wrapper against a scripted terminal that listens on the loopback address,
 * speaks a line protocol and is set up through the configuration line it sends on connect. Each
 * test builds a fresh terminal and a connection to it in the constructor. It then drives wrapper
 * calls and checks the returned error codes, the logs the terminal records and the door status.
 * When a wrapper call makes the terminal scan, the test reads the terminal's request line and
 * writes back the scan result. The static SDK events are shared by every connection, so tests
 * filter them by their own device id.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using BS2Net;
using Xunit;
using static BS2Net.BS2NetError;

/// <summary>A terminal on 127.0.0.1: greets the SDK with its configuration line, then reads and writes lines.</summary>
sealed class Terminal : IDisposable
{
    /// <summary>
    /// Port 0 lets the operating system pick a free port, which Port reads back after Start.
    /// </summary>
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    /// <summary>
    /// Completes once the SDK has connected and the greeting has gone out. Read, Send and Dispose
    /// all wait on it, because reader and writer stay null until then.
    /// </summary>
    readonly Task<TcpClient> accepted;
    StreamReader reader;
    StreamWriter writer;

    /// <summary>
    /// The accept runs on a background task so the constructor returns before the SDK connects. The
    /// hello line is the first thing the SDK reads on the new socket.
    /// </summary>
    public Terminal(string hello)
    {
        listener.Start();
        accepted = Task.Run(() =>
        {
            var client = listener.AcceptTcpClient();
            reader = new StreamReader(client.GetStream());
            // AutoFlush makes each WriteLine reach the socket at once. Without it, replies would
            // sit in the buffer while the SDK waits for them.
            writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" };
            writer.WriteLine(hello);
            return client;
        });
    }

    public ushort Port => (ushort)((IPEndPoint)listener.LocalEndpoint).Port;
    /// <summary>
    /// Fails the test if no line arrives within 15 seconds, so a call that never reaches the
    /// terminal cannot hang the run.
    /// </summary>
    public string Read() { accepted.Wait(); var line = reader.ReadLineAsync(); Assert.True(line.Wait(15000)); return line.Result; }
    public void Send(string line) { accepted.Wait(); writer.WriteLine(line); }
    /// <summary>
    /// Waits at most one second for the accept, because a terminal that never got a connection has
    /// no client to close. Stopping the listener frees the port either way.
    /// </summary>
    public void Dispose() { if (accepted.Wait(1000)) accepted.Result.Close(); listener.Stop(); }
}

// The wrapper as the terminal driver (041) calls it: the SDK initialized once, one connection per terminal.
public class BS2NetTests : IDisposable
{
    /// <summary>
    /// Each new instance takes the next number: the first test gets 501, the next 502, and so on.
    /// This keeps device ids distinct across tests that share the static SDK events.
    /// </summary>
    static uint lastId = 500;
    readonly uint id = ++lastId;
    readonly Terminal term;
    readonly BS2NetConnection conn = new BS2NetConnection();

    /// <summary>
    /// Initialize runs in every test's constructor and must return Success even when the SDK is
    /// already up. The hello tells the terminal its id, type, doors 1 and 2, one reader, one slave
    /// and its features.
    /// </summary>
    public BS2NetTests()
    {
        Assert.Equal(Success, BS2NetConnection.Initialize());
        term = new Terminal($"id={id} type=10 doors=1,2 readers=7001 slaves=8001 support=40010 pin=1 card=1 face=1");
        Assert.Equal(Success, conn.ConnectDeviceViaIP("127.0.0.1", term.Port));
    }

    /// <summary>
    /// The terminal goes first, closing its socket before the connection object is disposed.
    /// </summary>
    public void Dispose() { term.Dispose(); conn.Dispose(); }

    /// <summary>
    /// Reads the terminal's whole log with every event type, from the start and with no count
    /// limit.
    /// </summary>
    List<BS2NetEventSmallBlobEx> Log() { Assert.Equal(Success, conn.GetLogSmallBlobEx(BS2NetEventMask.All, 0, 0, out var log)); return log; }
    BS2NetEventSmallBlobEx Last => Log().Last();

    /// <summary>
    /// Polls the full log every 50 ms, up to 100 times (about five seconds), because the terminal
    /// records events asynchronously after a Send.
    /// </summary>
    BS2NetEventSmallBlobEx WaitLog(Func<BS2NetEventSmallBlobEx, bool> match)
    {
        for (int i = 0; i < 100; i++, Thread.Sleep(50))
            foreach (var e in Log()) if (match(e)) return e;
        throw new TimeoutException();
    }

    /// <summary>Runs a call that makes the terminal scan, checks what it was asked and answers.</summary>
    T Answer<T>(Func<T> call, string asked, string reply)
    {
        // The call blocks until the terminal replies, so it runs on the thread pool while this
        // thread reads the request and answers. Reading first keeps the exchange in order.
        var result = Task.Run(call);
        Assert.Equal(asked, term.Read());
        term.Send(reply);
        return result.Result;
    }

    /// <summary>
    /// Single throws unless exactly one status has this door id.
    /// </summary>
    BS2NetDoorStatus Status(uint door) { Assert.Equal(Success, conn.GetAllDoorStatus(out var all)); return all.Single(s => s.Id == door); }

    [Fact]
    public void SdkSettingsAndReinitialize()
    {
        string dir = Path.Combine(Path.GetTempPath(), "bs2sdk-" + id);
        Assert.Equal(Success, BS2NetConnection.SetDebugFileLog(DebugLevel.All, DebugModule.All, dir));
        Assert.True(File.Exists(Path.Combine(dir, "BS2SDK.log")));
        // A 256-character directory name is rejected with an exception before reaching the SDK.
        Assert.Throws<ArgumentOutOfRangeException>(() => BS2NetConnection.SetDebugFileLog(DebugLevel.All, DebugModule.All, new string('x', 256)));
        Assert.Equal(Success, BS2NetConnection.SetKeepAliveTimeout(30000));
        Assert.Throws<ArgumentOutOfRangeException>(() => BS2NetConnection.SetKeepAliveTimeout(-1));
        // After UnInitialize, static settings throw, and the existing connection's call returns
        // ErrorNullPointer instead of throwing. After reinitializing, the old connection is not
        // restored, so ClearLog reports the socket as not connected.
        BS2NetConnection.UnInitialize();
        Assert.Throws<InvalidOperationException>(() => BS2NetConnection.SetKeepAliveTimeout(1000));
        Assert.Equal(ErrorNullPointer, conn.ClearLog());
        Assert.Equal(Success, BS2NetConnection.Initialize());
        Assert.Equal(BS2_ERROR_SOCKET_IS_NOT_CONNECTED, conn.ClearLog());
    }

    [Fact]
    public void ConnectionEventsAndLogMonitoring()
    {
        // The second terminal gets id + 1000 (for example 1501 when id is 501), so it never
        // collides with another test's device id.
        uint other = id + 1000;
        var seen = new ConcurrentQueue<string>();
        var logs = new BlockingCollection<BS2NetEvent>();
        var temperatures = new BlockingCollection<uint>();
        // Connect and disconnect events are static and fire for every test's devices, so they are
        // queued here and filtered at the end.
        DeviceEventDelegate up = d => seen.Enqueue("up " + d), down = d => seen.Enqueue("down " + d);
        LogReceivedExDelegate withTemperature = (e, t) => temperatures.Add(t);
        BS2NetConnection.DeviceConnected += up;
        BS2NetConnection.DeviceDiconnected += down;
        BS2NetConnection.LogReceivedEx += withTemperature;
        try
        {
            using (var t = new Terminal($"id={other}"))
            using (var c = new BS2NetConnection())
            {
                Assert.Equal(Success, c.ConnectDeviceViaIP("127.0.0.1", t.Port));
                Assert.Equal(other, c.DeviceId);
                c.LogReceived += logs.Add;
                Assert.Equal(Success, c.StartMonitoringLog());
                Assert.Equal(Success, c.StartMonitoringLogEx());
                // The terminal reports an unknown card 0A0B with the extra value 3655. LogReceived
                // gets a VERIFY_FAIL event whose data starts 0A 0B 0, and LogReceivedEx passes
                // 3655 as the temperature.
                t.Send("card 0A0B 3655");
                Assert.True(logs.TryTake(out var e, 15000));
                Assert.Equal((byte)BS2NetEventMainCode.VERIFY_FAIL, e.MainCode);
                Assert.Equal(new byte[] { 0x0A, 0x0B, 0 }, e.Data.Take(3));
                Assert.Equal(other, e.DeviceID);
                Assert.True(temperatures.TryTake(out var temperature, 15000));
                Assert.Equal(3655u, temperature);
                Assert.Equal(Success, c.StopMonitoringLog());
                // After StopMonitoringLog, a new card swipe must not reach LogReceived within half
                // a second.
                t.Send("card 0C");
                Assert.False(logs.TryTake(out e, 500));
                Assert.Equal(Success, c.DisconnectDevice());
                // Port 1 on loopback has no listener here, so the connect fails at the socket
                // level.
                Assert.Equal(BS2_ERROR_CANNOT_CONNECT_SOCKET, c.ConnectDeviceViaIP("127.0.0.1", 1));
            }
        }
        finally
        {
            BS2NetConnection.DeviceConnected -= up;
            BS2NetConnection.DeviceDiconnected -= down;
            BS2NetConnection.LogReceivedEx -= withTemperature;
        }
        // Keeps only entries ending in this device's id, then expects exactly one up followed by
        // one down.
        Assert.Equal(new[] { "up " + other, "down " + other }, seen.Where(s => s.EndsWith(" " + other)));
    }

    [Fact]
    public void DeviceTimeAndClearLog()
    {
        var time = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc);
        Assert.Equal(Success, conn.SetDeviceTime(time));
        Assert.Equal(BS2NetEventMainCode.DEV_TIME_SET, Last.Info.MainCode);
        // The logged time may lag the set time by up to two seconds, and it must not be earlier.
        Assert.InRange((Last.Info.Time.ToUniversalTime() - time).TotalSeconds, 0, 2);
        Assert.Equal(Success, conn.ClearLog());
        // After clearing, the log holds only the clear event itself.
        var cleared = Log().Single().Info;
        Assert.Equal(BS2NetEventMainCode.DEV_EVENT_LOG_CLEARED, cleared.MainCode);
        // ToString ends with the main code as two uppercase hex digits. For example, a main code
        // of 0x2A gives "MainCode:0x2A}".
        Assert.EndsWith("MainCode:0x" + ((byte)cleared.MainCode).ToString("X2") + "}", cleared.ToString());
    }

    [Fact]
    public void SchedulesNeedTheirHolidayGroups()
    {
        // Schedule 2 has one period on day index 1, ending at 600, and names holiday group 1. That
        // group is not stored yet, so the first SetAccessSchedule fails.
        var schedule = new BS2NetSchedule { Id = 2, Name = "Office", NumHolidayShedules = 1 };
        schedule.Weekly.Schedule[1].NumPeriods = 1;
        schedule.Weekly.Schedule[1].Periods[0].EndTime = 600;
        schedule.HolidaySchedules[0].Id = 1;
        var schedules = new BS2NetList<BS2NetSchedule> { schedule };
        Assert.Equal(BS2_ERROR_CANNOT_FIND_HOLIDAY_GROUP, conn.SetAccessSchedule(schedules));
        var holidays = new BS2NetHolidayGroup { Id = 1, Name = "Holidays", Holidays = new[] { new BS2NetHoliday { Date = new DateTime(2025, 1, 1) } } };
        Assert.Equal(Success, conn.SetHolidayGroup(holidays));
        Assert.Equal(Success, conn.SetAccessSchedule(schedules));
        // With id 1, the same schedule is rejected as an invalid schedule id, even though its
        // holiday group now exists.
        schedule.Id = 1;
        Assert.Equal(BS2_ERROR_INVALID_SCHEDULE_ID, conn.SetAccessSchedule(schedules));
        Assert.Equal(Success, conn.RemoveAccessSchedule(new BS2NetList<uint> { 2 }));
        Assert.Equal(BS2_ERROR_CANNOT_FIND_ACCESS_SCHEDULE, conn.RemoveAccessSchedule(new BS2NetList<uint> { 2 }));
        Assert.Equal(Success, conn.RemoveAllAccessSchedule());
        Assert.Equal(Success, conn.RemoveAllHolidayGroup());
    }

    [Fact]
    public void AccessLevelsAndGroupsNeedWhatTheyName()
    {
        // Door 9 is not one of the hello's doors (1 and 2), so the first SetAccessLevel fails.
        // Schedule 5 was never stored, so the next attempt fails too. Schedule 1 is then accepted
        // although this test never stored it.
        var level = new BS2NetAccessLevel { Id = 3, Name = "Staff", NumDoorSchedules = 1 };
        level.DoorSchedules[0].DoorId = 9;
        level.DoorSchedules[0].ScheduleId = 1;
        var levels = new BS2NetList<BS2NetAccessLevel> { level };
        Assert.Equal(BS2_ERROR_CANNOT_FIND_DOOR, conn.SetAccessLevel(levels));
        level.DoorSchedules[0].DoorId = 2;
        level.DoorSchedules[0].ScheduleId = 5;
        Assert.Equal(BS2_ERROR_CANNOT_FIND_ACCESS_SCHEDULE, conn.SetAccessLevel(levels));
        level.DoorSchedules[0].ScheduleId = 1;
        Assert.Equal(Success, conn.SetAccessLevel(levels));
        var group = new BS2NetAccessGroup { Id = 3, Name = "Staff", NumAccessLevels = 1 };
        group.AccessLevels[0] = 4;
        Assert.Equal(BS2_ERROR_CANNOT_FIND_ACCESS_LEVEL, conn.SetAccessGroup(new BS2NetList<BS2NetAccessGroup> { group }));
        group.AccessLevels[0] = 3;
        Assert.Equal(Success, conn.SetAccessGroup(new BS2NetList<BS2NetAccessGroup> { group }));
        Assert.Equal(Success, conn.RemoveAccessGroup(new BS2NetList<uint> { 3 }));
        Assert.Equal(BS2_ERROR_CANNOT_FIND_ACCESS_GROUP, conn.RemoveAccessGroup(new BS2NetList<uint> { 3 }));
        Assert.Equal(Success, conn.RemoveAccessLevel(new BS2NetList<uint> { 3 }));
        Assert.Equal(Success, conn.RemoveAllAccessLevel());
        Assert.Equal(Success, conn.RemoveAllAccessGroup());
    }

    /// <summary>
    /// Builds a one-user list with one CSN card whose Size equals the number of card bytes. For
    /// example, passing 1, 2, 3 gives Size 3.
    /// </summary>
    static BS2NetList<BS2NetUserBlobEx> User(string userId, params byte[] card)
    {
        var user = new BS2NetUserBlobEx { UserName = "Ann" };
        var csn = new BS2NetCSNCard { Type = BS2NetCardType.CSN, Size = (byte)card.Length };
        csn.Data.Fill(card);
        user.User.UserId = userId;
        user.User.NumCards = 1;
        user.CardObjs.Add(csn);
        return new BS2NetList<BS2NetUserBlobEx> { user };
    }

    [Fact]
    public void EnrolledUsersCardOpensThenUserIsRemoved()
    {
        Assert.Equal(Success, conn.EnrolUserEx(User("1001", 1, 2, 3), false));
        Assert.Equal(BS2NetEventMainCode.USER_ENROLL_SUCCESS, Last.Info.MainCode);
        Assert.Equal("1001", Last.UserID);
        // Reusing user id 1001 with a different card fails on the id. A new id with card 1, 2, 3
        // and the flag set to true fails on the card instead.
        Assert.Equal(BS2_ERROR_DUPLICATED_ID, conn.EnrolUserEx(User("1001", 4), false));
        Assert.Equal(ErrorDuplicatedCard, conn.EnrolUserEx(User("1002", 1, 2, 3), true));
        var unknownGroup = User("1003", 5);
        // Access group 7 does not exist on the terminal, so enrolment is refused.
        unknownGroup[0].AccessGroupId[0] = 7;
        Assert.Equal(BS2_ERROR_CANNOT_FIND_ACCESS_GROUP, conn.EnrolUserEx(unknownGroup, false));
        // The swipe carries bytes 01 02 03, the card enrolled for 1001, so the terminal logs a
        // successful verification for that user.
        term.Send("card 010203");
        Assert.Equal("1001", WaitLog(e => e.Info.MainCode == BS2NetEventMainCode.VERIFY_SUCCESS).UserID);
        Assert.Equal(Success, conn.RemoveUser(new BS2NetList<string> { "1001" }));
        Assert.Equal(BS2NetEventMainCode.USER_DELETE_SUCCESS, Last.Info.MainCode);
        Assert.Equal(BS2_ERROR_CANNOT_FIND_USER, conn.RemoveUser(new BS2NetList<string> { "1001" }));
    }

    [Fact]
    public void FaceExUsersOperatorsAndAuthConfig()
    {
        var user = new BS2NetUserFaceExBlob();
        user.User.UserId = "2001";
        user.User.NumFaces = 1;
        // A three-byte raw image is enough for the terminal to accept the face. Enrolling it again
        // with the flag set to true logs USER_UPDATE_SUCCESS.
        user.FaceExObjs.Add(new BS2NetFaceEx { RawImageData = new BS2NetValueArray<byte>(3) });
        var users = new BS2NetList<BS2NetUserFaceExBlob> { user };
        Assert.Equal(Success, conn.EnrolUserFaceEx(users));
        Assert.Equal(Success, conn.EnrolUserFaceEx(users, true));
        Assert.Equal(BS2NetEventMainCode.USER_UPDATE_SUCCESS, Last.Info.MainCode);
        var operators = new List<BS2NetOperator> { new BS2NetOperator { UserID = "9", Level = BS2NetOperatorLevel.ADMIN } };
        // Operator user "9" was never enrolled, so the terminal rejects the list until the id
        // points at 2001.
        Assert.Equal(BS2_ERROR_CANNOT_FIND_USER, conn.SetAuthOperatorLevelEx(operators));
        operators[0].UserID = "2001";
        Assert.Equal(Success, conn.SetAuthOperatorLevelEx(operators));
        Assert.Equal(Success, conn.RemoveAllAuthOperatorLevelEx());
        Assert.Equal(Success, conn.GetAuthConfig(out var config));
        config.NumOperators = 1;
        config.Operators[0].UserID = "2001";
        config.Operators[0].Level = BS2NetOperatorLevel.Admin;
        config.AuthTimeout = 7;
        config.UseServerMatching = true;
        Assert.Equal(Success, conn.SetAuthConfig(config));
        Assert.Equal(Success, conn.GetAuthConfig(out var back));
        // The terminal must return the same operator count, user id, level, timeout and
        // server-matching flag that were set.
        Assert.Equal(new object[] { (byte)1, "2001", BS2NetOperatorLevel.Admin, (byte)7, true },
            new object[] { back.NumOperators, back.Operators[0].UserID, back.Operators[0].Level, back.AuthTimeout, back.UseServerMatching });
        // Eleven operators are refused with INVALID_PARAM.
        config.NumOperators = 11;
        Assert.Equal(BS2_ERROR_INVALID_PARAM, conn.SetAuthConfig(config));
        Assert.Equal(Success, conn.RemoveAllUser());
        Assert.Equal(BS2NetEventMainCode.USER_DELETE_ALL_SUCCESS, Last.Info.MainCode);
    }

    [Fact]
    public void DoorCommandsAndSensorSetDoorStatus()
    {
        var door1 = new BS2NetList<uint> { 1 };
        // Lock, unlock and release each change the door's status at once. Release leaves the door
        // locked again.
        Assert.Equal(Success, conn.LockDoor(BS2NetDoorFlag.Operator, door1));
        Assert.Equal(BS2NetDoorFlag.Operator, Status(1).LockFlags);
        Assert.Equal(Success, conn.UnlockDoor(BS2NetDoorFlag.Operator, door1));
        Assert.True(Status(1).Unlocked);
        Assert.Equal(Success, conn.ReleaseDoor(BS2NetDoorFlag.Operator, door1));
        Assert.False(Status(1).Unlocked);
        // Opening door 1 while it is locked logs DOOR_FORCED_OPEN and raises the ForcedOpen alarm
        // flag. Clearing the alarm logs DOOR_FORCED_OPEN_ALARM_CLEAR.
        term.Send("door 1 open");
        Assert.Equal(1u, WaitLog(e => e.Info.MainCode == BS2NetEventMainCode.DOOR_FORCED_OPEN).DoorID);
        Assert.True(Status(1).Opened);
        Assert.Equal(BS2NetDoorAlarmFlag.ForcedOpen, Status(1).AlarmFlags);
        Assert.Equal(Success, conn.SetDoorAlarm(BS2NetDoorAlarmFlag.None, door1));
        Assert.Equal(BS2NetDoorAlarmFlag.None, Status(1).AlarmFlags);
        Assert.Equal(BS2NetEventMainCode.DOOR_FORCED_OPEN_ALARM_CLEAR, Last.Info.MainCode);
        // One unknown door in the list fails the whole command.
        Assert.Equal(BS2_ERROR_CANNOT_FIND_DOOR, conn.LockDoor(BS2NetDoorFlag.Operator, new BS2NetList<uint> { 1, 9 }));
    }

    [Fact]
    public void ScheduledLockUnlockZonesNeedDoorsAndSchedules()
    {
        // Door 9 is unknown, so the zone fails. Next, unlock schedule 3 is missing. Setting
        // UnlockScheduleId to 0 is then accepted.
        var zone = new BS2NetScheduledLockUnlockZone { ZoneId = 1, LockScheduleId = 1, DoorIds = new uint[] { 1, 9 } };
        Assert.Equal(BS2_ERROR_CANNOT_FIND_DOOR, conn.SetScheduledLockUnlockZone(zone));
        zone.DoorIds = new uint[] { 1, 2 };
        zone.UnlockScheduleId = 3;
        Assert.Equal(BS2_ERROR_CANNOT_FIND_ACCESS_SCHEDULE, conn.SetScheduledLockUnlockZone(zone));
        zone.UnlockScheduleId = 0;
        Assert.Equal(Success, conn.SetScheduledLockUnlockZone(zone));
        Assert.Equal(Success, conn.RemoveAllScheduledLockUnlockZone());
    }

    [Fact]
    public void DeviceInfoReadersSlavesAndDoors()
    {
        Assert.Equal(Success, conn.GetDeviceInfoEx(out var info, out var infoEx));
        // These values come from the hello line. For example, type=10 maps to FaceStation2, and
        // face=1 pin=1 with no finger entry gives true, true, false.
        Assert.Equal(new object[] { id, BS2NetDeviceType.FaceStation2, true, true, false }, new object[] { info.Id, info.Type, info.FaceSupported, info.PinSupported, info.FingerSupported });
        Assert.True(infoEx.Supported.HasFlag(BS2Support.Face) && infoEx.Supported.HasFlag(BS2Support.Support_FTP_V2));
        Assert.Equal(Success, conn.GetWiegandDevices(out var readers));
        Assert.Equal(new uint[] { 7001 }, readers);
        Assert.Equal(Success, conn.GetSlaveDevice(out var slaves));
        Assert.Equal(8001u, slaves.Single().DeviceId);
        Assert.Equal(Success, conn.GetAllDoor(out var doors));
        Assert.Equal(new uint[] { 1, 2 }, doors.Select(d => d.DoorId));
        // The terminal itself is the entry device of door 1.
        Assert.Equal(id, doors[0].EntryDeviceId);
    }

    [Fact]
    public void ScanCardOnAReader()
    {
        var card = new BS2NetCard();
        // The terminal is asked to scan on reader 7001 and answers with three card bytes, so Size
        // is 3. The data holds 0A 1B 2C followed by a zero.
        Assert.Equal(Success, Answer(() => conn.ScanCard(7001, card), "scan card 7001", "card 0A1B2C"));
        Assert.False(card.IsSmartCard);
        Assert.Equal(BS2NetCardType.CSN, card.Card.Type);
        Assert.Equal(new byte[] { 3, 0x0A, 0x1B, 0x2C, 0 }, new[] { card.Card.Size }.Concat(card.Card.Data.Take(4)));
        // Reader 12345 is not a reader of this terminal, so the request never reaches it.
        Assert.Equal(BS2_ERROR_INVALID_DEVICE_ID, conn.ScanCard(12345, card));
    }

    [Fact]
    public void FingerprintScanImageAndVerification()
    {
        var finger = new BS2NetFingerprint();
        uint quality = 0;
        // The reply gives width 2, height 2 and four image bytes. The scan reports quality 100 and
        // fills only the first template slot. GetLastFingerprintImage then returns those four
        // bytes, with width × height = 4.
        Assert.Equal(Success, Answer(() => conn.ScanFingerprint(0, 50, finger, out quality), "scan finger", "finger 2 2 00FF4080"));
        Assert.Equal(100u, quality);
        Assert.Contains(finger.Data[0], b => b != 0);
        Assert.DoesNotContain(finger.Data[1], b => b != 0);
        Assert.Equal(Success, conn.GetLastFingerprintImage(out var image, out uint width, out uint height));
        Assert.Equal(new byte[] { 0, 0xFF, 0x40, 0x80 }, image);
        Assert.Equal(4u, width * height);
        // The same image verifies. Changing the first byte to 10 no longer matches. An all-0x80
        // image fails the scan as low quality.
        Assert.Equal(Success, Answer(() => conn.VerifyFingerprint(finger), "scan finger", "finger 2 2 00FF4080"));
        Assert.Equal(FingerprintNotMatched, Answer(() => conn.VerifyFingerprint(finger), "scan finger", "finger 2 2 10FF4080"));
        Assert.Equal(BS2_ERROR_EXTRACTION_LOW_QUALITY, Answer(() => conn.ScanFingerprint(1, 50, finger, out quality), "scan finger", "finger 2 2 80808080"));
    }

    [Fact]
    public void FaceScansAndPhotoTemplates()
    {
        var face = new BS2NetFace();
        // Five image bytes give ImageLen 5 and one template, and the third byte lands at
        // ImageData[2].
        Assert.Equal(Success, Answer(() => conn.ScanFace(face, BS2NetFaceEnrollThreshold.EnrollThreshold_Level4), "scan face", "face 0102030405"));
        Assert.Equal(new[] { 5, 1, 3 }, new[] { face.ImageLen, face.NumOfTemplate, face.ImageData[2] }.Select(Convert.ToInt32));
        var faceEx = new BS2NetFaceEx();
        Assert.Equal(Success, Answer(() => conn.ScanFaceEx(faceEx, BS2NetFaceEnrollThreshold.EnrollThreshold_Level4), "scan face", "face 0A0B"));
        // Two bytes give ImageLen 2, and the last byte is read back at offset 551 of the first
        // extended template.
        Assert.Equal(new[] { 2, 1, 0x0B }, new[] { faceEx.ImageLen, faceEx.NumOfTemplate, faceEx.TemplateEx[0].Data[551] }.Select(Convert.ToInt32));
        byte[] jpeg = { 0xFF, 0xD8, 1, 2, 0xFF, 0xD9 };
        // The bytes start with FF D8 and end with FF D9, as a JPEG does. The normalized image
        // equals the input, and the extracted template begins with FF. Six zero bytes fail with
        // BS2_ERROR_NORMALIZE_FACE.
        Assert.Equal(Success, conn.GetNormalizedImageFaceEx(new BS2NetValueArray<byte>(6, i => jpeg[i]), out var warped));
        Assert.Equal(jpeg, warped);
        Assert.Equal(Success, conn.ExtractTemplateFaceEx(warped, 1, out var template));
        Assert.Equal(0xFF, template.Data[0]);
        Assert.Equal(BS2_ERROR_NORMALIZE_FACE, conn.GetNormalizedImageFaceEx(new BS2NetValueArray<byte>(6), out warped));
    }

    [Fact]
    public void PinCodesAndQrCards()
    {
        // Each PIN is encoded into a fresh 32-byte buffer. Equal PINs give equal codes and
        // different PINs give different ones, while a PIN with a letter is rejected.
        var pins = new[] { "1234", "1234", "4321" }.Select(p => { var code = new BS2NetValueArray<byte>(32); Assert.Equal(Success, BS2NetConnection.MakePinCode(p, code)); return code; }).ToList();
        Assert.Equal(pins[0], pins[1]);
        Assert.NotEqual(pins[0], pins[2]);
        Assert.Equal(BS2_ERROR_INVALID_PARAM, BS2NetConnection.MakePinCode("12a4", pins[2]));
        Assert.Equal(Success, BS2NetConnection.WriteQRCode("QR-7", out var qr));
        // "QR-7" is stored as a QR card of size 4 whose data holds the characters' bytes in order.
        // A 33-character text is rejected.
        Assert.Equal(new object[] { BS2NetCardType.QR, (byte)4, "QR-7" }, new object[] { qr.Type, qr.Size, new string(qr.Data.Take(4).Select(b => (char)b).ToArray()) });
        Assert.Equal(BS2_ERROR_INVALID_PARAM, BS2NetConnection.WriteQRCode(new string('x', 33), out qr));
    }

    [Fact]
    public void TimeStampsSinceEpochAreClamped()
    {
        // The count is in whole seconds since the Unix epoch, so 1 minute 30.9 seconds gives 90.
        // Times before the epoch clamp to 0.
        Assert.Equal(90u, BS2NetUtils.DateTimeToBS2TimeStamp(new DateTime(1970, 1, 1, 0, 1, 30, 900)));
        Assert.Equal(0u, BS2NetUtils.DateTimeToBS2TimeStamp(new DateTime(1960, 1, 1)));
        // The largest DateTime clamps to 0xFFFFFFFE as a timestamp but to uint.MaxValue through
        // DateTimeToBS2DateTime.
        Assert.Equal(0xFFFFFFFEu, BS2NetUtils.DateTimeToBS2TimeStamp(DateTime.MaxValue));
        Assert.Equal(uint.MaxValue, BS2NetUtils.DateTimeToBS2DateTime(DateTime.MaxValue));
        // Converting 90 back gives the epoch plus 1 minute 30 seconds, without the dropped
        // fraction.
        Assert.Equal(new DateTime(1970, 1, 1, 0, 1, 30), BS2NetUtils.BS2TimeStampToDateTime(90));
    }
}
