/*
 * Builds access schedules from the parsed data and the given timezones, then stores them on the
 * device in one call. Any exception, including one raised while building, is returned as a
 * DISCONNECTED message, and success returns null.
 */
namespace QuadeDor
{
    using System;
    using System.Collections.Generic;
    using QuadeDor.Interfaces;
    using SharpUtils;

    internal class CmSetSchedule : ICommands
    {
        private bool _enableSimilarFingerCheck;

        private List<Access_schedule> _schedules;

        private MA5G_generic_commands.Client _client;

        private SprParser _spr;

        private List<Timezone> _timeZones;

        internal CmSetSchedule(List<Timezone> timeZones, MA5G_generic_commands.Client client, SprParser spr)
        {
            _client = client;
            _schedules = new List<Access_schedule>();
            _timeZones = timeZones;
            _spr = spr;
        }

        public ITV.Misc.Msg Send()
        {
            try
            {
                MorphoUtils.AddSchedules(_spr, _schedules, _timeZones);
                // The list stored here is the one AddSchedules just filled, so building must come
                // first.
                _client.access_schedule_store(_schedules);
            }
            catch (Exception)
            {
                ITV.Misc.Msg msg = new ITV.Misc.Msg("");
                msg.Action = "DISCONNECTED";
                return msg;
            }
            return null;
        }
    }
}
