// Stands in for the Velocity vendor SDK (namespaces VelocityAdapter, VelocityAdapter.Devices.Doors,
// VelocityDoorGroups), the members the driver calls. VelocityServer.Connect(sqlServer, database[, license])
// connects to the stand-in server (Server.cs) on 127.0.0.1 at the port after the comma of the server name
// ("host,port", default 1433), reads controllers, doors and readers from it, sends door commands and alarm
// acknowledgements, and raises each message the server pushes as one of its events.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using VelocityAdapter.Devices.Doors;

namespace VelocityAdapter.Devices.Doors
{
    public class Door { public int ID, ControllerId; public string Address, Name; }
}

namespace VelocityDoorGroups
{
    public class Reader { public int ReaderID, ControllerID; public string Address, ReaderName; }

    public class VelocityDGAdapter : IDisposable
    {
        private VelocityAdapter.VelocityServer _server;

        public void Init(VelocityAdapter.VelocityServer server, bool start) { _server = server; }

        public IEnumerator<Reader> GetReaders()
        {
            return _server.List("reader", f => new Reader { ReaderID = int.Parse(f[0]), ControllerID = int.Parse(f[1]), Address = f[2], ReaderName = f[3] });
        }

        public void Dispose() { _server = null; }
    }
}

namespace VelocityAdapter
{
    public interface IAlarmActive { string Address { get; } int AlarmId { get; } int EventId { get; } string Description { get; } DateTime ServerTime { get; } }
    public interface IHirschMessage { string Address { get; } string MessageDescription { get; } string MessageValues { get; } DateTime DateTimePC { get; } int MessageID { get; } int MessageType { get; } }
    public interface ITransactionEvent { string Address { get; } int EventID { get; } string Description { get; } string CARD { get; } }
    public interface IExternalEvent { string Address { get; } int EventID { get; } DateTime ControllerTime { get; } string Description { get; } }

    /// <summary>One pushed server message; line form "EV kind address alarmId eventId ticks description text" (tabs).</summary>
    internal class ServerMessage : IAlarmActive, IHirschMessage, ITransactionEvent, IExternalEvent
    {
        internal ServerMessage(string[] f)
        {
            Address = f[2]; AlarmId = int.Parse(f[3]); EventId = int.Parse(f[4]);
            ServerTime = new DateTime(long.Parse(f[5])); Description = f[6]; Text = f[7];
        }

        public string Address { get; }
        public int AlarmId { get; }
        public int EventId { get; }
        public string Description { get; }
        public DateTime ServerTime { get; }
        public string Text { get; }
        string IHirschMessage.MessageDescription => Description;
        string IHirschMessage.MessageValues => Text;
        DateTime IHirschMessage.DateTimePC => ServerTime;
        int IHirschMessage.MessageID => AlarmId;
        int IHirschMessage.MessageType => EventId;
        int ITransactionEvent.EventID => EventId;
        string ITransactionEvent.CARD => Text;
        int IExternalEvent.EventID => EventId;
        DateTime IExternalEvent.ControllerTime => ServerTime;
    }

    public class VelocityRPC
    {
        private readonly VelocityServer _server;

        internal VelocityRPC(VelocityServer server) { _server = server; }

        public bool AlarmAcknowledge(int alarmId, ref string response) { return _server.Command(ref response, "ACK", alarmId); }
        public bool DoorLockOpen(int doorId, ref string response) { return _server.Command(ref response, "DOOR", "LockOpen", doorId); }
        public bool DoorUnlock(int doorId, ref string response) { return _server.Command(ref response, "DOOR", "Unlock", doorId); }
        public bool DoorRelock(int doorId, ref string response) { return _server.Command(ref response, "DOOR", "Relock", doorId); }
        public bool DoorMomentaryAccess(int doorId, ref string response) { return _server.Command(ref response, "DOOR", "MomentaryAccess", doorId); }

        public IEnumerator<Door> GetDoors()
        {
            return _server.List("door", f => new Door { ID = int.Parse(f[0]), ControllerId = int.Parse(f[1]), Address = f[2], Name = f[3] });
        }
    }

