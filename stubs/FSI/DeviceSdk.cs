// Stands in for the FiberDefender device SDK (FSI.DeviceSDK.*) and for the APU controller it talks to.
// SDK side: the factory, APU devices and their channels reach a controller over TCP at IP:DevicePort (10011, or
// env FSI_APU_PORT); a scan asks 127.0.0.1. Lines are tab-separated: INFO -> =NAME CH...; OPEN (a session) -> =OK
// (=ERR: refused); GET CH -> =NAME VALUE...;
// SET CH NAME VALUE -> =OK (=ERR: unknown channel or setting, empty value). The controller pushes
// !ALARM CH TYPE STATUS TICKS (CH empty: the unit itself) and !SET CH NAME VALUE (changed by someone else).
// GetAllSettings/GetSetting give null when the unit cannot be read.
// Usage: FSI.DeviceSDK [PORT] [NAME] [CH,CH...] [ADDRESS]; stdin: "alarm TYPE on|off [CH]", "set CH NAME=VALUE", "drop",
// "refuse N" (the next N sessions), "quit".
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using FSI.DeviceSDK.Config;
using FSI.DeviceSDK.Connect;
using FSI.DeviceSDK.FiberDefenderDevice;
using FSI.DeviceSDK.Input;

namespace FSI.DeviceSDK.Input
{
    /// <summary>
    /// Opening a unit goes in a fixed order. The factory first makes a short TCP session to read
    /// the unit's name and channel list, and builds a device from it. NetConnect must then succeed
    /// before any channel call, since requests on an unconnected device throw. Each link sends one
    /// tab-separated request at a time under a lock and waits up to eight seconds for its reply,
    /// while a background reader hands pushed lines to the device. The device routes alarms and
    /// outside setting changes to the channel named in the line, and keeps alarms with an empty
    /// channel for itself. Channel writes are held locally and reach the unit only when
    /// EndChangeConfig runs. The controller keeps one settings table per channel and serves each
    /// session on its own thread. It pushes a setting change to every session except the one that
    /// made it, and pushes alarms to all of them.
    /// </summary>
    public enum AlarmType { Alarm, Tamper, Fault }
    public enum AlarmStatus { AlarmOn, AlarmOff }

    public class AlarmEventArgs : EventArgs
    {
        public AlarmType Type { get; set; }
        public AlarmStatus Status { get; set; }
        public DateTime Time { get; set; }
        public IDevice Device { get; set; }
    }
}

namespace FSI.DeviceSDK.Config
{
    public class APUSettingChangedEventArgs : EventArgs
    {
        public string SettingName { get; set; }
        public string NewValue { get; set; }
    }
}

namespace FSI.DeviceSDK.Connect
{
    /// <summary>One session with a controller: each request gets one "=" reply; "!" lines are pushed events.</summary>
    public class ApuLink
    {
        private static readonly Encoding Utf8 = new UTF8Encoding(false);
        private readonly TcpClient _client = new TcpClient();
        private readonly StreamWriter _writer;
        private readonly BlockingCollection<string> _replies = new BlockingCollection<string>();
        public volatile bool Open = true;

        public ApuLink(IPAddress ip, int port, int timeout, Action<string[]> onEvent, Action onClosed)
        {
            if (!_client.ConnectAsync(ip, port).Wait(timeout)) throw new TimeoutException("no controller at " + ip);
            _writer = new StreamWriter(_client.GetStream(), Utf8) { NewLine = "\n", AutoFlush = true };
            var reader = new StreamReader(_client.GetStream(), Utf8);
            new Thread(() =>
            {
                for (string l; (l = read(reader)) != null;)
                    if (l.StartsWith("!")) { if (onEvent != null) onEvent(l.Substring(1).Split('\t')); }
                    else _replies.Add(l.Substring(1));
                Open = false;
                _replies.CompleteAdding();
                if (onClosed != null) onClosed();
            }) { IsBackground = true }.Start();
        }

        private static string read(StreamReader r) { try { return r.ReadLine(); } catch (Exception) { return null; } }

        public string[] Request(params string[] fields)
        {
            lock (_writer)
            {
                if (!Open) throw new IOException("not connected");
                _writer.WriteLine(string.Join("\t", fields));
                string reply;
                if (!_replies.TryTake(out reply, 8000)) throw new IOException("no answer");
                if (reply == "ERR") throw new InvalidOperationException("refused: " + string.Join(" ", fields));
                return reply.Split('\t');
            }
        }

