/*
 * Fetches the IDs of all UT_MATCH users from the device and hands them to CmGetUsers with a new
 * empty message, returning whatever that command returns.
 */
using System;
using ITV.Misc;
using QuadeDor.MorphoLite_run;
using QuadeDor.Interfaces;
using Client = MA5G_generic_commands.Client;

namespace QuadeDor
{
    class CmGetIdUsers : ICommands
    {
        private ISendMsg _msgSender;
        private Client _client;
        private string _coreId;
        private SigmaType _sigmaType;

        internal CmGetIdUsers(Client client, string coreid, ISendMsg send, SigmaType sigmaType)
        {
            _coreId = coreid;
            _client = client;
            _msgSender = send;
            _sigmaType = sigmaType;
        }
        public Msg Send()
        {                  
            try
            {
                var userIds = _client.user_DB_get_user_IDs(User_type.UT_MATCH);
                var mess = new Msg("");
                var getUsers = new CmGetUsers(userIds, _client, mess, _coreId, _msgSender, _sigmaType);
                return getUsers.Send();
            }
            catch (Exception)
            {
                // Only exceptions from fetching the IDs or building the command land here, since
                // CmGetUsers.Send catches its own and returns DISCONNECTED itself.
                var errorMess = new Msg("");
                errorMess.Action = "DISCONNECTED";
                return errorMess;
            }            
        }
    }   
}
