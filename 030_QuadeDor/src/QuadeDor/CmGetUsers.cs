/*
 * Loads the template field of the given users from the device in pages of 100 IDs, merges the
 * pages into one dictionary and passes it to MorphoUtils.LevelDynamic, whose result Send returns.
 * Any exception returns a message with Action DISCONNECTED.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ITV.Misc;
using QuadeDor.MorphoLite_run;
using QuadeDor.Interfaces;
using SharpUtils;
using Thrift.Collections;
using Client = MA5G_generic_commands.Client;

namespace QuadeDor
{
    internal class CmGetUsers : ICommands
    {
        private Msg _mess;
        private string _coreid;
        private THashSet<string> _userId;
        private ISendMsg _msgSender;
        private Client _client;
        private SigmaType _sigmaType;

        internal CmGetUsers(THashSet<string> userid, Client client, Msg mess, string coreid, ISendMsg msgSender, SigmaType sigmaType)
        {
            _coreid = coreid;
            _mess = mess;
            _userId = userid;
            _client = client;
            _msgSender = msgSender;
            _sigmaType = sigmaType;
        }      

        public Msg Send()
        {     
            try
            {
                var record = new Dictionary<string, User_DB_record>();

                var id = new THashSet<string>();                
                var fields = new THashSet<User_DB_fields>() {User_DB_fields.UDB_USER_TEMPLATES};
// ReSharper disable once ForCanBeConvertedToForeach
                for (int j = 0; j < _userId.Count; j += 100)
                {             
                    // Skip and Take walk the set from its start for each page, so 250 IDs give
                    // pages of 100, 100 and 50. The set must not change while the loop runs.
                    foreach (var name in _userId.Skip(j).Take(100))                
                    {
                        id.Add(name);                    
                    }
                    var page = _client.user_DB_get_users(id, fields);
                    // Each page is appended to the accumulated dictionary. A key already present
                    // from an earlier page makes ToDictionary throw, which ends in DISCONNECTED.
                    record = record.Concat(page).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);                    
                    id.Clear();
                }
                return (MorphoUtils.LevelDynamic(record, _coreid, _client, _msgSender, _sigmaType));
            }
            catch (Exception)
            {
                var errorMess = new Msg("");
                errorMess.Action = "DISCONNECTED";
                return errorMess;
            }            
        }
    }
}
