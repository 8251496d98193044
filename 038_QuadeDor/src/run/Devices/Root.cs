/*
 * Keeps a device connection over two TCP ports at one IP address and turns user and access events
 * into telegrams sent over it. onInit and onSetParams call restart, which chains a new runAsync
 * onto the previous run. runAsync reconnects both ports until cancelled and hands the streams to
 * workAsync. Handlers only enqueue telegrams through scheduleRequest; workAsync dequeues each one,
 * sends it, reads one response and passes it to processResponse. Cancelling _enabledCts stops the
 * transport and pending access delays, while cancelling _transportCts stops only the current
 * connection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using ITV.Misc;
using QuadeDor.run.Consts;
using QuadeDor.run.Devices;
using QuadeDor.run.Factories;
using QuadeDor.run.Interfaces;

#region

using SharpUtils;

#endregion

namespace QuadeDor.run.Devices
{
    internal class Root : TreeBase
    {
        private readonly SprParser _sprParser;
        /// <summary>
        /// Written by event and message handlers and drained only by workAsync. Nothing clears it
        /// on reconnect, so requests queued while disconnected are sent after the next connect.
        /// </summary>
        private readonly ConcurrentQueue<IData<IEnumerable<byte>, DevPort>> _requestQueue;

        /// <summary>
        /// Keep-alive period per port, and also the back-off before reconnecting after a failure,
        /// in milliseconds.
        /// </summary>
        private const int INTERVAL_REAL_TIME = 1500;
        /// <summary>
        /// A port that gets no response for this many milliseconds is treated as lost.
        /// </summary>
        private const int RESPONSE_TIMEOUT = 3000;

        /// <summary>
        /// Outer lifetime: cancelled by Release, which onDelete calls, and at the start of each
        /// onInit.
        /// </summary>
        private CancellationTokenSource _enabledCts;
        /// <summary>
        /// Linked to _enabledCts and replaced on each restart, so it cancels when either the
        /// current connection is torn down or the whole device is stopped.
        /// </summary>
        private CancellationTokenSource _transportCts;

        private Task _runTask;
        /// <summary>
        /// Static, so every Root instance shares it. runAsync sets it once the address parses, and
        /// onSetParams compares against it.
        /// </summary>
        internal static IPAddress Address { get; private set; }

        internal Root(string id, CreateChildDelegate creator)
            : base(id, creator, true, false)
        {
            _sprParser = SprParser.Get();
            _sprParser.OnUserDynamic += onUserDynamic;
            _requestQueue = new ConcurrentQueue<IData<IEnumerable<byte>, DevPort>>();
            _enabledCts = new CancellationTokenSource();
            _transportCts = CancellationTokenSource.CreateLinkedTokenSource(_enabledCts.Token);
            // Already completed, so the continuation added by the first restart starts at once.
            _runTask = Task.FromResult(0);
        }

        protected override void onInit(Msg message)
        {
            // Also cancels the linked _transportCts and any pending setAccessAsync delay, which
            // stops the previous run before the new configuration is parsed.
            _enabledCts.Cancel();
            _enabledCts = new CancellationTokenSource();
            _sprParser.ParseSPRConfig(message, "time_zones", "access_levels", "accounts", "departments", "holidays");
            restart();
        }

        protected override async void onMessage(Msg message)
        {
            switch (message.Action)
            {
                case Reacts.SEND_SPR:
                    SendMessage("SYS_INFO", Properties.Resources.UpdateUsersStart);
                    updateUsers();
                    break;

                case "ACCESS_IN":
                    // ACCESS_IN carries the user id in info_user, while SET_ACCESS carries it in
                    // param1. Both wait on _enabledCts, so a reinit drops pending grants.
                    await setAccessAsync(message.GetParam("info_user"), message.GetParam("id_terminal"), _enabledCts.Token);
                    break;

                case Reacts.SET_ACCESS:
                    await setAccessAsync(message.GetParam("param1"), message.GetParam("id_terminal"), _enabledCts.Token);
                    break;

                default:
                    SprParser.Get().OnDynamic(message, MessageSender);
                    break;
            }
        }

        protected override void onSetParams(Msg oldParams)
        {
            IPAddress ip;
            // Restarts only when the new address parses and differs from the one the running loop
            // took; an unparsable address leaves the current connection alone.
            if (IPAddress.TryParse(ItvParams.GetParam("address"), out ip) && !ip.Equals(Address))
                restart();
        }

        protected override void onDelete()
        {
            Release();
        }

        public override void Release()
        {
            _enabledCts.Cancel();
        }

        private void restart()
        {
            _transportCts.Cancel();
            _transportCts = CancellationTokenSource.CreateLinkedTokenSource(_enabledCts.Token);
            // Chained on the previous run, so the cancelled run finishes before the new one
            // starts. The lambda reads _transportCts when it executes, which picks up the source
            // created just above.
            _runTask = _runTask.ContinueWith(t => runAsync(_transportCts.Token)).Unwrap();
        }

        private async Task runAsync(CancellationToken token)
        {
            IPAddress ip;
            // An invalid address reports ERROR and ends this run; nothing retries until the next
            // restart.
            if (!IPAddress.TryParse(ItvParams.GetParam("address"), out ip))
            {
                SendMessage("ERROR", Properties.Resources.InvalidIP);
                return;
            }
            Address = ip;
            Exception error = null;
            var cancel = new TaskCompletionSource<CancellationToken>();
            // Turns token cancellation into a cancelled task, so the connect wait below can be
            // interrupted.
            token.Register(cancel.SetCanceled);
            while (!token.IsCancellationRequested)
            {
                try
                {
                    using (var client4040 = new TcpClient())
                    {
                        using (var client5050 = new TcpClient())
                        {
                            // The back-off applies only after a failure. The first attempt, and a
                            // reconnect after workAsync returns normally, start at once.
                            if (error != null)
                                await Task.Delay(INTERVAL_REAL_TIME, token);
                            var t = Task.WhenAll(client4040.ConnectAsync(ip, (int)DevPort.REC_PORT), client5050.ConnectAsync(ip, (int)DevPort.CALL_PORT));
                            // The outer await takes whichever task finishes first. The inner await
                            // rethrows a connect failure or, on cancellation, a
                            // TaskCanceledException that the catch below ignores.
                            await await Task.WhenAny(t, cancel.Task);
                            SendMessage("CONNECTED", ip.ToString());
                            error = null;
                            using (var stream4040 = client4040.GetStream())
                            using (var stream5050 = client5050.GetStream())
                            {
                                await workAsync(stream4040, stream5050, token);
                            }
                            SendMessage("DISCONNECTED", ip.ToString());
                        }
                    }
                }
                catch (Exception exp)
                {
                    if (!token.IsCancellationRequested)
                    {
                        // Repeated failures with the same message are reported once, so a device
                        // that stays offline does not send a stream of DISCONNECTED messages.
                        if (error == null || error.Message != exp.Message)
                        {
                            error = exp;
                            SendMessage("DISCONNECTED", exp.Message);
                        }
                    }
                }
            }
        }

        private async Task workAsync(NetworkStream stream4040, NetworkStream stream5050, CancellationToken token)
        {
            // Each response is parsed from whatever one read returns, at most 65535 bytes.
            var buffer = new byte[UInt16.MaxValue];
            // The default DateTime lies far in the past, so each port gets a keep-alive before any
            // queued request.
            var last4040 = new DateTime();
            var last5050 = new DateTime();
            var cancel = new TaskCompletionSource<CancellationToken>();
            // Per-port watchdogs: each fires RESPONSE_TIMEOUT ms after creation unless a response
            // on its port pushes it back with CancelAfter.
            using (var timeout4040 = new CancellationTokenSource(RESPONSE_TIMEOUT))
            using (var timeout5050 = new CancellationTokenSource(RESPONSE_TIMEOUT))
            using (var cts = CancellationTokenSource.CreateLinkedTokenSource(timeout4040.Token, timeout5050.Token, token))
            {
                // Completes the cancel task so that a pending read is abandoned through WhenAny.
                cts.Token.Register(cancel.SetCanceled);
                while (!cts.IsCancellationRequested)
                {
                    IData<IEnumerable<byte>, DevPort> request;
                    // A port quiet for over INTERVAL_REAL_TIME gets its keep-alive ahead of any
                    // queued requests, so a long queue for one port cannot starve the other.
                    if (DateTime.Now - last4040 > TimeSpan.FromMilliseconds(INTERVAL_REAL_TIME))
                        request = FactoryRequest<int>.BuildTelegram<Telegrams.Request.ImAlive>(0, DevPort.REC_PORT);
                    else if (DateTime.Now - last5050 > TimeSpan.FromMilliseconds(INTERVAL_REAL_TIME))
                        request = FactoryRequest<int>.BuildTelegram<Telegrams.Request.ImAlive>(0, DevPort.CALL_PORT);
                    else if (!_requestQueue.TryDequeue(out request))
                    {
                        if (DateTime.Now - last4040 > TimeSpan.FromMilliseconds(INTERVAL_REAL_TIME))
                            scheduleRequest(FactoryRequest<int>.BuildTelegram<Telegrams.Request.ImAlive>(0, DevPort.REC_PORT));
                        if (DateTime.Now - last5050 > TimeSpan.FromMilliseconds(INTERVAL_REAL_TIME))
                            scheduleRequest(FactoryRequest<int>.BuildTelegram<Telegrams.Request.ImAlive>(0, DevPort.CALL_PORT));
                        // ContinueWith absorbs the cancellation, so a timeout while idle ends the
                        // loop and workAsync returns without an error.
                        await Task.Delay(10, cts.Token).ContinueWith(_ => { });
                        continue;
                    }
                    var stream = request.Port == DevPort.REC_PORT ? stream4040 : stream5050;
                    var info = request.Serialize().ToArray();
                    await stream.WriteAsync(info, 0, info.Length);
                    var readTask = stream.ReadAsync(buffer, 0, buffer.Length);
                    var task = await Task.WhenAny(readTask, cancel.Task);
                    // A timeout, a cancellation or a zero-byte read (peer closed) ends the
                    // connection. A cancelled outer token leaves quietly; any other cause throws
                    // to runAsync, which reports the error and reconnects.
                    if (task == cancel.Task || await readTask == 0)
                    {
                        if (token.IsCancellationRequested)
                            break;
                        throw new Exception(Properties.Resources.ErrorConnect);
                    }
                    switch (request.Port)
                    {
                        case DevPort.REC_PORT:
                            last4040 = DateTime.Now;
                            // For example, a response at t=2000 ms moves this port's deadline to
                            // 5000 ms.
                            timeout4040.CancelAfter(RESPONSE_TIMEOUT);
                            break;
                        case DevPort.CALL_PORT:
                            last5050 = DateTime.Now;
                            timeout5050.CancelAfter(RESPONSE_TIMEOUT);
                            break;
                    }
                    processResponse(FactoryResponse.GetResponse(buffer, await readTask, request.Port));
                    request = null;
                }
            }
        }

        private void onUserDynamic(object sender, DynamicArgs<User> args)
        {
            if (args.ObjNew == null && args.ObjOld != null) //remove
            {
                SendMessage("SYS_INFO", string.Format(Properties.Resources.UserRemove, args.ObjOld.Name));
                scheduleRequest(FactoryRequest<User>.BuildTelegram<Telegrams.Request.DeleteUser>(args.ObjOld, DevPort.REC_PORT));
            }
            if (args.ObjOld == null || args.ObjNew != null) //add
            {
                SendMessage("SYS_INFO", string.Format(Properties.Resources.UserAdd, args.ObjOld == null ? args.ObjNew.Name : args.ObjOld.Name));
                // Profiles are collected when the event fires, so the telegram reflects the
                // profiles present at that moment.
                var userData = Telegrams.Request.UserData.Create(args.ObjNew, FindAllChildren<Profile>(false));
                scheduleRequest(FactoryRequest<Telegrams.Request.UserData>
                    .BuildTelegram<Telegrams.Request.AddUser>(userData, DevPort.REC_PORT));
            }
        }

        private async Task setAccessAsync(string userId, string terminalId, CancellationToken token)
        {
            User user;
            if (!_sprParser.IntellectUsers.TryGetValue(userId, out user))
            {
                SendMessage("SYS_INFO", string.Format("{0} {1}", Properties.Resources.UserNotFound, userId));
                return;
            }
            var term = FindFirstChild<HeadDevice>(x => x.TerminalId == terminalId, false);
            // The terminal's delay is in seconds, so 3 becomes 3000 ms. A missing terminal or a
            // delay of 0 or less becomes 1 ms.
            var delay = term == null ? 0 : term.ItvParams.GetParamAsInt32("delay");
            delay = delay <= 0 ? 1 : delay * 1000;
            // The continuation yields true when the delay was cancelled, which ends the grant
            // without throwing.
            if (await Task.Delay(delay, token).ContinueWith(t => t.IsCanceled))
                return;
            // Takes the first access point of the checked type whose Id matches a child Profile's
            // CoreId; access points with no such profile are skipped.
            var profile = _sprParser.GetAccessPoints(user, true).Where(ap => ap.Type == "SCHINDLER_PROFILE")
                .Select(ap => FindFirstChild<Profile>(p => p.CoreId == ap.Id, false)).FirstOrDefault(p => p != null);
            if (profile == null)
            {
                SendMessage("SYS_INFO", Properties.Resources.ProfileNotFound);
                return;
            }
            string surname;
            user.ExtendedParams.TryGetValue("surname", out surname);
            // A missing surname is sent as an empty string.
            surname = surname ?? string.Empty;
            var fio = string.Format(Properties.Resources.AccessApprove,
                Properties.Resources.AccessAttempt, terminalId, user.Name, surname, profile.NameProfile);
            SendMessage("SYS_INFO", new Dictionary<string, object>
            {
                {"param0", fio},
                {"param1", user.Id},
                {"name", user.Name},
                {"surname", surname}
            });
            var info = new[] { user.Id, terminalId, profile.NameProfile };
            // Only "1" calls by user id; any other value, including a missing one, calls by
            // profile.
            var calltype = ItvParams.GetParam("type_call");
            if (calltype == "1")
            {
                scheduleRequest(FactoryRequest<string[]>
                    .BuildTelegram<Telegrams.Request.ThirdCallInterface.CallById>(info, DevPort.CALL_PORT));
            }
            else
            {
                scheduleRequest(FactoryRequest<string[]>
                    .BuildTelegram<Telegrams.Request.ThirdCallInterface.CallByProfile>(info, DevPort.CALL_PORT));
            }
        }

        private void processResponse(Telegrams.Response.Response response)
        {
            // Reports errors, and other responses whose fifth id/command character is not '1'.
            if (response.IsError || response.IdAndCommand[4] != '1')
                SendMessage(response.IsError ? "ERROR" : "SYS_INFO", response.ToString());
        }

        private void updateUsers()
        {
            // The profiles are fetched once and reused for every user.
            var profiles = FindAllChildren<Profile>(false);
            // Queues one AddUser telegram per known user; workAsync sends them later.
            foreach (var user in _sprParser.IntellectUsers.Values)
            {
                var userData = Telegrams.Request.UserData.Create(user, profiles);
                scheduleRequest(FactoryRequest<Telegrams.Request.UserData>
                    .BuildTelegram<Telegrams.Request.AddUser>(userData, DevPort.REC_PORT));
            }
        }

        private void scheduleRequest(IData<IEnumerable<byte>, DevPort> request)
        {
            _requestQueue.Enqueue(request);
        }
    }
}
