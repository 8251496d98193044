/*
 * Sends one enable-or-disable setting to the device for every transaction log action code in a
 * single call. It reports a failed call as a DISCONNECTED message and returns null on success.
 */
namespace QuadeDor
{
    using System;
    using System.Collections.Generic;
    using QuadeDor.Interfaces;

    internal class CmSetEvent : ICommands
    {
        private  MA5G_generic_commands.Client _client;

        private bool _stateEvents;

        private Dictionary<Transaction_log_action_code, Event_config> _events;

        internal CmSetEvent(MA5G_generic_commands.Client client, bool stateEvents)
        {
            _events = new Dictionary<Transaction_log_action_code, Event_config>();
            _client = client;
            _stateEvents = stateEvents;
        }

        public ITV.Misc.Msg Send()
        {
            // Each call of Send adds every code to the same _events dictionary, and Add runs
            // outside the try, so a second Send on one instance throws to the caller.
            foreach (Transaction_log_action_code item in Enum.GetValues(typeof(Transaction_log_action_code)))
            {
                Event_config eventConfig = new Event_config();
                eventConfig.Enable = _stateEvents;
                _events.Add(item, eventConfig);
            }
            try
            {
                _client.events_set_config(_events);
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
