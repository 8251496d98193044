// Stands in for a MorphoLite biometric terminal serving the MA5G generic commands (Thrift binary) on 127.0.0.1:PORT.
// It keeps a user database (CAPACITY records), access schedules, settings (keys "tamper.*", "gpio.*", "ucc.*",
// "auth_param.*", non-negative values), a transaction log stamped with its own clock, and enrols fingers into templates.
// Usage: MorphoLiteTerminal PORT [CAPACITY]; stdin: "finger USERID" (a finger on the sensor: the terminal checks the user,
// expiry and schedule and logs the result), "log CODE [USERID]" (a door or alarm record, CODE without TLAC_, e.g. DOOR_OPENED).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using MorphoLiteInterfaces;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Protocol.Entities;
using Thrift.Transport.Client;

namespace MorphoLiteTerminal
{
    public class Terminal
    {
        static readonly string[] Sections = { "tamper", "gpio", "ucc", "auth_param" };
        public readonly Dictionary<string, User_DB_record> Users = new Dictionary<string, User_DB_record>();
        public readonly Dictionary<sbyte, Access_schedule> Schedules = new Dictionary<sbyte, Access_schedule>();
        public readonly Dictionary<string, int> Settings = new Dictionary<string, int>();
        public readonly List<Transaction_log_DB_record> Log = new List<Transaction_log_DB_record>();
        readonly HashSet<Transaction_log_action_code> _disabled = new HashSet<Transaction_log_action_code>();
        readonly List<TcpClient> _clients = new List<TcpClient>();
        readonly TcpListener _listener;
        public int Capacity;
        TimeSpan _clock;
        public DateTime RelayUntil;

        public Terminal(int port, int capacity = 1000)
        {
            Capacity = capacity;
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            new Thread(() => { try { while (true) { var c = _listener.AcceptTcpClient(); new Thread(() => serve(c)) { IsBackground = true }.Start(); } } catch (SocketException) { } }) { IsBackground = true }.Start();
        }

        /// <summary>Stops listening and drops every connection.</summary>
        public void Stop() { _listener.Stop(); lock (_clients) _clients.ForEach(c => c.Close()); }

        public DateTime Now { get { return DateTime.Now + _clock; } }

        // One Thrift call after another: the arguments are read by the parameter types of the method of the same name.
        void serve(TcpClient c)
        {
            var p = new TBinaryProtocol(new TSocketTransport(c, new TConfiguration()));
            var none = CancellationToken.None;
            lock (_clients) _clients.Add(c);
            try
            {
                while (true)
                {
                    var m = Wire.R(p.ReadMessageBeginAsync(none));
                    var method = GetType().GetMethod(m.Name);
                    var ps = method == null ? new ParameterInfo[0] : method.GetParameters();
                    var args = new object[ps.Length];
                    Wire.ReadFields(p, id => id > 0 && id <= ps.Length ? ps[id - 1].ParameterType : null, (id, v) => args[id - 1] = v);
                    Wire.R(p.ReadMessageEndAsync(none));
                    Console.WriteLine("call " + m.Name);
                    object ret = null;
                    Exception err = null;
                    try
                    {
                        if (method == null) throw new MissingMethodException(m.Name);
                        lock (this) ret = method.Invoke(this, args);
                    }
                    catch (Exception e) { err = e.InnerException ?? e; }
                    var type = method == null ? null : method.ReturnType.IsArray ? method.ReturnType.GetElementType() : method.ReturnType;
                    foreach (var r in ret is Array ? ((Array)ret).Cast<object>() : new[] { ret })
                    {
                        Wire.R(p.WriteMessageBeginAsync(new TMessage(m.Name, err == null ? TMessageType.Reply : TMessageType.Exception, m.SeqID), none));
                        if (err != null) Wire.R(new TApplicationException(TApplicationException.ExceptionType.InternalError, err.Message).WriteAsync(p, none));
                        else Wire.WriteFields(p, m.Name + "_result", new[] { Tuple.Create((short)0, type, r) });
                        Wire.R(p.WriteMessageEndAsync(none));
                        Wire.R(p.Transport.FlushAsync(none));
                    }
                }
            }
            catch (Exception) { c.Close(); }
        }

