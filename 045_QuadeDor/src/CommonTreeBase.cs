/*
 * Runs incoming messages as tracked asynchronous reactions and publishes state changes for nodes
 * of the tree. onMessage drops a second copy of an action that is still running, unless the action
 * name starts with SETUP or USER. Otherwise it runs the onMessageAsync override under the root's
 * cancellation token. When the message carries a description, it reports start, success or failure
 * as a SYSTEM_MESSAGE. UpdateState sends a set-state message only when the state actually changes.
 */
using ITV.Misc;
using QuadeDor.run.Properties;
using SharpUtils;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeDor
{
    abstract class CommonTreeBase : TreeBase
    {
        internal Root Root => this as Root ?? GetParent<Root>();
        internal SprParser Spr => Root.Spr;
        internal WebAPI.WebAPIClient Api => Root.Api;
        internal Core Core => QuadeDor.Core.Instance;
        /// <summary>
        /// Reads the token parameter as an int; asking the root for it throws
        /// InvalidOperationException instead.
        /// </summary>
        internal int ObjectToken => this as Root == null ? ItvParams.GetParamAsInt32("token") : throw new InvalidOperationException("Root object is not supposed to have a token");

        /// <summary>
        /// Last state that was sent; because it starts empty, the UNKNOWN state set in onInit
        /// always differs and is always sent.
        /// </summary>
        private string[] _state = new string[0];
        /// <summary>
        /// Running reactions keyed by action name; onMessage's finally block removes the entry
        /// whether the reaction succeeds or throws.
        /// </summary>
        private ConcurrentDictionary<string, Task> _reacts = new ConcurrentDictionary<string, Task>();

        // CTOR
        protected CommonTreeBase(string id, CreateChildDelegate creator, bool deleteOnDisable = true, bool flatIdTree = false) : base(id, creator, deleteOnDisable, flatIdTree) { }
        protected CommonTreeBase(ITV.Misc.Msg parms) : base(parms) { }

        // Overrides
        protected override void onInit(ITV.Misc.Msg message)
        {
            base.onInit(message);
            UpdateState("UNKNOWN");
        }

        protected sealed override async void onMessage(ITV.Misc.Msg message)
        {
            // SETUP and USER actions may overlap; any other action that is already running makes
            // this copy be logged as IGNORED and answered with the wait notice.
            if (!message.Action.StartsWith("SETUP") && !message.Action.StartsWith("USER") &&
                _reacts.ContainsKey(message.Action))
            {
                Trace.TraceWarning("{0}:{1}:{2}:{3}", CoreType, CoreId, message.Action, "IGNORED");
                sendCmdName(Resources.WaitTaskFmt, message);
                return;
            }

            try
            {
                sendCmdName(Resources.StartedTaskFmt, message);
                // Stores the task under its action name so a repeat can be spotted, then awaits
                // it; any exception it throws lands in the catch below.
                await (_reacts[message.Action] = onMessageAsync(message, Root.Token));
                sendCmdName(Resources.SuccessTaskFmt, message);
            }
            catch (Exception e)
            {
                Trace.TraceError("{0}:{1}:{2}:{3}", CoreType, CoreId, message.Action, e.Message);
                sendCmdName(Resources.ErrorTaskFmt, message, e);
            }
            finally
            {
                Task task;
                _reacts.TryRemove(message.Action, out task);
            }
        }

        protected virtual Task onMessageAsync(ITV.Misc.Msg message, CancellationToken token)
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// Format argument {0} is the description and {1} is the error text, which is null when
        /// there is no error; a message without a non-blank _react_description sends nothing.
        /// </summary>
        private void sendCmdName(string fmt, ITV.Misc.Msg react, Exception error = null)
        {
            var desc = react.GetParam("_react_description");
            if (!string.IsNullOrWhiteSpace(desc))
                SendMessage("SYSTEM_MESSAGE", string.Format(fmt, desc, error?.Message));
        }

        // Methods
        internal void UpdateState(params string[] newState)
        {
            // Compares element by element, so calling UpdateState("A", "B") twice sends only one
            // message.
            if (!_state.SequenceEqual(newState))
            {
                _state = newState;
                SendMessage(CoreMessageHelper.GetSetStateMessage(CoreType, CoreId, newState));
            }
        }
    }
}