        // Shutdown first: under Mono a bare Close may leave the reading thread blocked, and the link would never report its end.
        public void Close() { try { _client.Client.Shutdown(SocketShutdown.Both); } catch (Exception) { } _client.Close(); }
    }
}

namespace FSI.DeviceSDK.FiberDefenderDevice
{
    public interface IDevice { string Name { get; } }

    public interface IFiberDefenderAPUDevice : IDevice
    {
        IPAddress IPAddress { get; }
        int ListeningPort { get; }
        bool IsConnected { get; }
        List<IDevice> ChildDevices { get; }
        void NetConnect();
        void NetDisconnect();
        event EventHandler<AlarmEventArgs> AlarmEvent;
        event EventHandler NetDisconnectedEvent;
    }

    public interface IChannelDevice : IDevice
    {
        bool IsConfigChangeInProcess { get; }
        Dictionary<string, Dictionary<string, string>> GetAllSettings();
        string GetSetting(string name);
        void SetSetting(string name, string value);
        void StartChangeConfig();
        void EndChangeConfig();
        event EventHandler<AlarmEventArgs> AlarmEvent;
        event EventHandler<APUSettingChangedEventArgs> APUSettingChangedEvent;
    }

    public class FiberDefenderAPUDeviceFactory
    {
        public static int DevicePort = int.TryParse(Environment.GetEnvironmentVariable("FSI_APU_PORT"), out int p) ? p : 10011;

        /// <summary>The controller at ip, or null when none answers within timeout ms.</summary>
        public IFiberDefenderAPUDevice DeviceAt(IPAddress ip, int timeout)
        {
            try
            {
                var link = new ApuLink(ip, DevicePort, timeout, null, null);
                try { return new ApuDevice(ip, DevicePort, link.Request("INFO")); }
                finally { link.Close(); }
            }
            catch (Exception) { return null; }
        }

        /// <summary>Every controller that answers on the segment (for the stand-in: 127.0.0.1).</summary>
        public List<IDevice> ScanForDevices(int timeout)
        {
            return new[] { DeviceAt(IPAddress.Loopback, timeout) }.Where(d => d != null).Cast<IDevice>().ToList();
        }
    }

    internal class ApuDevice : IFiberDefenderAPUDevice
    {
        private ApuLink _link;

        internal ApuDevice(IPAddress ip, int port, string[] info)
        {
            IPAddress = ip;
            ListeningPort = port;
            Name = info[0];
            ChildDevices = info.Skip(1).Select(c => (IDevice)new ChannelDevice(this, c)).ToList();
        }

        public string Name { get; private set; }
        public IPAddress IPAddress { get; private set; }
        public int ListeningPort { get; private set; }
        public List<IDevice> ChildDevices { get; private set; }
        public bool IsConnected { get { var l = _link; return l != null && l.Open; } }
        public event EventHandler<AlarmEventArgs> AlarmEvent;
        public event EventHandler NetDisconnectedEvent;

        /// <summary>Throws when the unit does not answer or refuses the session; such an attempt takes a second, as on a network.</summary>
        public void NetConnect()
        {
            if (IsConnected) return;
            ApuLink link = null;
            try
            {
                link = new ApuLink(IPAddress, ListeningPort, 8000, onEvent, () => { if (_link == link) NetDisconnectedEvent?.Invoke(this, EventArgs.Empty); });
                link.Request("OPEN");
                _link = link;
            }
            catch (Exception) { link?.Close(); Thread.Sleep(1000); throw; }
        }

        public void NetDisconnect() { _link?.Close(); }

        internal string[] Request(params string[] fields)
        {
            if (_link == null) throw new IOException("not connected");
            return _link.Request(fields);
        }

        private void onEvent(string[] f)
        {
            var ch = ChildDevices.Cast<ChannelDevice>().FirstOrDefault(c => c.Short == f[1]);
            if (f[0] == "ALARM")
            {
                var e = new AlarmEventArgs
                {
                    Type = (AlarmType)Enum.Parse(typeof(AlarmType), f[2]),
                    Status = (AlarmStatus)Enum.Parse(typeof(AlarmStatus), f[3]),
                    Time = new DateTime(long.Parse(f[4])),
                    Device = (IDevice)ch ?? this
                };
                if (ch == null) AlarmEvent?.Invoke(this, e); else ch.Raise(e);
            }
            else if (f[0] == "SET" && ch != null) ch.Changed(f[2], f[3]);
        }
    }