        static Date_time stamp(DateTime t) { return new Date_time { Year = (short)t.Year, Month = (short)t.Month, Day = (short)t.Day, Hour = (short)t.Hour, Minute = (short)t.Minute, Second = (short)t.Second }; }
        static DateTime date(Date_time d) { return new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second); }

        static string key(string k)
        {
            if (k.IndexOf('.') < 1 || !Sections.Contains(k.Substring(0, k.IndexOf('.')))) throw new ArgumentException("Unknown parameter " + k);
            return k;
        }

        int setting(string k) { int v; return Settings.TryGetValue(k, out v) ? v : 0; }

        public void Record(Transaction_log_action_code code, string userId)
        {
            if (!_disabled.Contains(code)) Log.Add(new Transaction_log_DB_record { Action = code, Userid_csn = userId, Date_time = stamp(Now) });
        }

        /// <summary>A finger on the sensor, matched to the user: expiry and schedule (slot 0 is Sunday, 15-minute steps, 63 always) are checked as set.</summary>
        public void Finger(string userId)
        {
            User_DB_record u;
            if (!Users.TryGetValue(userId, out u)) { Record(Transaction_log_action_code.TLAC_BIOMETRIC_MISMATCH, null); return; }
            var now = Now;
            var q = (now.Hour * 60 + now.Minute) / 15;
            Access_schedule s;
            var slot = Schedules.TryGetValue(u.Schedule_nb, out s) ? s.Schedule_slots[(int)now.DayOfWeek] : null;
            var inTime = u.Schedule_nb == 63 || slot != null && (q >= slot.Start_interval_1 && q < slot.Stop_interval_1 || q >= slot.Start_interval_2 && q < slot.Stop_interval_2);
            if (setting("ucc.check_expiry_date") == 1 && u.Expiry_date != null && date(u.Expiry_date) < now) Record(Transaction_log_action_code.TLAC_USER_TEMPORARY_VALIDITY_EXPIRED, userId);
            else if (setting("ucc.check_access_schedule") == 1 && !inTime) Record(Transaction_log_action_code.TLAC_REJECTED_BY_SCHEDULE, userId);
            else Record(Transaction_log_action_code.TLAC_ACCESS_GRANTED, userId);
        }

