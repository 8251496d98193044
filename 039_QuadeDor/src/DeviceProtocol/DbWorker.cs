/*
 * Keeps a controller's database in step with the host's users, time-zone modes and access points,
 * and reads users and devices back from it. Device changes go out as request packets over a
 * Transport, and each reply's leading integer is checked as an error code. Some lookups and
 * updates go straight to a MySQL database built from LoginData, so LoginData must be set before
 * any of them run. The _userBinding map pairs host user ids with Employee records that carry
 * controller database ids; full writes and the two refresh methods rebuild it, and the dynamic
 * handlers read and trim it. WriteAsync does a full write of rules, then users, then a sync; the
 * *DynamicAsync and ChangeModeAsync methods apply single changes.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MySql.Data.MySqlClient;
using QuadeDor.BitUtils;
using QuadeDor.Connection;
using QuadeDor.norrinix_run.Properties;
using SharpUtils;
using SharpUtils.Extensions;
using LevelAccessPoint = SharpUtils.Level.AccessPoint;

#endregion

namespace QuadeDor.DeviceProtocol
{
    /// <summary>
    /// Also serves as the comparer passed to Except in LevelDynamicAsync, so level access points
    /// match by Id, TimeZone and Type rather than by reference.
    /// </summary>
    internal sealed class DbWorker : IEqualityComparer<LevelAccessPoint>
    {
        /// <summary>
        /// The placeholders are filled in order with host, port, login and password from LoginData;
        /// a null Host falls back to the server address.
        /// </summary>
        private const string DB_CONNECTION =
            "Persist Security Info=False;database=TC-DB-MAIN;server={0};port={1};user id={2};pwd={3};CharSet=utf8;";

        /// <summary>
        /// The reply's first integer is compared with this value, and any other value counts as a
        /// failed request.
        /// </summary>
        private const int NO_ERROR = 0;
        private readonly SphinxServer _mainServer;
        private readonly SprParser _spr;
        /// <summary>
        /// Keyed by host user id after a write or a MySQL refresh, and by IntellectID after a
        /// server refresh; TryAdd keeps the first entry when a key repeats.
        /// </summary>
        private readonly ConcurrentDictionary<string, Employee> _userBinding;

        /// <summary>
        /// Set to true after a timezone or level change goes through, and to the writeUser result
        /// after a user change.
        /// </summary>
        private bool _needSync;

        #region Constructor

        /// <summary>
        /// Both collaborators are required, and the binding map starts empty until a write or a
        /// refresh fills it.
        /// </summary>
        internal DbWorker(SphinxServer server, SprParser spr)
        {
            if (server == null)
            {
                throw new ArgumentNullException("server");
            }

            if (spr == null)
            {
                throw new ArgumentNullException("spr");
            }

            _mainServer = server;
            _spr = spr;
            _userBinding = new ConcurrentDictionary<string, Employee>();
        }

        #endregion

        #region Public

        #region Properties

        /// <summary>
        /// Must be assigned before any method that opens a MySQL connection, because
        /// getDbConnectionAsync reads it without a null check.
        /// </summary>
        internal LoginData LoginData { get; set; }

        /// <summary>
        /// Read from the server parameters on every access, so a changed parameter takes effect on
        /// the next user write.
        /// </summary>
        internal byte CardType
        {
            get { return _mainServer.ItvParams.GetParamAsByte("card_type"); }
        }

        internal bool IncludeDay
        {
            get { return _mainServer.ItvParams.GetParamAsBool("include_day"); }
        }

        /// <summary>
        /// Passed into each per-day insert that ruleModify builds for a timezone with intervals.
        /// </summary>
        internal bool Bidirection
        {
            get
            {
                return SphinxUtils.IsBidirectionalMode();
            }
        }

        #endregion

        /// <summary>
        /// Sends a PktDbInsert built with no arguments and returns the request task without
        /// checking the reply.
        /// </summary>
        internal Task ClearAsync(Transport transport)
        {
            return transport.RequestAsync(new PktDbInsert());
        }

        /// <summary>
        /// Rules go first, and users are written only if every rule succeeded, because the
        /// &amp;&amp; skips writeUsers after a failure. writeUsers reports single user failures but
        /// still returns true. The sync request is sent only when both steps pass; otherwise an
        /// exception with no message is thrown.
        /// </summary>
        internal async Task WriteAsync(Transport transport, byte wiegandType, bool includeDay)
        {
            var isSucceded = await writeRules(transport);
            isSucceded = isSucceded && await writeUsers(transport, wiegandType, includeDay);
            if (!isSucceded) throw new Exception();
            await transport.RequestAsync(new PktSyncRequest());
            // Logs the current modes through ToString after the sync.
            Trace.WriteLine(ToString());
        }

        /// <summary>
        /// A Disposed change only posts an error message. Every other type, TZAdded included, needs
        /// a non-empty OldIDChangedObj and a Mode, or nothing happens.
        /// </summary>
        internal async Task ChangeModeAsync(Transport transport, ModeChangeArgs e, CancellationToken token)
        {
            switch (e.TypeChanges)
            {
                case ChangesType.Disposed:
                    _mainServer.SendMessage("SYSTEM_MESSAGE", Resources.DBErrorWrite);
                    return;
            }

            if (string.IsNullOrEmpty(e.OldIDChangedObj) || e.Mode == null) return;

            // Each case except TZAdded falls through to DRA, which sends the collected packets and
            // then a sync. TZBindChanged and APAdded replace the list with the mode's device
            // binds. TZRemoved parses the old id as an int and throws on text that is not a
            // number. APRemoved uses First, so an unknown access point id throws.
            var packets = new List<PktDb>();
            switch (e.TypeChanges)
            {
                case ChangesType.TZBindChanged:
                    packets = e.Mode.GetDevBinds(_mainServer.AccessPoints);
                    goto case ChangesType.DRA;
                case ChangesType.TZRemoved:
                    packets.Add(new PktDbRemove(e.TypeChanges, e.Mode, int.Parse(e.OldIDChangedObj)));
                    goto case ChangesType.DRA;
                case ChangesType.APRemoved:
                    var nap = _mainServer.AccessPoints.First(x => x.CoreId == e.OldIDChangedObj);
                    packets.Add(new PktDbRemove(e.TypeChanges, e.Mode, nap.ApId));
                    goto case ChangesType.DRA;
                case ChangesType.APAdded:
                    packets = e.Mode.GetDevBinds(_mainServer.AccessPoints);
                    goto case ChangesType.DRA;
                case ChangesType.TZAdded:
                    // The empty continuation swallows both the result and any fault of writeRule,
                    // and this branch sends no sync request.
                    await writeRule(transport, e.Mode).ContinueWith(t => { });
                    break;
                case ChangesType.DRA:
                    // Packets go out only while connected. A failure posts an error but does not
                    // stop the sync below, which runs on its own connection check. The success
                    // message depends only on the sync reply.
                    if (packets.Count != 0 && transport.State == TransportState.Connected &&
                        !checkOnError(await transport.RequestManyAsync(packets)))
                    {
                        _mainServer.SendMessage("SYSTEM_MESSAGE",
                            Resources.DBErrorWrite);
                    }

                    if (transport.State == TransportState.Connected &&
                        checkOnError(await transport.RequestAsync(default(PktSyncDb))))
                    {
                        _mainServer.SendMessage("SYSTEM_MESSAGE",
                            Resources.DBRulesWritten);
                    }
                    break;
            }
        }

        /// <summary>
        /// Reads the error code as the integer at offset 0 of UserData. For a null packet the code
        /// is null, which is not equal to 0, so the packet counts as failed. For example, a reply
        /// starting with 0 passes, and one starting with 5 logs Error=5 and returns false.
        /// </summary>
        private bool checkOnError(SphinxPacket recievedPacket)
        {
            var error = recievedPacket?.UserData.ToInt(0);
            if (error != NO_ERROR)
            {
                Trace.TraceError("sphinxdbg: response Trid={0} Error={1}", recievedPacket?.TransactionId, error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A null list fails, an empty list passes because All holds on no items, and checking
        /// stops at the first failed reply.
        /// </summary>
        private bool checkOnError(IEnumerable<SphinxPacket> recievedPackets)
        {
            return recievedPackets != null && recievedPackets.All(checkOnError);
        }

        /// <summary>
        /// Modes are written one by one in Mode.Mods order, and the first failed mode ends the
        /// loop.
        /// </summary>
        private async Task<bool> writeRules(Transport transport)
        {
            foreach (var mod in Mode.Mods)
            {
                var isSucceded = await writeRule(transport, mod);
                if (!isSucceded) return false;
            }

            return true;
        }

        /// <summary>
        /// Scans the bindings for a matching controller id and prefers the linked host user. If
        /// there is none, it looks the user up in the directory by IntellectID. It returns null
        /// when neither step finds one.
        /// </summary>
        internal User GetUserBySphinxId(int shpinxUserId)
        {
            var emp = _userBinding.Values.FirstOrDefault(x => x.DataBaseID == shpinxUserId);
            if (emp == null) return null;

            var user = emp.IntellectLink;
            if (user == null)
            {
                _spr.IntellectUsers.TryGetValue(emp.IntellectID, out user);
            }

            return user;
        }

        /// <summary>
        /// On an accepted rule config, the integer at offset 4 of the reply becomes the mode's
        /// DataBaseID. The per-day schedule packets and then the device binds are sent after that.
        /// Any exception is logged and turned into false.
        /// </summary>
        private async Task<bool> writeRule(Transport transport, Mode mode)
        {
            try
            {
                var ruleModifyPacket = mode.GetRuleConfig();
                var repliedPacket = await transport.RequestAsync(ruleModifyPacket);
                if (!checkOnError(repliedPacket)) return false;
                if (mode != null && repliedPacket.UserData.Count >= 4)
                {
                    mode.DataBaseID = repliedPacket.UserData.ToInt(4);
                    // ruleModify builds its packets from mode.DataBaseID, so the assignment above
                    // has to come first.
                    var modaSetPackets = ruleModify(mode);
                    if (modaSetPackets.Count != 0
                        && !checkOnError(await transport.RequestManyAsync(modaSetPackets)))
                    {
                        _mainServer.SendMessage("SYSTEM_MESSAGE",
                            Resources.DBErrorWrite);
                        return false;
                    }

                    var apBinds = mode.GetDevBinds(_mainServer.AccessPoints);
                    if (apBinds.Count != 0
                        && !checkOnError(await transport.RequestManyAsync(apBinds)))
                    {
                        _mainServer.SendMessage("SYSTEM_MESSAGE",
                            Resources.DBErrorWrite);
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Trace.TraceError("sphinxdbg: writeRule - {0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Clears the bindings so they hold only users written in this run, and writes just the
        /// users IsNeedWrite selects. Progress is posted every grade users, where grade is count/10
        /// with a minimum of 1. With 25 users grade is 2 and messages come at 2, 4, …, 24. With 7
        /// users grade is 1 and every user gets a message.
        /// </summary>
        private async Task<bool> writeUsers(Transport transport, byte wiegandType, bool includeDay)
        {
            try
            {
                _userBinding.Clear();
                var writingUsers = _spr.IntellectUsers.Values
                    .Where(x => SphinxUtils.IsNeedWrite(x, _mainServer.AccessPoints))
                    .ToList();
                var grade = writingUsers.Count / 10 == 0 ? 1 : writingUsers.Count / 10;
                var writeCount = 0;
                foreach (var user in writingUsers)
                {
                    var isSucceded = await writeUser(transport, user, wiegandType, includeDay);
                    if (!isSucceded)
                        _mainServer.SendMessage("SYSTEM_MESSAGE",
                            $"{Resources.UserError} {user.Id} {user.Name}");
                    if ((++writeCount % grade) == 0)
                        _mainServer.SendMessage("SYSTEM_MESSAGE",
                            string.Format(Resources.CountUserWritten, writeCount, writingUsers.Count));
                }

                return true;
            }
            catch (Exception ex)
            {
                Trace.TraceError("sphinxdbg: writeUsers - {0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns an opened connection, and the caller owns it and must dispose it.
        /// </summary>
        private async Task<DbConnection> getDbConnectionAsync(CancellationToken token)
        {
            var connection =
                new MySqlConnection(string.Format(DB_CONNECTION,
                    LoginData.Host ?? _mainServer.Address, LoginData.Port, LoginData.DBLogin, LoginData.DBPass));
            await connection.OpenAsync(token);
            return connection;
        }

        /// <summary>
        /// Opens and disposes a throwaway connection. Any exception, cancellation included, yields
        /// false.
        /// </summary>
        internal static async Task<bool> CheckLoginDataAsync(string server, LoginData loginData, CancellationToken token)
        {
            try
            {
                using (var connection =
                    new MySqlConnection(string.Format(DB_CONNECTION,
                        loginData.Host ?? server, loginData.Port, loginData.DBLogin, loginData.DBPass)))
                {
                    await connection.OpenAsync(token);
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Each lookup opens its own connection and disposes it once the query finishes.
        /// </summary>
        internal async Task<Employee> FindEmployeeByName(string autoNumber, CancellationToken token)
        {
            using (var connection = await getDbConnectionAsync(token))
                return await Employee.FindByName(connection, autoNumber, token);
        }

        internal async Task<Employee> FindEmployeeBySideParam(string sideParamName, string sideParamValue,
            CancellationToken token)
        {
            using (var connection = await getDbConnectionAsync(token))
                return await Employee.FindBySideParam(connection, sideParamName, sideParamValue, token);
        }

        /// <summary>
        /// Prefers the old user so the record removed matches what was stored. An unbound user gets
        /// a placeholder Employee with id -1. A successful update removes the employee's controller
        /// record, and a Duplicate error removes every duplicate id instead. Other EmpException
        /// types remove nothing, and any other error posts a partial-sync message.
        /// </summary>
        private async Task<Employee> syncUserByDB(Transport transport, DynamicArgs<User> e, CancellationToken token)
        {
            var user = e.ObjOld ?? e.ObjNew;
            Employee emp;
            if (!_userBinding.TryGetValue(user.Id, out emp))
            {
                emp = new Employee("empty", -1, user);
            }

            var removePackets = new List<PktDb>();
            using (var connection = await getDbConnectionAsync(token))
            {
                try
                {
                    await emp.UpdateUser(connection, token);
                    removePackets.Add(new PktDbRemove(emp.DataBaseID));
                }
                catch (EmpException duplicatedEmps)
                {
                    if (duplicatedEmps.ProblemType == DBError.Duplicate)
                        removePackets.AddRange(duplicatedEmps.DuplicatesIDS.Select(id => new PktDbRemove(id)));
                }
                catch (Exception)
                {
                    _mainServer.SendMessage("SYSTEM_MESSAGE", Resources.UserSyncPartly);
                    if (emp.DataBaseID != NO_ERROR)
                        removePackets.Add(new PktDbRemove(emp.DataBaseID));
                }

                // The binding is dropped only if every remove succeeded. TryRemove then overwrites
                // emp with the removed entry, or with null if the key was already gone, and that
                // is the value returned.
                if (removePackets.Count > 0 &&
                    checkOnError(await transport.RequestManyAsync(removePackets)))
                {
                    var userForRemoved = e.ObjOld ?? e.ObjNew;
                    _mainServer.SendMessage("SYSTEM_MESSAGE",
                        new Dictionary<string, object> {{"param0", Resources.UserDelDynamic}, {"param1", userForRemoved.Id}});

                    _userBinding.TryRemove(userForRemoved.Id, out emp);
                }
            }

            return emp;
        }

        /// <summary>
        /// Inserts the user, then stores the display format over MySQL; errors there are only
        /// logged. When the reply carries data, the integer at offset 4 becomes the user's
        /// controller id, and rule binds and then device binds are sent. The second batch goes out
        /// only if the first passed, since || stops early. Every failure posts a message and
        /// returns false.
        /// </summary>
        private async Task<bool> writeUser(Transport transport, User user, byte wiegandType, bool includeDay)
        {
            try
            {
                var result = await transport.RequestAsync(new PktDbInsert(user, wiegandType, includeDay));

                if (!checkOnError(result)) throw new Exception(Resources.DBErrorWrite);

                await writeCodekeyDisplayFormat(user, wiegandType, CancellationToken.None);

                if (result.UserData.Count >= 4)
                {
                    var castleID = result.UserData.ToInt(4);
                    // GetOrAdd reuses an existing binding, so the explicit assignment is what
                    // gives a reused binding the new id.
                    var emp = _userBinding.GetOrAdd(user.Id, _ => new Employee(user.Id, castleID, user));
                    emp.DataBaseID = castleID;

                    var userBinds = emp.GetRuleBinds(Mode.GetMods(user));
                    var apBinds = emp.GetDevBinds(_mainServer.AccessPoints);

                    if (!checkOnError((await transport.RequestManyAsync(userBinds)))
                        || !checkOnError((await transport.RequestManyAsync(apBinds))))
                        throw new Exception(Resources.DBErrorWrite);
                }

                return true;
            }
            catch (UserException uex)
            {
                Trace.TraceError("sphinxdbg: writeUser - {0}", uex.ToString());
                _mainServer.SendMessage("SYSTEM_MESSAGE", uex.ToString());
            }
            catch (Exception ex)
            {
                Trace.TraceError("sphinxdbg: writeUser - {0}", ex.Message);
                _mainServer.SendMessage("SYSTEM_MESSAGE", Resources.DBErrorWrite);
            }

            return false;
        }

        /// <summary>
        /// Maps the card type to a format name: 24 gives W26, 32 gives W34, 56 gives W58, 57 gives
        /// W58DEC, and any other value, such as 26, gives W26. A per-user norrinix_wtype value
        /// overrides this unless it is blank or "Common". Every error is only logged, so the
        /// caller's user write carries on.
        /// </summary>
        internal async Task writeCodekeyDisplayFormat(User user, byte wiegandType, CancellationToken token)
        {
            try
            {
                using (var connection = await getDbConnectionAsync(token))
                {
                    if (connection.State != ConnectionState.Open)
                        throw new ArgumentException("Connection was not opened");

                    // The row is matched by the name the insert stores: ITV, the user id, a bar, then
                    // name and surname; a user with another stored name updates no row.
                    var dbUsername = $"ITV{user.Id}|{user.Name} {user.ExtendedParams["surname"]}";
                    var extendedWieganFormat = user.ExtendedParams["norrinix_wtype"];
                    var codekeyDisplayFormat = wiegandType == 24 ? "W26" :
                                               wiegandType == 32 ? "W34" :
                                               wiegandType == 56 ? "W58" :
                                               wiegandType == 57 ? "W58DEC" : "W26";

                    codekeyDisplayFormat = string.IsNullOrWhiteSpace(extendedWieganFormat) ||
                                           extendedWieganFormat == "Common"
                        ? codekeyDisplayFormat
                        : extendedWieganFormat;

                    // Both values go in as parameters, so names with quotes cannot change the
                    // statement.
                    var query = "UPDATE personal SET CODEKEY_DISP_FORMAT = @codekeyDisplayFormat WHERE NAME = @dbUsername";
                    using (var command = new MySqlCommand(query, connection as MySqlConnection))
                    {
                        command.Parameters.AddWithValue("@codekeyDisplayFormat", codekeyDisplayFormat);
                        command.Parameters.AddWithValue("@dbUsername", dbUsername);
                        var rowsAffected = await command.ExecuteNonQueryAsync(token);

                        Trace.WriteLine("sphinxdbg: rowsAffected = " + rowsAffected);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError("sphinxdbg: writeCodekeyDisplayFormat - {0}", ex.Message);
            }
        }

        /// <summary>
        /// Reads the device count as the integer at offset 8 of the serialized reply. A failure is
        /// logged and reported, then rethrown to the caller.
        /// </summary>
        internal async Task<int> ReadDevicesCountAsync(Transport transport, CancellationToken token)
        {
            try
            {
                var res = await transport.RequestAsync(new PktDbSelect(PktDbSelect.Tables.APData, 0, 0xFFFFFF));
                if (!checkOnError(res))
                    throw new Exception(Resources.DevSyncFail);

                return res.Data.Serialize().ToInt(8);
            }
            catch (Exception ex)
            {
                Trace.TraceError("sphinxdbg: syncDevices - {0}", ex.Message);
                _mainServer.SendMessage("SYSTEM_MESSAGE", Resources.DevSyncFail);
                throw;
            }
        }

        /// <summary>
        /// The range is passed to the controller unchanged. Rows start at offset 12 of the reply
        /// and are split by parseDbRows.
        /// </summary>
        internal async Task<IList<AccessPoint>> ReadDevicesAsync(Transport transport, int from, int to,
            CancellationToken token)
        {
            try
            {
                var res = await transport.RequestAsync(new PktDbSelect(PktDbSelect.Tables.APList, from, to));
                if (!checkOnError(res))
                    throw new Exception(Resources.DevSyncFail);

                return parseDbRows<AccessPoint>(res.GetInternalData(12));
            }
            catch (Exception ex)
            {
                Trace.TraceError("sphinxdbg: syncDevices - {0}", ex.Message);
                _mainServer.SendMessage("SYSTEM_MESSAGE", Resources.DevSyncFail);
                throw;
            }
        }

        /// <summary>
        /// The bindings are cleared only after the query returns, so a failed query leaves the
        /// previous map in place. Repeated keys keep their first entry.
        /// </summary>
        internal async Task UpdateUsersByDB(CancellationToken token)
        {
            using (var connection = await getDbConnectionAsync(token))
            {
                var emps = await Employee.GetUsers(connection, "select id,name,codekey_disp_format,codekey from `PERSONAL`",
                    token);
                _userBinding.Clear();
                emps.ForEach(u => _userBinding.TryAdd(u.Key, u.Value));
            }
        }

        /// <summary>
        /// The map is cleared before anything is fetched, so a failure part-way through leaves it
        /// partly filled.
        /// </summary>
        internal async Task UpdateUsersByServer(Transport transport, CancellationToken token)
        {
            _userBinding.Clear();

            var result = await transport.RequestAsync(new PktDbSelect(PktDbSelect.Tables.EmpList, 0, 0xFFFFFF));
            // Bytes 8 to 11 are reversed before conversion, which reads a big-endian count on a
            // little-endian host.
            var userCount = BitConverter.ToInt32(result.UserData.Skip(8).Take(4).Reverse().ToArray(), 0);
            // Fetches in blocks of 600. For 1500 users the blocks start at 0, 600 and 1200, and
            // cancellation is checked before each one.
            for (int block = 0; block < userCount; block += 600)
            {
                token.ThrowIfCancellationRequested();
                var fetchCommand = new PktDbSelect(PktDbSelect.Tables.EmpData, block, 600);
                var res = await transport.RequestAsync(fetchCommand);
                if (!checkOnError(res))
                    throw new Exception(Resources.UserSyncFail);

                var users = parseDbRows<Employee>(res.GetInternalData(12));
                foreach (var empl in users)
                {
                    try
                    {
                        _userBinding.TryAdd(empl.IntellectID, empl);
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }
        }

        internal async Task UpdateModsByDB(CancellationToken token)
        {
            using (var connection = await getDbConnectionAsync(token))
            {
                foreach (var mode in Mode.Mods)
                {
                    await mode.UpdateMode(connection, token);
                }
            }
        }

        /// <summary>
        /// A TimezoneID of -1 yields seven inserts with no intervals, and 0 yields one insert for
        /// day 0. Any other value builds packets day by day from the linked timezone, and yields
        /// none if there is no link. The oldTz argument lets days the timezone no longer covers be
        /// removed.
        /// </summary>
        private List<PktDb> ruleModify(Mode mode, Timezone oldTz = null)
        {
            var lstReq = new List<PktDb>();
            switch (mode.TimezoneID)
            {
                case -1:
                    lstReq.AddRange(from reqDay in Enumerable.Range(0, 7) // seven days in a week
                                    select
                                        new PktDbInsert(mode.DataBaseID, (byte) reqDay, null, false));
                    break;
                case 0:
                    lstReq.Add(new PktDbInsert(mode.DataBaseID, 0, null, false));
                    break;
                default:
                    if (mode.IntellectLink != null)
                    {
                        for (byte chosenDay = 0; chosenDay < 7; chosenDay++)
                        {
                            // eg chosenDay
                            // 00000110 - suppose this binary mask of Tuesday and Wendsday
                            // & chosenDay-th binary bit 
                            //  ↓day masks for each day of the week
                            // Mon 00000001 - false(⊗)
                            // Tue 00000010 - true(√)
                            // Wed 00000100 - true(√)
                            // Thu 00001000 - false(⊗)
                            // Fri 00010000 - false(⊗)
                            // Sat 00100000 - false(⊗)
                            // Sun 01000000 - false(⊗)

                            var specificDays =
                                mode.IntellectLink.Intervals
                                    .Select(x => { return (x.Day & (1 << chosenDay)) == 0 ? null : x; }).ToList();

                            // A day with no intervals is removed only if the old timezone had one
                            // there. Without oldTz, as in writeRule, such days are skipped.
                            if (specificDays.Any(x => x != null))
                                lstReq.Add(new PktDbInsert(mode.DataBaseID, chosenDay, specificDays, Bidirection));
                            else if (oldTz != null && 
                                     oldTz.Intervals.FirstOrDefault(x => (x.Day & (1 << chosenDay)) != 0) != null)
                            {
                                lstReq.Add(new PktDbRemove(mode, chosenDay));
                            }
                        }
                    }
                    break;
            }

            return lstReq;
        }

        /// <summary>
        /// Rows are length-prefixed: each starts with a four-byte length that counts the prefix
        /// itself, and a zero length ends the list.
        /// </summary>
        private IList<T> parseDbRows<T>(List<byte> rawData) where T : class, IDateBaseObject<T>, new()
        {
            // The range taken includes the length prefix, so Parse gets it too. For example, a row
            // of length 10 followed by a zero length parses bytes 0 to 9 and then stops at offset
            // 10. Fewer than four bytes left, a negative length or one running past the end all
            // throw.
            var resultList = new List<T>();
            for (var i = 0; i < rawData.Count;)
            {
                if (rawData.Count - i < sizeof(int))
                    throw new InvalidDataException("Truncated item length in database response");

                var itemLength = SphinxUtils.GetInt32(rawData, i);
                if (itemLength == 0) break;
                if (itemLength < 0 || itemLength > rawData.Count - i)
                    throw new InvalidDataException("Invalid item length in database response");

                var bytesOfItem = rawData.GetRange(i, itemLength);
                T res = new T();
                resultList.Add(res.Parse(bytesOfItem));

                i += itemLength;
            }

            return resultList;
        }

        /// <summary>
        /// A new timezone updates the modes. A changed one sends only the per-day differences for
        /// its mode, or updates the modes if no mode uses it. A removed one removes its mode. No
        /// sync request is sent here.
        /// </summary>
        internal async Task TimeZoneDynamicAsync(Transport transport, DynamicArgs<Timezone> e, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            _mainServer.SendMessage("SYSTEM_MESSAGE", Resources.TimeZoneDynamic);

            if (e.ObjNew != null && e.ObjOld == null)
            {
                Mode.UpdateMods(e.ObjNew, this);
            }
            else if (e.ObjNew != null && e.ObjOld != null)
            {
                var modOfTimeZone = Mode.Mods.FirstOrDefault(x => x.TimezoneID == e.ObjNew.Number);
                if (modOfTimeZone != null)
                {
                    var ruleModifyPackets = ruleModify(modOfTimeZone, e.ObjOld);
                    if (ruleModifyPackets.Count == 0) return;

                    if (!checkOnError(await transport.RequestManyAsync(ruleModifyPackets)))
                    {
                        _mainServer.SendMessage("SYSTEM_MESSAGE", Resources.DBErrorWrite);
                        return;
                    }

                    _mainServer.SendMessage("SYSTEM_MESSAGE", Resources.TimezoneModified);
                    _needSync = true;
                }
                else
                {
                    Mode.UpdateMods(e.ObjNew, this);
                }
            }
            else if (e.ObjNew == null && e.ObjOld != null)
            {
                var modOfTimeZone = Mode.Mods.FirstOrDefault(x => x.TimezoneID == e.ObjOld.Number);
                modOfTimeZone?.Remove();
            }
        }

        /// <summary>
        /// Does nothing unless the old or new level holds a SPHINX_AP. Only taps whose access point
        /// the server knows reach Mode.ChangeAPs.
        /// </summary>
        internal async Task LevelDynamicAsync(Transport transport, DynamicArgs<Level> e, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            var isSphx2ApPresentInNewer = e.ObjNew?.AccessPoints.Any(x => x.Type == "SPHINX_AP") ?? false;
            var isSphx2ApPresentInOlder = e.ObjOld?.AccessPoints.Any(x => x.Type == "SPHINX_AP") ?? false;

            if (!isSphx2ApPresentInNewer && !isSphx2ApPresentInOlder)
                return;

            _mainServer.SendMessage("SYSTEM_MESSAGE", Resources.LevelDynamic);

            var taps = new List<Tuple<ChangesType, LevelAccessPoint>>();
            if (e.ObjNew != null && e.ObjOld != null)
            {
                // Points added are those in the new level but not the old, compared with this
                // class. A dropped point counts as removed only when no other level number still
                // lists it.
                taps = new List<Tuple<ChangesType, LevelAccessPoint>>(e.ObjNew.AccessPoints
                    .Except(e.ObjOld.AccessPoints, this)
                    .Select(x => new Tuple<ChangesType, LevelAccessPoint>(ChangesType.APAdded, x)));
                var except = e.ObjOld.AccessPoints.Except(e.ObjNew.AccessPoints, this).ToList();
                foreach (var delAp in except)
                {
                    if (!_spr.IntellectLevels.Any(
                        x => x.Key != e.ObjNew.Number && x.Value.AccessPoints.Any(y => Equals(y, delAp))))
                        taps.Add(new Tuple<ChangesType, LevelAccessPoint>(ChangesType.APRemoved, delAp)
                        );
                }

                // changeBinds returns true in the shown code, so a sync request follows every
                // modified level.
                var isBindsCorrected = await changeBinds(transport, e.ObjOld, token);
                if (isBindsCorrected)
                {
                    await transport.RequestAsync(new PktSyncRequest());
                    _mainServer.SendMessage("SYSTEM_MESSAGE",
                        Resources.SyncOk);
                    _needSync = true;
                }
            }
            else if (e.ObjNew != null && e.ObjOld == null)
                taps = new List<Tuple<ChangesType, LevelAccessPoint>>(e.ObjNew.AccessPoints
                    .Select(x => new Tuple<ChangesType, LevelAccessPoint>(ChangesType.APAdded, x))
                );
            else if (e.ObjNew == null && e.ObjOld != null)
            {
                foreach (var delAp in e.ObjOld.AccessPoints)
                {
                    // For a deleted level, every level in the directory is checked, so a point
                    // still listed anywhere is kept.
                    if (!_spr.IntellectLevels.Any(
                        x => x.Value.AccessPoints.Any(y => Equals(y, delAp))))
                        taps.Add(new Tuple<ChangesType, LevelAccessPoint>(ChangesType.APRemoved, delAp)
                        );
                }
            }

            if (taps.Count == 0 ||
                !taps.Exists(x => x.Item2.Type == "SPHINX_AP")) return;

            var list = taps.Where(x => _mainServer.AccessPoints.Any(y => y.CoreId == x.Item2.Id));
            Mode.ChangeAPs(list.ToList());
        }

        /// <summary>
        /// Allows 15 seconds for the whole change, linked to the caller's token. The old record is
        /// removed first, then the new user is written if there is one and it needs writing. The
        /// early return on a deletion or a skipped user sends no final message.
        /// </summary>
        internal async Task UserDynamicAsync(Transport transport, DynamicArgs<User> user, CancellationToken token)
        {
            using (var timeoutCts = CancellationTokenSource.CreateLinkedTokenSource(token))
            {
                timeoutCts.CancelAfter(TimeSpan.FromSeconds(15));
                var msgParms = new Dictionary<string, object>();

                try
                {
                    msgParms["param1"] = (user.ObjNew ?? user.ObjOld).Id;
                    await syncUserByDB(transport, user, timeoutCts.Token);

                    if (user.ObjNew == null ||
                        !SphinxUtils.IsNeedWrite(user.ObjNew, _mainServer.AccessPoints)) return;

                    // The write result also sets _needSync, so a failed write leaves it false.
                    msgParms["param0"] =
                        (_needSync =
                            await writeUser(transport, user.ObjNew, CardType, IncludeDay))
                                ? Resources.UserAddDynamic
                                : Resources.UserError;
                }
                catch (Exception ex)
                {
                    Trace.TraceError("sphinxdbg: writeUsersAsync error - {0}", ex.Message);
                    msgParms["param0"] = Resources.UserError;
                    // The linked source is also cancelled when the caller cancels, and that case
                    // surfaces as a TimeoutException too.
                    if (timeoutCts.IsCancellationRequested)
                        throw new TimeoutException();
                }

                _mainServer.SendMessage("SYSTEM_MESSAGE", msgParms);
            }
        }

        /// <summary>
        /// Rewrites each user holding the old level who has a binding, and skips unbound users. The
        /// binding is dropped only if the remove succeeded, and writeUser adds it back. Each
        /// successful rewrite is followed by its own sync request and message.
        /// </summary>
        private async Task<bool> changeBinds(Transport transport, SharpUtils.Level old, CancellationToken token)
        {
            var users = _spr.IntellectUsers.Values.Where(x => x.ActiveLevelIds.Contains(old.Number));
            foreach (var user in users)
            {
                Employee emp;
                if (!_userBinding.TryGetValue(user.Id, out emp)) continue;
                var answer = await transport.RequestAsync(new PktDbRemove(emp.DataBaseID));
                if (checkOnError(answer))
                    _userBinding.TryRemove(user.Id, out emp);

                if (!await writeUser(transport, user, CardType, IncludeDay)) continue;
                await transport.RequestAsync(new PktSyncRequest());
                _mainServer.SendMessage("SYSTEM_MESSAGE",
                    new Dictionary<string, object>
                        {{"param0", Resources.UserModified}, {"param1", user.Id}}
                );
            }

            return true;
        }

        #region overrides

        /// <summary>
        /// Equal when Id, TimeZone and Type all match.
        /// </summary>
        public bool Equals(LevelAccessPoint x, LevelAccessPoint y)
        {
            return x.Id == y.Id && x.TimeZone == y.TimeZone && x.Type == y.Type;
        }

        /// <summary>
        /// Equal items share Id and TimeZone, so they hash alike. For example, TimeZone 3 with Id
        /// "12" hashes to 5.
        /// </summary>
        public int GetHashCode(LevelAccessPoint obj)
        {
            return obj.TimeZone + obj.Id.Length;
        }

        /// <summary>
        /// Prints the current modes and is used for tracing after a full write.
        /// </summary>
        public override string ToString()
        {
            return "sphinx_dbg: mode: " + Mode.ToString();
        }

        #endregion
        #endregion
    }
}