    internal class ChannelDevice : IChannelDevice
    {
        private readonly ApuDevice _apu;
        private readonly Dictionary<string, string> _staged = new Dictionary<string, string>();
        internal readonly string Short;

        internal ChannelDevice(ApuDevice apu, string name) { _apu = apu; Short = name; }

        public string Name { get { return _apu.Name + "." + Short; } }
        public bool IsConfigChangeInProcess { get; private set; }
        public event EventHandler<AlarmEventArgs> AlarmEvent;
        public event EventHandler<APUSettingChangedEventArgs> APUSettingChangedEvent;

        public Dictionary<string, Dictionary<string, string>> GetAllSettings()
        {
            string[] f;
            try { f = _apu.Request("GET", Short); }
            catch (Exception) { return null; }
            var all = new Dictionary<string, Dictionary<string, string>>();
            for (int i = 0; i + 1 < f.Length; i += 2)
                all[f[i]] = new Dictionary<string, string> { { "CurrentValue", f[i + 1] }, { "Enabled", (f[i + 1] == "Enabled").ToString().ToLower() } };
            return all;
        }

        /// <summary>Null, as GetAllSettings, when the unit cannot be read.</summary>
        public string GetSetting(string name) { return GetAllSettings()?[name]["CurrentValue"]; }

        /// <summary>Staged here; the unit gets it at EndChangeConfig.</summary>
        public void SetSetting(string name, string value) { lock (_staged) _staged[name] = value; }

        public void StartChangeConfig() { IsConfigChangeInProcess = true; }

        public void EndChangeConfig()
        {
            try
            {
                KeyValuePair<string, string>[] staged;
                lock (_staged) { staged = _staged.ToArray(); _staged.Clear(); }
                foreach (var s in staged) _apu.Request("SET", Short, s.Key, s.Value);
            }
            finally { IsConfigChangeInProcess = false; }
        }

        internal void Raise(AlarmEventArgs e) { AlarmEvent?.Invoke(this, e); }

        internal void Changed(string name, string value)
        {
            APUSettingChangedEvent?.Invoke(this, new APUSettingChangedEventArgs { SettingName = name, NewValue = value });
        }
    }
}

namespace FsiApu
{
    /// <summary>The APU controller: per-channel settings, served to SDK sessions on 127.0.0.1.</summary>
    public class ApuController
    {
        private static readonly string[] Proc = { "Level of Signal", "Low Freq Limit", "High Freq Limit", "Duration of Signal", "Low Level Tolerance", "Event Count", "Event Window", "Event Mask" };
        private static readonly Encoding Utf8 = new UTF8Encoding(false);
        private readonly TcpListener _listener;
        private readonly List<StreamWriter> _sessions = new List<StreamWriter>();
        public readonly string Name;
        public readonly Dictionary<string, Dictionary<string, string>> Channels = new Dictionary<string, Dictionary<string, string>>();
        /// <summary>How many of the next sessions the unit refuses (as one busy with another client).</summary>
        public int Refuse;

        public ApuController(int port, string name, params string[] channels) : this(IPAddress.Loopback, port, name, channels) { }

        public ApuController(IPAddress address, int port, string name, params string[] channels)
        {
            Name = name;
            foreach (string ch in channels)
            {
                var s = new Dictionary<string, string>
                {
                    { "Name", ch }, { "Device Name", name }, { "Gain", "10" }, { "Fault Relay", "Disabled" }, { "Wind Processing", "Disabled" },
                    { "Wind Reject Factor", "5" }, { "Sensitivity", "5" }, { "XML report interval", "60" }, { "Comb Reject Filter", "0" },
                    { "Sensor on Fence", "Y" }, { "Enable User Controlled Relay Mode", "N" }, { "Processor 1", "Enabled" }, { "Processor 2", "Disabled" }
                };
                for (int p = 1; p <= 2; p++)
                    for (int i = 0; i < Proc.Length; i++) s["Proc " + p + " " + Proc[i]] = (10 * (i + 1)).ToString();
                Channels[ch] = s;
            }
            _listener = new TcpListener(address, port);
            _listener.Start();
            new Thread(() => { try { while (true) { var c = _listener.AcceptTcpClient(); new Thread(() => serve(c)) { IsBackground = true }.Start(); } } catch (Exception) { } }) { IsBackground = true }.Start();
        }

