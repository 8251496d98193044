/*
 * Base for tree objects that mirror core parameters, refresh themselves, send state and turn
 * access-log records into core events. Init and parameter updates both go to OnUpdateParams. A
 * REFRESH message clears cached state along the child tree, so the next SendState call always
 * sends. ProcessLog builds a parameter dictionary from the log and sends the log type as an event
 * stamped with the log's DateE. Subclasses override ProcessLog and OnRefresh to route logs and
 * reset their own caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using ITV.Misc;

using SharpUtils;

using lorvevia.run.Protocol.Impl;

namespace lorvevia.run.Intellect.Objects
{
    internal abstract class IntellectObjectBase : TreeBase
    {
        /// <summary>
        /// Last state sent to the core. Null means nothing is cached, so the next SendState sends.
        /// </summary>
        private string[] _state;

        internal string CoreName
        {
            get
            {
                return ItvParams.GetParam("name");
            }
        }

        internal IntellectObjectBase(string id, CreateChildDelegate creator)
            : base(id, creator, true, false)
        {
        }

        internal IntellectObjectBase(Msg prms)
            : base(prms)
        {
        }

        /// <summary>
        /// Called with null oldParams on init and with the previous parameters on each later
        /// update.
        /// </summary>
        protected virtual async Task OnUpdateParams(Msg oldParams, Msg newParams)
        {
            await Task.Yield();
        }

        protected override async void onInit(Msg message)
        {
            base.onInit(message);
            await OnUpdateParams(null, message);
        }

        /// <summary>
        /// The yield makes the rest of the update run after the caller has returned.
        /// </summary>
        protected override async void onSetParams(Msg oldParams)
        {
            await Task.Yield();
            base.onSetParams(oldParams);
            await OnUpdateParams(oldParams, ItvParams);
        }

        protected override void onMessage(Msg message)
        {
            base.onMessage(message);
            if (message.Action == "REFRESH")
            {
                Refresh();
            }
        }

        /// <summary>
        /// Each child found also calls Refresh, so the reset spreads down the tree.
        /// </summary>
        internal void Refresh()
        {
            OnRefresh();
            FindAllChildren<IntellectObjectBase>(i => true, false).ForEach(i => i.Refresh());
        }

        protected virtual void OnRefresh()
        {
            _state = null;
        }

        /// <summary>
        /// Sends only when the state differs from the cached one. For example, sending {"ON"} twice
        /// sends one message; a following {"OFF"} sends again.
        /// </summary>
        protected void SendState(params string[] state)
        {
            if (_state == null || !_state.SequenceEqual(state))
            {
                TreeBase.SendMessage(CoreMessageHelper.GetSetStateMessage(CoreType, CoreId, state));
                _state = state;
            }
        }

        public virtual async Task ProcessLog(Log log)
        {
            var param = await OnCreateParams(log);
            await Task.Run(() => SendMessage(log.LogType, log.DateE, param));
        }

        /// <summary>
        /// A null log field becomes an empty string. OwnerId fills both param1 and person_id.
        /// </summary>
        protected Task<Dictionary<string, object>> OnCreateParams(Log log)
        {
            return Task.FromResult<Dictionary<string, object>>(new Dictionary<string, object>
            {
                { "param1", log.OwnerId ?? string.Empty },
                {"person_id", log.OwnerId ?? string.Empty},
                {"_first_name", log.FirstName ?? string.Empty},
                {"_mid_name", log.MidName ?? string.Empty},
                {"_last_name", log.LastName ?? string.Empty},
                {"_key_name", log.KeyName ?? string.Empty},
                {"_key_id", log.KeyId ?? string.Empty},
            });
        }

        /// <summary>
        /// These overloads run the synchronous send on the thread pool and return its task.
        /// </summary>
        internal static Task SendMessageAsync(Msg msg)
        {
            return Task.Run(() => TreeBase.SendMessage(msg));
        }

        internal Task SendMessageAsync(string action, string param0 = "")
        {
            return Task.Run(() => SendMessage(action, param0));
        }

        internal Task SendMessageAsync(string action, Dictionary<string, object> parameters)
        {
            return Task.Run(() => SendMessage(action, parameters));
        }

        internal Task SendMessageAsync(string action, DateTime dateTime, string param0 = "")
        {
            return Task.Run(() => SendMessage(action, dateTime, param0));
        }

        internal Task SendMessageAsync(string action, DateTime dateTime, Dictionary<string, object> parameters)
        {
            return Task.Run(() => SendMessage(action, dateTime, parameters));
        }
    }
}
