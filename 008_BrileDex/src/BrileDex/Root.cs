/*
 * Tree node that handles messages, tests settings and runs user synchronisation. onInit creates
 * the shared cancellation source and loads reference lists through SprParser. CONFIG_TEST
 * validates parameters and replies with a notice. SYNC_USERS builds a SyncRoutine from the node
 * parameters overlaid with the message and awaits it; other actions go to SprParser. Disable,
 * delete and release each cancel the shared token and dispose the active routine.
 */
namespace BrileDex
{
    using ITV.Misc;
    using SharpHandlers;
    using SharpUtils;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    internal class Root : TreeBase
    {
        /// <summary>
        /// Created in onInit; its token is passed to every sync run, so cancelling it stops the
        /// active run.
        /// </summary>
        private CancellationTokenSource _cts;
        private SyncRoutine _activeRoutine;

        internal Root(string intellectId, CreateChildDelegate createChildDelegate)
                : base(intellectId, createChildDelegate, false, false)
        {
        }

        #region TreeBase
        protected override void onInit(Msg message)
        {
            _cts = new CancellationTokenSource();

            // Loads the named reference lists from the init message into SprParser.
            SprParser.Get().ParseSPRConfig(message, "time_zones", "access_levels", "accounts", "departments", "holidays");
        }

        protected override void onDisable()
        {
            cancelActiveJobs();
        }

        protected override void onDelete()
        {
            cancelActiveJobs();
        }

        public override void Release()
        {
            cancelActiveJobs();

            base.Release();
        }

        /// <summary>
        /// async void, so nothing awaits it; exceptions from the background validation are caught
        /// here and reported as SYSTEM_ERROR.
        /// </summary>
        protected override async void onSetParams(Msg oldParams)
        {
            try
            {
                SendMessage("SYSTEM_MESSAGE", run.Properties.Resources.MessageSettingsChanged);

                await Task.Run(() => SyncRoutine.Validate(ItvParams));
            }
            catch (Exception ex)
            {
                SendMessage("SYSTEM_ERROR", ex.Message);
            }
        }

        protected override void onMessage(Msg message)
        {
            switch (message.Action)
            {
                case "CONFIG_TEST": configTestHandler(message); break;

                case "SYNC_USERS": syncUsersHandler(message); break;

                default: SprParser.Get().OnDynamic(message, MessageSender); break;
            }
        }
        #endregion

        private void configTestHandler(Msg parameters)
        {
            Constants.NoticeCode code = Constants.NoticeCode.Info;
            string message = run.Properties.Resources.MessageConnectionAndSettingOK;
            
            try
            {
                SyncRoutine.Validate(parameters);
            }
            catch (Exception ex)
            {
                // Any validation failure becomes an Error notice carrying the exception text;
                // success keeps the Info code and the OK message.
                code = Constants.NoticeCode.Error;
                message = ex.Message;
            }

            SendMessage(Constants.Messages.NOTICE, new Dictionary<string, object>
                {
                    { Constants.Params.NOTICE_CODE, (int)code },
                    { Constants.Params.CAPTION,     run.Properties.Resources.CaptionNotice },
                    { Constants.Params.MESSAGE,     message }
                });
        }

        private async void syncUsersHandler(Msg msg)
        {
            SyncRoutine activeRoutine = _activeRoutine;

            // A second SYNC_USERS while one runs is answered with a message instead of starting
            // another routine.
            if (activeRoutine != null && activeRoutine.IsRunning)
            {
                SendMessage("SYSTEM_MESSAGE", run.Properties.Resources.MessageSyncInProgress);
                return;
            }

            var dictionary = ItvParams.ToDictionary();
            
            // Message values override node parameters with the same key, e.g. an img_dir in the
            // message replaces the configured one for this run only.
            foreach (var pair in msg)
                dictionary[pair.Key] = pair.Value;

            try
            {
                activeRoutine = (_activeRoutine = SyncRoutine.Create(MessageSender, dictionary));

                SendMessage("SYSTEM_MESSAGE", run.Properties.Resources.MessageSyncStarted);

                SyncResult result = await _activeRoutine.RunAsync(_cts.Token);

                SendMessage("SYSTEM_MESSAGE", result.ToString());

                // Errors collected during the run are reported one by one after the summary line.
                result.Errors.ForEach(ex => SendMessage("SYSTEM_ERROR", ex.Message));
            }
            catch (Exception ex)
            {
                SendMessage("SYSTEM_ERROR", ex.Message);
            }
            finally
            {
                // The routine is disposed after every attempt; the field keeps the reference, but
                // IsRunning turns false once RunAsync has cleared its source.
                if(activeRoutine != null)
                    activeRoutine.Dispose();
            }
        }

        private void cancelActiveJobs()
        {
            var cts = _cts;

            if (cts != null)
                cts.Cancel();

            var routine = _activeRoutine;

            if (routine != null)
                routine.Dispose();
        }
    }
}