        public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }

        private void serve(TcpClient c)
        {
            var w = new StreamWriter(c.GetStream(), Utf8) { NewLine = "\n", AutoFlush = true };
            var r = new StreamReader(c.GetStream(), Utf8);
            lock (_sessions) _sessions.Add(w);
            try
            {
                for (string l; (l = r.ReadLine()) != null;)
                {
                    Console.WriteLine("< " + l.Replace('\t', ' '));
                    string reply = answer(l.Split('\t'), w);
                    lock (w) w.WriteLine("=" + reply);
                }
            }
            catch (Exception) { }
            lock (_sessions) _sessions.Remove(w);
            c.Close();
        }

        private string answer(string[] f, StreamWriter from)
        {
            if (f[0] == "INFO") return string.Join("\t", new[] { Name }.Concat(Channels.Keys));
            if (f[0] == "OPEN") lock (Channels) { if (Refuse <= 0) return "OK"; Refuse--; return "ERR"; }
            Dictionary<string, string> s;
            if (f.Length < 2 || !Channels.TryGetValue(f[1], out s)) return "ERR";
            if (f[0] == "GET") lock (s) return string.Join("\t", s.SelectMany(p => new[] { p.Key, p.Value }));
            return f[0] == "SET" && f.Length == 4 && set(f[1], f[2], f[3], from) ? "OK" : "ERR";
        }

        /// <summary>A setting changed on the unit itself (front panel).</summary>
        public bool Set(string ch, string name, string value) { return set(ch, name, value, null); }

        private bool set(string ch, string name, string value, StreamWriter from)
        {
            var s = Channels[ch];
            lock (s)
            {
                if (value == "" || !s.ContainsKey(name)) return false;
                if (s[name] == value) return true;
                s[name] = value;
            }
            push(from, "SET", ch, name, value);
            return true;
        }

        /// <summary>An alarm of the given type on a channel, or on the unit itself when ch is empty.</summary>
        public void Alarm(string type, bool on, string ch = "")
        {
            if (ch != "" && !Channels.ContainsKey(ch)) throw new ArgumentException("no channel " + ch);
            push(null, "ALARM", ch, ((AlarmType)Enum.Parse(typeof(AlarmType), type, true)).ToString(), on ? "AlarmOn" : "AlarmOff", DateTime.Now.Ticks.ToString());
        }

        /// <summary>Drops every session, as a unit that goes off the network.</summary>
        public void Drop()
        {
            lock (_sessions) foreach (var w in _sessions) w.BaseStream.Close();
        }

        public void Stop() { _listener.Stop(); Drop(); }

        private void push(StreamWriter except, params string[] f)
        {
            StreamWriter[] all;
            lock (_sessions) all = _sessions.Where(w => w != except).ToArray();
            foreach (var w in all)
                try { lock (w) w.WriteLine("!" + string.Join("\t", f)); } catch (Exception) { }
        }

        private static void Main(string[] args)
        {
            var address = args.Length > 3 ? IPAddress.Parse(args[3]) : IPAddress.Loopback;
            var apu = new ApuController(address, args.Length > 0 ? int.Parse(args[0]) : FiberDefenderAPUDeviceFactory.DevicePort,
                args.Length > 1 ? args[1] : "APU1", (args.Length > 2 ? args[2] : "Zone1,Zone2").Split(','));
            Console.WriteLine("APU " + apu.Name + " on " + address + ":" + apu.Port);
            for (string l; (l = Console.ReadLine()) != null && l.Trim() != "quit";)
            {
                string[] w = l.Trim().Split(new[] { ' ' }, 3);
                try
                {
                    if (w[0] == "alarm") { string[] a = w[2].Split(' '); apu.Alarm(w[1], a[0] == "on", a.Length > 1 ? a[1] : ""); }
                    else if (w[0] == "set") { string[] v = w[2].Split(new[] { '=' }, 2); Console.WriteLine(apu.Set(w[1], v[0], v[1]) ? "set" : "refused"); }
                    else if (w[0] == "drop") apu.Drop();
                    else if (w[0] == "refuse") apu.Refuse = int.Parse(w[1]);
                }
                catch (Exception e) { Console.WriteLine(e.Message); }
            }
            apu.Stop();
        }
    }
}
