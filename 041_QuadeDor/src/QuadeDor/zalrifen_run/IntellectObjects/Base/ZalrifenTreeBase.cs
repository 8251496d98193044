/*
 * Base tree node that gates the framework callbacks on an _initialized flag. onInit runs the base
 * handler and Initialize only once. onSetParams and onMessage forward to SetParams and
 * ProcessMessage only after that. onDelete calls Release and clears the flag only for an
 * initialized node. Subclasses override the virtual hooks, because the callbacks themselves are
 * sealed. The class also provides a per-node logger and SendCoreEvent overloads that address
 * messages from the node's CoreType and CoreId.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ITV.Misc;
using log4net;
using SharpUtils;

namespace QuadeDor.zalrifen_run.IntellectObjects.Base
{
    internal class ZalrifenTreeBase : TreeBase
    {
        #region Properrties

        /// <summary>
        /// This walks up to the ZalrifenIntellectObject parent. When there is none, the node falls
        /// back to itself if it is the root, and otherwise gets null.
        /// </summary>
        internal ZalrifenIntellectObject Root => GetParent<ZalrifenIntellectObject>() ?? this as ZalrifenIntellectObject;
        protected ILog Log { get; private set; }

        #endregion Properrties

        #region Ctor

        protected ZalrifenTreeBase(string id, CreateChildDelegate childFactory) : base(id, childFactory, true, false)
        {
            // Nodes built from an id log under "ZALRIFEN:" plus that id; nodes built from a
            // message log under its source type and id.
            Log = log4net.LogManager.GetLogger("ZALRIFEN:" + id);
        }

        protected ZalrifenTreeBase(Msg msg) : base(msg)
        {
            Log = log4net.LogManager.GetLogger(msg.SourceType + ":" + msg.SourceId);

        }

        #endregion Ctor

        #region Message methods

        private bool _initialized;

        protected sealed override void onInit(Msg message)
        {
            Log.Debug($"{nameof(onInit)} initialized={_initialized} msg={message}");

            // Repeated init messages only produce the debug line, so Initialize and the event
            // subscriptions happen once.
            if (!_initialized)
            {
                base.onInit(message);
                Initialize(message);
                _initialized = true;
            }
        }

        protected sealed override void onSetParams(Msg oldParams)
        {
            Log.Debug($"{nameof(onSetParams)} initialized={_initialized} old_params={oldParams}");
            // Parameter changes and messages that arrive before initialization are dropped, not
            // queued.
            if (_initialized)
            {
                base.onSetParams(oldParams);
                SetParams(oldParams);
            }
        }

        protected sealed override void onMessage(Msg message)
        {
            Log.Debug($"{nameof(onMessage)} initialized={_initialized} msg={message}");
            if (_initialized)
            {
                base.onMessage(message);
                ProcessMessage(message);
            }
        }

        protected sealed override void onEnable(Msg message)
        {
            Log.Debug($"{nameof(onEnable)} initialized={_initialized} msg={message}");
            base.onEnable(message);
        }

        protected sealed override void onDisable()
        {
            Log.Debug($"{nameof(onDisable)} initialized={_initialized}");
            base.onDisable();
        }

        protected override void onDelete()
        {
            Log.Debug($"{nameof(onDelete)} initialized={_initialized}");
            // For a node that was never initialized, neither Release nor base.onDelete runs.
            if (_initialized)
            {
                Release();
                _initialized = false;
                base.onDelete();
            }
        }

        protected virtual void Initialize(Msg msg) { }
        protected virtual void SetParams(Msg oldParams) { }
        protected virtual void ProcessMessage(Msg msg) { }

        #region SendCoreEvents

        /// <summary>
        /// The static overload names its logger after the message's source, not after the calling
        /// node, and logs the caller's member name.
        /// </summary>
        internal static void SendCoreEvent(Msg msg, [CallerMemberName]string callerName = "")
        {
            var logger = log4net.LogManager.GetLogger(msg.SourceType + ":" + msg.SourceId);
            logger.Debug($"{nameof(SendCoreEvent)} [{callerName}] {msg}");
            TreeBase.SendMessage(msg);
        }

        internal void SendCoreEvent(string action, string param0 = "", [CallerMemberName]string callerName = "")
        {
            var msg = new Msg(CoreType, CoreId, action);
            // A param0 that is null, empty or whitespace is left off the message.
            if (!string.IsNullOrWhiteSpace(param0))
                msg.SetParam("param0", param0);
            SendCoreEvent(msg, callerName);
        }

        internal void SendCoreEvent(string action, DateTime dateTime, string param0 = "", [CallerMemberName]string callerName = "")
        {
            var parms = new Dictionary<string, object>();
            // An empty param0 is omitted, but date and time are always added, as "dd-MM-yy" and
            // "HH:mm:ss".
            if (!string.IsNullOrEmpty(param0))
                parms["param0"] = param0;
            parms["date"] = dateTime.ToString("dd-MM-yy");
            parms["time"] = dateTime.ToString("HH:mm:ss");
            SendCoreEvent(action, parms, callerName);
        }

        internal void SendCoreEvent(string action, Dictionary<string, object> parms, [CallerMemberName]string callerName = "")
        {
            SendCoreEvent(CoreMessageHelper.CreateMessage(CoreType, CoreId, action, parms), callerName);
        }

        #endregion SendCoreEvents

        #endregion Message methods
    }
}
