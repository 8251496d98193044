/*
 * Clears the whole transaction log on the device in one call. It returns null on success, or a
 * message with Action DISCONNECTED if the call throws.
 */
using System;
using ITV.Misc;
using QuadeDor.Interfaces;
using Client = MA5G_generic_commands.Client;

namespace QuadeDor
{
    internal class CmLogsDelete : ICommands
    {
        private Client _client;

        internal CmLogsDelete(Client client)
        {
            _client = client;
        }
        public Msg Send()
        {
            try
            {
                // After this, CmGetLog resets its LastEventNum cursor on a later poll once the
                // reported size drops below it.
                _client.transaction_log_delete_all();                
            }
            catch (Exception)
            {               
                var errorMess = new Msg("");
                errorMess.Action = "DISCONNECTED";
                return errorMess;
            }
            return null;            
        }
    }
}