    public class Controller { public int ControllerID; public string Address, Name; }

    public class VelocityServer
    {
        private readonly object _call = new object();
        private TcpClient _client;
        private StreamWriter _writer;
        private BlockingCollection<string> _replies;

        public VelocityServer() { RPC = new VelocityRPC(this); }

        public VelocityRPC RPC { get; }
        public bool IsConnected { get; private set; }

        public event Action ConnectionSuccess;
        public event Action<string> ConnectionFailure;
        public event Action<bool> OnDisconnect;
        public event Action<IAlarmActive> AlarmActive;
        public event Action<IHirschMessage> AlarmSecured;
        public event Action<int, DateTime, string, string, short> AlarmCleared, AlarmAcknowledged;
        public event Action<ITransactionEvent> SystemTransaction;
        public event Action<IExternalEvent> ExternalEvent;

        public void Connect(string sqlServer, string database) { Connect(sqlServer, database, string.Empty); }

        public void Connect(string sqlServer, string database, string license)
        {
            int comma = sqlServer.IndexOf(',');
            var client = new TcpClient("127.0.0.1", comma < 0 ? 1433 : int.Parse(sqlServer.Substring(comma + 1)));
            var stream = client.GetStream();
            var replies = new BlockingCollection<string>();
            lock (_call) { _client = client; _replies = replies; _writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true }; }
            new Thread(() => read(client, new StreamReader(stream, Encoding.UTF8), replies)) { IsBackground = true }.Start();
            string answer = call("CONNECT", database, license)[0];
            if (answer != "OK")
            {
                client.Close();
                ConnectionFailure?.Invoke(answer);
                return;
            }
            IsConnected = true;
            ConnectionSuccess?.Invoke();
        }

        public void Disconnect()
        {
            IsConnected = false;
            _client.Close();
        }

        public IEnumerator<Controller> GetControllers()
        {
            return List("controller", f => new Controller { ControllerID = int.Parse(f[0]), Address = f[2], Name = f[3] });
        }

        internal IEnumerator<T> List<T>(string kind, Func<string[], T> make)
        {
            List<string> lines = call("LIST", kind);
            return lines.Skip(lines[0] == "OK" ? 1 : lines.Count).Select(l => make(l.Split('\t'))).ToList().GetEnumerator();
        }

        internal bool Command(ref string response, params object[] request)
        {
            response = IsConnected ? call(request)[0] : "Not connected";
            return response.StartsWith("OK");
        }

        /// <summary>One request line; the reply is the lines up to ".", the first one "OK..." or the failure text.</summary>
        private List<string> call(params object[] request)
        {
            lock (_call)
            {
                var lines = new List<string>();
                try { _writer.WriteLine(string.Join("\t", request)); }
                catch (IOException e) { return new List<string> { e.Message }; }
                for (string l; (l = _replies.Take()) != ".";) lines.Add(l);
                return lines;
            }
        }

        private void read(TcpClient client, StreamReader reader, BlockingCollection<string> replies)
        {
            try
            {
                for (string l; (l = reader.ReadLine()) != null;)
                    if (l.StartsWith("EV\t")) raise(l.Split('\t'));
                    else replies.Add(l);
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            replies.Add("Connection lost");
            replies.Add(".");
            if (client == _client && IsConnected)
            {
                IsConnected = false;
                OnDisconnect?.Invoke(false);
            }
        }

        private void raise(string[] f)
        {
            var m = new ServerMessage(f);
            switch (f[1])
            {
                case "AlarmActive": AlarmActive?.Invoke(m); break;
                case "AlarmSecured": AlarmSecured?.Invoke(m); break;
                case "AlarmCleared": AlarmCleared?.Invoke(m.AlarmId, m.ServerTime, m.Description, m.Text, (short)m.EventId); break;
                case "AlarmAcknowledged": AlarmAcknowledged?.Invoke(m.AlarmId, m.ServerTime, m.Description, m.Text, (short)m.EventId); break;
                case "SystemTransaction": SystemTransaction?.Invoke(m); break;
                case "ExternalEvent": ExternalEvent?.Invoke(m); break;
            }
        }
    }
}