        // The service's calls.
        public void access_schedule_store(List<Access_schedule> schedules) { schedules.ForEach(s => Schedules[s.Schedule_index] = s); }
        public void access_schedule_delete(List<sbyte> indexes) { indexes.ForEach(i => Schedules.Remove(i)); }
        public void cancel_operation() { } // enrolments end within their call: nothing is left running to cancel
        public List<Variant> config_get_params(List<string> keys) { return keys.Select(k => new Variant { Int32_value = setting(key(k)) }).ToList(); }
        public void config_set_params(Dictionary<string, Variant> values)
        {
            foreach (var kv in values)
            {
                if (kv.Value.Int32_value < 0) throw new ArgumentOutOfRangeException(kv.Key);
                Settings[key(kv.Key)] = kv.Value.Int32_value;
            }
        }
        public void events_set_config(Dictionary<Transaction_log_action_code, Event_config> config)
        {
            foreach (var kv in config) if (kv.Value.Enable) _disabled.Remove(kv.Key); else _disabled.Add(kv.Key);
        }
        public void terminal_set_configuration(Terminal_configuration config) { _clock = date(config.Date_time_settings.Date_time) - DateTime.Now; }
        public void transaction_log_delete_all() { Log.Clear(); }
        public Transaction_log_status transaction_log_get_status(Transaction_log_filter filter) { return new Transaction_log_status { Log_status = new DB_status { Size = Log.Count, Capacity = 1000000 } }; }
        public List<Transaction_log_DB_record> transaction_log_retrieve(Transaction_log_filter filter, THashSet<Transaction_log_DB_fields> fields)
        {
            return Log.Skip(Math.Max(0, filter.Tlog_stats.Offset)).Take(filter.Tlog_stats.Num_tlogs).ToList();
        }
        public void trigger_relay(int seconds)
        {
            if (seconds < 1 || seconds > 255) throw new ArgumentOutOfRangeException("seconds");
            RelayUntil = Now.AddSeconds(seconds);
        }
        public void user_DB_delete_all_records() { Users.Clear(); }
        public void user_DB_delete_records(THashSet<string> ids) { foreach (var id in ids) Users.Remove(id); }
        public DB_status user_DB_get_status(User_type type) { return new DB_status { Size = Users.Count, Capacity = Capacity }; }
        public THashSet<string> user_DB_get_user_IDs(User_type type) { return new THashSet<string>(Users.Keys); }
        public Dictionary<string, User_DB_record> user_DB_get_users(THashSet<string> ids, THashSet<User_DB_fields> fields)
        {
            return ids.Where(Users.ContainsKey).ToDictionary(id => id, id => new User_DB_record
            {
                Name_UTF8 = fields.Contains(User_DB_fields.UDB_NAME) ? Users[id].Name_UTF8 : null,
                First_name_UTF8 = fields.Contains(User_DB_fields.UDB_FIRST_NAME) ? Users[id].First_name_UTF8 : null,
                Templates = fields.Contains(User_DB_fields.UDB_USER_TEMPLATES) ? Users[id].Templates : null,
                Schedule_nb = Users[id].Schedule_nb
            });
        }
        public void user_DB_set_users(Dictionary<string, User_DB_record> users, bool similar_finger_check)
        {
            if (Users.Count + users.Keys.Count(k => !Users.ContainsKey(k)) > Capacity) throw new InvalidOperationException("User database full");
            foreach (var kv in users) Users[kv.Key] = kv.Value;
        }

        /// <summary>Captures each requested finger into a template (its image taken as the hash of user name and finger number).</summary>
        public Bio_enroll_operation_reply[] biofinger_enroll(int timeout, int quality_threshold, Enrollment_type type, sbyte finger_count, string pin,
            User_DB_record record, bool intermediate_replies, Bio_enroll_optional_param optional)
        {
            var replies = new List<Bio_enroll_operation_reply>();
            var captured = new List<User_templates>();
            foreach (var t in record.Templates.Take(Math.Max(0, (int)finger_count)))
            {
                if (intermediate_replies) replies.AddRange(optional.Events.Select(e => new Bio_enroll_operation_reply { Async_event = e }));
                var image = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(record.Name_UTF8 + "/" + t.Template_number));
                var data = Enumerable.Range(0, t.Template_data.Length).Select(i => image[i % image.Length]).ToArray();
                captured.Add(new User_templates { Bio_status = Bio_status.BIO_OK, Template_number = t.Template_number, Template_type = optional.Bio1_template_format, Template_data = data, Template_quality = 128 + image[0] % 128 });
            }
            var ok = captured.Count > 0 && captured.All(t => t.Template_quality >= quality_threshold);
            replies.Add(new Bio_enroll_operation_reply { Final_result = new Bio_enroll_final_result { Success = ok, Bio1_templates = captured } });
            return replies.ToArray();
        }

        static void Main(string[] args)
        {
            var t = new Terminal(int.Parse(args[0]), args.Length > 1 ? int.Parse(args[1]) : 1000);
            Console.WriteLine("MorphoLite terminal on 127.0.0.1:" + args[0]);
            for (string line; (line = Console.ReadLine()) != null;)
            {
                var w = line.Split(' ');
                try
                {
                    lock (t)
                        if (w[0] == "finger") t.Finger(w[1]);
                        else if (w[0] == "log") t.Record((Transaction_log_action_code)Enum.Parse(typeof(Transaction_log_action_code), "TLAC_" + w[1]), w.Length > 2 ? w[2] : null);
                }
                catch (Exception e) { Console.WriteLine(e.Message); }
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
