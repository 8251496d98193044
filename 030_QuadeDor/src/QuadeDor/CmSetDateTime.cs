/*
 * Sets the device clock to the host's current local time through a terminal configuration that
 * carries only date-time settings. Success and failure are each reported as a system message, and
 * failure also returns a message with Action DISCONNECTED.
 */
using System;
using ITV.Misc;
using QuadeDor.MorphoLite_run.Properties;
using QuadeDor.Interfaces;
using Client = MA5G_generic_commands.Client;

namespace QuadeDor
{
    internal class CmSetDateTime : ICommands
    {
        private Client _client;
        private ISendMsg _msgSender;

        internal CmSetDateTime(Client client, ISendMsg send)
        {
            _client = client;
            _msgSender = send;
        }
        public Msg Send()
        {
            try
            {
                Terminal_configuration ntp = new Terminal_configuration();
                Time_local_date_time_settings date = new Time_local_date_time_settings();
                // DateTime.Now is local time, not UTC, and is read once, so the device gets the
                // host's wall-clock time at the moment of this call.
                date.Date_time = MorphoUtils.ConvertDateTimeToDate_time(DateTime.Now);
                ntp.Date_time_settings = date;
                _client.terminal_set_configuration(ntp);
                _msgSender.SendMessage("SYSTEM_MESSAGE", Resources.TimeCmplt);
            }
            catch (Exception)
            {
               _msgSender.SendMessage("SYSTEM_MESSAGE", Resources.TimeError);
                var errorMess = new Msg("");
                errorMess.Action = "DISCONNECTED";
                return errorMess;
            }
            return null;            
        }           
    }          
}
