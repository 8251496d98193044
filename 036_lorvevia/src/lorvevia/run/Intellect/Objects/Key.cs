/*
 * Mirrors one key: maps its state to PICKUP, PUTBACK or UNKNOWN and sends owner name fields when
 * they change. It turns two key log types into access events.
 */
using System.Threading.Tasks;

using ITV.Misc;

using SharpUtils;

using lorvevia.run.Protocol.Impl;

namespace lorvevia.run.Intellect.Objects
{
    internal class Key : IntellectObjectBase
    {
        /// <summary>
        /// Last key state sent as analog parameters; cleared on refresh.
        /// </summary>
        private KeyState _prevState;

        internal string Id
        {
            get
            {
                return ItvParams.GetParam("_id");
            }
        }

        internal Key(Msg prms)
            : base(prms)
        {
        }

        internal void SetState(KeyState key)
        {
            // For example "PICKED UP" gives PICKUP. Any other text, including a different case,
            // gives UNKNOWN.
            var state = key.State == "PICKED UP" ? "PICKUP" : (key.State == "PUT BACK" ? "PUTBACK" : "UNKNOWN");
            SendState(state);

            updateAnalogParams(key);
        }

        private void updateAnalogParams(KeyState key)
        {
            // Skips the send when the new state equals the last one sent.
            if (_prevState != null && _prevState.Equals(key))
                return;
            var msg = new Msg(CoreType, CoreId, "ANALOG_PARAMS", string.Empty);
            msg.SetParam("person_id", key.OwnerId);
            msg.SetParam("_first_name", key.FirstName);
            msg.SetParam("_mid_name", key.MidName);
            msg.SetParam("_last_name", key.LastName);
            TreeBase.SendMessage(msg);
            _prevState = key;
        }

        public override async Task ProcessLog(Log log)
        {
            var param = await OnCreateParams(log);
            // Only KEYEVNT_0 and KEYEVNT_1 raise an event; any other log type is dropped with no
            // message.
            switch (log.LogType)
            {
                case "KEYEVNT_0":
                    await SendMessageAsync("ACCESS_IN", log.DateE, param);
                    break;
                case "KEYEVNT_1":
                    await SendMessageAsync("ACCESS_OUT1", log.DateE, param);
                    break;
            }
        }

        protected override void OnRefresh()
        {
            base.OnRefresh();
            _prevState = null;
        }
    }
}
