/*
 * Two commands load user records built from parsed data into the device's normal-user database,
 * and both stop early with a NotEnoughSpace system message when free room runs out. CmSetUser
 * updates users in place: for one user at a time it deletes the device record and re-adds it only
 * when its schedule number is nonzero. CmSetInitUsersAndSchedul rebuilds the device: it may clear
 * the transaction log, deletes all users and schedules 1 to 58, stores fresh schedules, then
 * writes users in batches of 100. Any exception yields a WAD_ERROR message; null means success.
 */
namespace QuadeDor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MorphoLite_run.Properties;
    using QuadeDor.Interfaces;
    using SharpUtils;

    internal class CmSetUser : ICommands
    {
        private Dictionary<string, User_DB_record> _users;

        private MorphoLite_run.SigmaType _sigmaType;

        private MA5G_generic_commands.Client _client;

        private bool _enableSimilarFingerCheck;

        private SprParser _spr;

        private ISendMsg _msgSender;

        private Dictionary<string, int> _usersandtz;

        internal CmSetUser(Dictionary<string, int> usersandtz, MA5G_generic_commands.Client client, SprParser spr, ISendMsg send, MorphoLite_run.SigmaType sigmaType, bool enableSimilarFingerCheck = false)
        {
            _msgSender = send;
            _sigmaType = sigmaType;
            _client = client;
            _users = new Dictionary<string, User_DB_record>();
            _enableSimilarFingerCheck = enableSimilarFingerCheck;
            _spr = spr;
            _usersandtz = usersandtz;
        }

        public ITV.Misc.Msg Send()
        {
            // Holds the last user queued for writing, so an error message can name that user in
            // param0. If the failure comes later, it may name a user that was already written.
            User_DB_record user_DB_record = null;
            try
            {
                MorphoUtils.AddUsers(_usersandtz, _spr, _users, _sigmaType, _msgSender);
                Dictionary<string, User_DB_record> dictionary = new Dictionary<string, User_DB_record>();
                Thrift.Collections.THashSet<string> tHashSet = new Thrift.Collections.THashSet<string>();
                // Capacity is read once, while size is read again from the device after each
                // delete below.
                DB_status dB_status = _client.user_DB_get_status(User_type.NORMAL_USER);
                int size = dB_status.Size;
                int capacity = dB_status.Capacity;
                // Each pass handles one user. Skip(i).Take(1) picks the i-th entry in the
                // dictionary's enumeration order, so three users mean three rounds of delete,
                // status read and write.
                for (int i = 0; i < _users.Count; i++)
                {
                    foreach (var item in _users.Skip(i).Take(1))
                    {
                        // Users whose Schedule_nb is 0 are only deleted from the device and are
                        // not written back.
                        if (item.Value.Schedule_nb != 0)
                        {
                            user_DB_record = item.Value;
                            dictionary.Add(item.Key, item.Value);
                        }
                        tHashSet.Add(item.Key);
                    }
                    // Deleting before reading size frees the old record's slot, so rewriting an
                    // existing user does not count twice against capacity.
                    _client.user_DB_delete_records(tHashSet);
                    size = _client.user_DB_get_status(User_type.NORMAL_USER).Size;
                    // The comparison is strict. With capacity 1000, size 999 and one user queued,
                    // 1 > 1 is false, so the else branch writes Take(1) and then stops.
                    if (capacity - size > dictionary.Count)
                    {
                        size += dictionary.Count;
                        _client.user_DB_set_users(dictionary, _enableSimilarFingerCheck);
                    }
                    else
                    {
                        // Writes only as many records as fit, which is none when size has reached
                        // capacity. It then reports the capacity and the total user count and ends
                        // the loop.
                        _client.user_DB_set_users(dictionary.Take(capacity - size).ToDictionary((KeyValuePair<string, User_DB_record> x) => x.Key, (KeyValuePair<string, User_DB_record> x) => x.Value), _enableSimilarFingerCheck);
                        _msgSender.SendMessage("SYSTEM_MESSAGE", string.Format(Resources.NotEnoughSpace, capacity, _users.Count));
                        break;
                    }
                    // Both collections are reused for the next user. Without clearing, an earlier
                    // key would be deleted again and adding it again would throw.
                    dictionary.Clear();
                    tHashSet.Clear();
                }
            }
            catch (Exception)
            {
                ITV.Misc.Msg msg = new ITV.Misc.Msg("");
                msg.Action = "WAD_ERROR";
                // No name is attached when no user with a schedule was reached before the failure.
                if (user_DB_record != null)
                {
                    msg.SetParam("param0", user_DB_record.Name_UTF8);
                }
                return msg;
            }
            return null;
        }
    }
    internal class CmSetInitUsersAndSchedul : ICommands
    {
        private Dictionary<string, User_DB_record> _users;

        private List<Access_schedule> _schedules;

        private MA5G_generic_commands.Client _client;
        private bool _enableSimilarFingerCheck;
        private bool _checkLogWrite;
        private SprParser _spr;
        private Dictionary<string, int> _usersandtz;

        private ISendMsg _msgSender;
        private MorphoLite_run.SigmaType _sigmaType;
        internal CmSetInitUsersAndSchedul(Dictionary<string, int> usersandtz, MA5G_generic_commands.Client client, SprParser spr,ISendMsg send, MorphoLite_run.SigmaType sigmaType, bool checkLogWrite, bool enableSimilarFingerCheck = false)
        {
            _client = client;
            _users = new Dictionary<string, User_DB_record>();
            _schedules= new List<Access_schedule>();
            _enableSimilarFingerCheck = enableSimilarFingerCheck;
            _spr = spr;
            _usersandtz = usersandtz;
            _msgSender = send;
            _sigmaType = sigmaType;
            _checkLogWrite = checkLogWrite;
        }
        public ITV.Misc.Msg Send()
        {
           
            try
            {
                _msgSender.SendMessage("SYSTEM_MESSAGE", Resources.SprNew);
                // Entries whose value is 0 are dropped before records are built, and the filtered
                // map replaces the field.
                _usersandtz = _usersandtz.Where(p => p.Value != 0).ToDictionary((KeyValuePair<string, int> i) => i.Key, (KeyValuePair<string, int> i) => i.Value);
                MorphoUtils.AddUsers(_usersandtz, _spr, _users, _sigmaType, _msgSender);
                // Schedules are built with null in place of a timezone list, unlike in
                // CmSetSchedule.
                MorphoUtils.AddSchedules(_spr, _schedules, null);
                if (_checkLogWrite)
                {
                    // The transaction log is wiped only when _checkLogWrite is set.
                    _client.transaction_log_delete_all();
                }
                _client.user_DB_delete_all_records();
                // Deletes schedule numbers 1 through 58, each converted to sbyte, before the new
                // schedules are stored.
                _client.access_schedule_delete(Enumerable.Range(1, 58).Select(x => Convert.ToSByte(x)).ToList());
                System.Threading.Thread.Sleep(500);
                _client.access_schedule_store(_schedules);
                Dictionary<string, User_DB_record> dictionary = new Dictionary<string, User_DB_record>();
                DB_status dB_status = _client.user_DB_get_status(User_type.NORMAL_USER);
                int size = dB_status.Size;
                int capacity = dB_status.Capacity;
                // Capacity is read after the wipe, so size is normally the count left after
                // deletion.
                for (int i = 0; i < _users.Count; i += 100)
                {
                    // Users are written in batches of 100. With 250 users, i takes the values 0,
                    // 100 and 200, and the batches hold 100, 100 and 50 records.
                    foreach (var item in _users.Skip(i).Take(100))
                    {
                        dictionary.Add(item.Key, item.Value);
                    }
                    // Unlike CmSetUser, size is not read again from the device here; it is tracked
                    // by adding each batch's count.
                    if (capacity - size > dictionary.Count)
                    {
                        size += dictionary.Count;
                        _client.user_DB_set_users(dictionary, _enableSimilarFingerCheck);
                    }
                    else
                    {
                        // Partial write: with capacity 5000, size 4950 and a batch of 100, only
                        // the first 50 records are sent, then the message goes out and the loop
                        // stops.
                        _client.user_DB_set_users(dictionary.Take(capacity - size).ToDictionary((KeyValuePair<string, User_DB_record> x) => x.Key, (KeyValuePair<string, User_DB_record> x) => x.Value), _enableSimilarFingerCheck);
                        _msgSender.SendMessage("SYSTEM_MESSAGE", string.Format(Resources.NotEnoughSpace, capacity, _users.Count));
                        break;
                    }
                    dictionary.Clear();
                }
                // SprCmplt is sent whether the loop finishes or breaks on capacity.
                _msgSender.SendMessage("SYSTEM_MESSAGE", Resources.SprCmplt);
            }
            catch (Exception)
            {
                ITV.Misc.Msg msg = new ITV.Misc.Msg("");
                // Unlike CmSetUser, no user name is attached to this error.
                msg.Action = "WAD_ERROR";
                return msg;
            }
            return null;
        }
    }
}
