/*
 * Deletes access schedules on the device whose numbers come from the given timezones. It returns
 * null on success, or a message with Action DISCONNECTED when the conversion or the client call
 * throws.
 */
using System.Collections.Generic;
using System.Linq;
using ITV.Misc;
using QuadeDor.Interfaces;
using SharpUtils;
using Client = MA5G_generic_commands.Client;
using Convert = System.Convert;

namespace QuadeDor
{
    internal class CmDeleteSchedule : ICommands
    {
        private List<sbyte> _schedules;
        private List<Timezone> _timeZones;
        private Client _client;

        internal CmDeleteSchedule(List<Timezone> timeZones, Client client)
        {
            _client = client;
            _timeZones = timeZones;
        }

        public Msg Send()
        {
            try
            {
                // Convert.ToSByte throws for numbers outside -128 to 127, and the catch then
                // returns DISCONNECTED before anything is deleted.
                _schedules = _timeZones.Select(p=>Convert.ToSByte(p.Number)).ToList();
                _client.access_schedule_delete(_schedules);
            }
            catch (System.Exception)
            {
                Msg errorMess = new Msg("");
                errorMess.Action = "DISCONNECTED";
                return errorMess;
            }
            return null;
        }
    }
}
