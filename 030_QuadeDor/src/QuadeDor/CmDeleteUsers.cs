/*
 * Deletes user records on the device by copying the given ID list into a Thrift set and sending it
 * in one call. Success yields null, and any exception from that call yields a message with Action
 * DISCONNECTED.
 */
using System.Collections.Generic;
using ITV.Misc;
using QuadeDor.Interfaces;
using Client = MA5G_generic_commands.Client;
using Convert = System.Convert;

namespace QuadeDor
{
    internal class CmDeleteUsers : ICommands
    {
        private List<string> _usersid;
        private Thrift.Collections.THashSet<string> _userIds;
        private Client _client;

        internal CmDeleteUsers(List<string> usersid, Client client)
        {
            _userIds = new Thrift.Collections.THashSet<string>();
            _client = client;
            _usersid = usersid;
        }

        public Msg Send()
        {                        
            foreach (var userId in _usersid)
            {               
                // The set collapses duplicate IDs and is never cleared, so a second Send also
                // resends the IDs added by the first.
                _userIds.Add(userId);    
            }
      
            try
            {                
                _client.user_DB_delete_records(_userIds);
            }
            catch (System.Exception)
            {
                var errorMess = new Msg("");
                errorMess.Action = "DISCONNECTED";
                return errorMess;
            }
            return null;
        }   
    }
}
