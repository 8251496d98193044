using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using BS2Net;
using ITV.Misc;
using QuadeDor.zalrifen_run.Utils;
using QuadeDor.zalrifen_run.Utils.Event;

namespace QuadeDor.zalrifen_run.Connection
{
    internal class ConnectedEventArgs : EventArgs
    {
        internal BaseBand? Bandwidth { get; private set; }
        internal ConnectedEventArgs(BaseBand? bandwidth) { Bandwidth = bandwidth; }
    }

    internal class DisconnectedEventArgs : EventArgs
    {
        internal BS2NetError Error { get; private set; }
        internal DisconnectedEventArgs(BS2NetError error) { Error = error; }
    }

    internal class ReceiveEventArgs : EventArgs
    {
        internal BS2NetEventSmallBlobEx Event { get; private set; }
        internal EventObject EventObject { get; private set; }
        internal bool IsHandled { get; set; }
        internal ReceiveEventArgs(BS2NetEventSmallBlobEx evt, EventObject eventObject) { Event = evt; EventObject = eventObject; }
    }

    internal class ReceiveDoorStateEventArgs : EventArgs
    {
        internal BS2NetDoorStatus Status { get; private set; }
        internal ReceiveDoorStateEventArgs(BS2NetDoorStatus status) { Status = status; }
    }

    /// <summary>
    /// One terminal's connection, run by its own thread from Start to Stop: connects (and reconnects after a loss),
    /// runs the queued tasks (prime ones first) with the connection, reads the device log after the last event read
    /// (kept in the registry per host) into Receive / ReceiveUnhandled, and the door states into ReceiveDoorStatus.
    /// Started and Stopped are raised on that thread; so are all tasks and events.
    /// </summary>
    internal class AsyncConnection
    {
        private const int RECONNECT_MS = 3000, POLL_MS = 1000;

        private readonly log4net.ILog _log;
        private readonly string _lastEventIdKey;
        private readonly LinkedList<AsyncAction> _queue = new LinkedList<AsyncAction>();
        private readonly AutoResetEvent _signal = new AutoResetEvent(false);
        private Thread _thread;
        private volatile bool _stopping, _lost;
        private uint _deviceId;

        internal event EventHandler Started, Stopped;
        internal event EventHandler<ConnectedEventArgs> Connected;
        internal event EventHandler<DisconnectedEventArgs> Disconnected;
        internal event EventHandler<ReceiveEventArgs> Receive, ReceiveUnhandled;
        internal event EventHandler<ReceiveDoorStateEventArgs> ReceiveDoorStatus;

        internal AsyncConnection(string coreType, string coreId, string guid)
        {
            _log = log4net.LogManager.GetLogger("CONNECTION:" + coreType + ":" + coreId);
            _lastEventIdKey = Path.Combine(Suprema.Registry, "LastEventId", coreType + "_" + coreId + "_" + guid);
        }

        internal void Start(string address, ushort port)
        {
            Stop();
            _stopping = false;
            _thread = new Thread(() => run(address, port)) { IsBackground = true, Name = "zalrifen " + address };
            _thread.Start();
        }

        internal void Stop()
        {
            var thread = _thread;
            if (thread == null) return;
            _stopping = true;
            _signal.Set();
            if (thread != Thread.CurrentThread) thread.Join();
            _thread = null;
        }

        internal void Add(Action<BS2NetConnection, Action<string>> action, string name = null)
        {
            lock (_queue) _queue.AddLast(new AsyncAction(name, action));
            _signal.Set();
        }

        internal void AddPrime(Action<BS2NetConnection, Action<string>> action, string name = null)
        {
            lock (_queue) _queue.AddFirst(new AsyncAction(name, action));
            _signal.Set();
        }

        internal void ResetLastEventId()
        {
            ITVRegInfo.SetValue(_lastEventIdKey, "0", false, string.Empty);
        }

        private uint lastEventId
        {
            get { uint id; return uint.TryParse(ITVRegInfo.GetValue(_lastEventIdKey, "0"), out id) ? id : 0; }
            set { ITVRegInfo.SetValue(_lastEventIdKey, value.ToString(), false, string.Empty); }
        }

