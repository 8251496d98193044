using ITV.Misc;
using SharpUtils;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeDor
{
    /// <summary>
    /// The tree root: holds the server connection, runs the nodes' queued server calls one at a time
    /// on a logged-in session and hands the server's device events to the nodes they name.
    /// </summary>
    internal class Root : LNLTreeBase
    {
        private readonly BlockingCollection<Func<IElrevexSession, CancellationToken, Task>> _tasks = new BlockingCollection<Func<IElrevexSession, CancellationToken, Task>>();
        private readonly EventsBridge _bridge = new EventsBridge();
        private CancellationTokenSource _cts;
        private ConnectionParameters? _parameters;

        internal Root(string id, CreateChildDelegate creator) : base(id, creator)
        {
            _bridge.OnChannelEvent += (s, e) => DispatchEvent(e.Data);
            _bridge.OnChannelFailed += (s, e) => SendSysMessage(e.Data);
        }

        internal void AddTask(Func<IElrevexSession, CancellationToken, Task> task) => _tasks.Add(task);

        protected override void onInit(Msg message)
        {
            base.onInit(message);
            connect(message);
        }

        protected override void onSetParams(Msg oldParams)
        {
            var parameters = new ConnectionParameters(ItvParams);
            if (!parameters.Equals(_parameters))
                connect(ItvParams);
        }

        private void connect(Msg message)
        {
            stop();
            var parameters = new ConnectionParameters(message);
            _parameters = parameters;
            _cts = new CancellationTokenSource();
            var token = _cts.Token;
            Task.Run(() => work(parameters, token));
        }

        /// <summary>
        /// Logs in on its own session when it has none, then runs the queued tasks in order. Once connect() has
        /// cancelled it, it sends no state, starts no events bridge and hands a task it has not begun back to the queue
        /// (Take can still return a task added as it is cancelled, and a login can end after it).
        /// </summary>
        private async Task work(ConnectionParameters parameters, CancellationToken token)
        {
            ElrevexSession session = null;
            while (!token.IsCancellationRequested)
            {
                Func<IElrevexSession, CancellationToken, Task> task;
                try { task = _tasks.Take(token); }
                catch (OperationCanceledException) { return; }
                try
                {
                    if (session == null && !token.IsCancellationRequested)
                    {
                        var login = new ElrevexSession(parameters);
                        await login.LoginAsync(parameters.Credentials);
                        session = login;
                        lock (_bridge)
                            if (!token.IsCancellationRequested)
                            {
                                CompareAndSendNewStates(new List<string> { "LINK_OK" }, "connected");
                                _bridge.Start(session.SessionToken, parameters);
                            }
                    }
                    if (token.IsCancellationRequested) { _tasks.Add(task); return; }
                    await task(session, token);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine($"lenelog: task failed: {ex.Message}");
                    if (session == null && token.IsCancellationRequested) _tasks.Add(task);
                    session = null;
                    lock (_bridge)
                        if (!token.IsCancellationRequested)
                            CompareAndSendNewStates(new List<string> { "LINK_LOST" }, APIUtils.PrepareElrevexMessage(ex.Message));
                }
            }
        }

        /// <summary>
        /// A device event goes to the most specific node among "controller.device.subdevice",
        /// "controller.device" and "controller", which turns its subtype into states.
        /// </summary>
        internal void DispatchEvent(IDictionary<string, object> data)
        {
            long get(string name) => data.TryGetValue(name, out object v) && v != null ? Convert.ToInt64(v) : 0;
            long controller = get("controller_id"), device = get("device_id"), subdevice = get("subdevice_id");
            var ids = new[] { $"{controller}.{device}.{subdevice}", $"{controller}.{device}", $"{controller}" };
            var nodes = FindAllChildren<LNLTreeBase>(true);
            var node = ids.Select(id => nodes.FirstOrDefault(n => n.CoreId == id)).FirstOrDefault(n => n != null);
            node?.preProcessEvent(get("event_subtype"));
        }

        private void stop()
        {
            lock (_bridge)
            {
                _bridge.Stop();
                _cts?.Cancel();
            }
        }

        public override void Release()
        {
            stop();
            base.Release();
        }
    }
}
