// Stands in for the generated synchronous client of the MA5G generic commands service (see Types.cs): each call is
// one Thrift message "name" with its arguments as fields 1..n; the reply's field 0 is the result, an exception
// message is thrown as TApplicationException. The biofinger enrolment is split into send/recv: one call, several replies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MorphoLiteInterfaces;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Protocol.Entities;

namespace MA5G_generic_commands
{
    public class Client
    {
        readonly TProtocol _p;
        int _seq;

        public Client(TProtocol protocol) { _p = protocol; }

        void send(string name, params object[] args)
        {
            Wire.R(_p.WriteMessageBeginAsync(new TMessage(name, TMessageType.Call, ++_seq), CancellationToken.None));
            Wire.WriteFields(_p, name + "_args", args.Select((a, i) => Tuple.Create((short)(i + 1), a == null ? null : a.GetType(), a)));
            Wire.R(_p.WriteMessageEndAsync(CancellationToken.None));
            Wire.R(_p.Transport.FlushAsync(CancellationToken.None));
        }

        T recv<T>()
        {
            var m = Wire.R(_p.ReadMessageBeginAsync(CancellationToken.None));
            if (m.Type == TMessageType.Exception)
            {
                var x = Wire.R(TApplicationException.ReadAsync(_p, CancellationToken.None));
                Wire.R(_p.ReadMessageEndAsync(CancellationToken.None));
                throw x;
            }
            object r = null;
            Wire.ReadFields(_p, id => id == 0 ? typeof(T) : null, (id, v) => r = v);
            Wire.R(_p.ReadMessageEndAsync(CancellationToken.None));
            if (r == null && typeof(T) != typeof(object))
                throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, m.Name + " failed: unknown result");
            return (T)r;
        }

        T call<T>(string name, params object[] args) { send(name, args); return recv<T>(); }

        public void access_schedule_store(List<Access_schedule> schedules) { call<object>("access_schedule_store", schedules); }
        public void access_schedule_delete(List<sbyte> indexes) { call<object>("access_schedule_delete", indexes); }
        public void cancel_operation() { call<object>("cancel_operation"); }
        public List<Variant> config_get_params(List<string> keys) { return call<List<Variant>>("config_get_params", keys); }
        public void config_set_params(Dictionary<string, Variant> values) { call<object>("config_set_params", values); }
        public void events_set_config(Dictionary<Transaction_log_action_code, Event_config> config) { call<object>("events_set_config", config); }
        public void terminal_set_configuration(Terminal_configuration config) { call<object>("terminal_set_configuration", config); }
        public void transaction_log_delete_all() { call<object>("transaction_log_delete_all"); }
        public Transaction_log_status transaction_log_get_status(Transaction_log_filter filter) { return call<Transaction_log_status>("transaction_log_get_status", filter); }
        public List<Transaction_log_DB_record> transaction_log_retrieve(Transaction_log_filter filter, THashSet<Transaction_log_DB_fields> fields) { return call<List<Transaction_log_DB_record>>("transaction_log_retrieve", filter, fields); }
        public void trigger_relay(int seconds) { call<object>("trigger_relay", seconds); }
        public void user_DB_delete_all_records() { call<object>("user_DB_delete_all_records"); }
        public void user_DB_delete_records(THashSet<string> ids) { call<object>("user_DB_delete_records", ids); }
        public DB_status user_DB_get_status(User_type type) { return call<DB_status>("user_DB_get_status", type); }
        public THashSet<string> user_DB_get_user_IDs(User_type type) { return call<THashSet<string>>("user_DB_get_user_IDs", type); }
        public Dictionary<string, User_DB_record> user_DB_get_users(THashSet<string> ids, THashSet<User_DB_fields> fields) { return call<Dictionary<string, User_DB_record>>("user_DB_get_users", ids, fields); }
        public void user_DB_set_users(Dictionary<string, User_DB_record> users, bool similar_finger_check) { call<object>("user_DB_set_users", users, similar_finger_check); }

        public void send_biofinger_enroll(int timeout, int quality_threshold, Enrollment_type type, sbyte finger_count, string pin,
            User_DB_record record, bool intermediate_replies, Bio_enroll_optional_param optional)
        {
            send("biofinger_enroll", timeout, quality_threshold, type, finger_count, pin, record, intermediate_replies, optional);
        }
        public Bio_enroll_operation_reply recv_biofinger_enroll() { return recv<Bio_enroll_operation_reply>(); }
    }
}