        private void onDeviceDisconnected(uint deviceId)
        {
            if (deviceId != _deviceId) return;
            _lost = true;
            _signal.Set();
        }

        private void run(string address, ushort port)
        {
            Started?.Invoke(this, EventArgs.Empty);
            BS2NetConnection.DeviceDiconnected += onDeviceDisconnected;
            BS2NetConnection connection = null;
            bool down = false;
            try
            {
                while (!_stopping)
                {
                    if (connection == null)
                    {
                        connection = new BS2NetConnection();
                        _lost = false;
                        var rc = connection.ConnectDeviceViaIP(address, port);
                        _log.Debug($"ConnectDeviceViaIP({address}, {port}) Error={rc}");
                        if (rc != BS2NetError.Success)
                        {
                            connection.Dispose();
                            connection = null;
                            if (!down) Disconnected?.Invoke(this, new DisconnectedEventArgs(rc));
                            down = true;
                            _signal.WaitOne(RECONNECT_MS);
                            continue;
                        }
                        _deviceId = connection.DeviceId;
                        connection.LogReceived += e => _signal.Set();
                        connection.StartMonitoringLog();
                        down = false;
                        Connected?.Invoke(this, new ConnectedEventArgs(null));
                        readDoorStatus(connection);
                    }
                    if (_lost)
                    {
                        connection.Dispose();
                        connection = null;
                        down = true;
                        Disconnected?.Invoke(this, new DisconnectedEventArgs(BS2NetError.BS2_ERROR_SOCKET_IS_NOT_CONNECTED));
                        continue;
                    }
                    AsyncAction action;
                    lock (_queue)
                    {
                        action = _queue.First?.Value;
                        if (action != null) _queue.RemoveFirst();
                    }
                    if (action != null)
                    {
                        execute(action, connection);
                        continue;
                    }
                    readLog(connection);
                    _signal.WaitOne(POLL_MS);
                }
            }
            finally
            {
                BS2NetConnection.DeviceDiconnected -= onDeviceDisconnected;
                if (connection != null)
                {
                    connection.StopMonitoringLog();
                    connection.DisconnectDevice();
                    connection.Dispose();
                    Disconnected?.Invoke(this, new DisconnectedEventArgs(BS2NetError.Success));
                }
                Stopped?.Invoke(this, EventArgs.Empty);
            }
        }

        private void execute(AsyncAction action, BS2NetConnection connection)
        {
            try
            {
                _log.Debug($"task {action.Name} waited {action.Time}");
                action.Execute(connection, text => _log.Debug($"{action.Name}: {text}"));
            }
            catch (Exception e)
            {
                _log.Error($"task {action.Name} failed", e);
            }
        }

        private void readLog(BS2NetConnection connection)
        {
            BS2NetList<BS2NetEventSmallBlobEx> events;
            if (connection.GetLogSmallBlobEx(BS2NetEventMask.All, lastEventId, 0, out events) != BS2NetError.Success)
                return;
            bool door = false;
            foreach (var evt in events)
            {
                var args = new ReceiveEventArgs(evt, EventHelper.GetEventObject(evt.Info.MainCode));
                try
                {
                    Receive?.Invoke(this, args);
                    if (!args.IsHandled)
                        ReceiveUnhandled?.Invoke(this, args);
                }
                catch (Exception e)
                {
                    _log.Error($"event {evt.Id} failed", e);
                }
                door |= args.EventObject == EventObject.Door;
                lastEventId = evt.Id;
            }
            if (door)
                readDoorStatus(connection);
        }

        private void readDoorStatus(BS2NetConnection connection)
        {
            BS2NetList<BS2NetDoorStatus> status;
            if (connection.GetAllDoorStatus(out status) == BS2NetError.Success)
                foreach (var s in status)
                    ReceiveDoorStatus?.Invoke(this, new ReceiveDoorStateEventArgs(s));
        }
    }
}
