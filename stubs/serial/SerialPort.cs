// Stands in for the DataReceived event of .NET Framework's SerialPort, which Mono's SerialPort declares but
// never raises. Under Mono a background thread watches the open port and raises DataReceived (through Mono's
// own OnDataReceived) while ReceivedBytesThreshold bytes wait to be read (keeping the threshold Mono cannot set);
// elsewhere this is the plain SerialPort.
using System;
using System.IO.Ports;
using System.Reflection;
using System.Threading;

namespace SerialEvents
{
    public class SerialPort : System.IO.Ports.SerialPort
    {
        private static readonly MethodInfo raise = Type.GetType("Mono.Runtime") == null ? null :
            typeof(System.IO.Ports.SerialPort).GetMethod("OnDataReceived", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(SerialDataReceivedEventArgs) }, null);

        // The watchers end before their domain unloads: one still reading its port's handle while the test
        // domain unloaded crashed Mono.
        private static readonly System.Collections.Generic.List<Thread> watchers = new System.Collections.Generic.List<Thread>();
        private static volatile bool unloading;
        static SerialPort() { AppDomain.CurrentDomain.DomainUnload += (s, e) => { unloading = true; lock (watchers) watchers.ForEach(w => w.Join(1000)); }; }

        public SerialPort(string portName) : base(portName)
        {
            if (raise == null) return;
            WeakReference port = new WeakReference(this);
            Thread watcher = new Thread(() => watch(port)) { IsBackground = true, Name = "DataReceived " + portName };
            lock (watchers) { watchers.RemoveAll(w => !w.IsAlive); watchers.Add(watcher); }
            watcher.Start();
        }

        public SerialPort(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits) : this(portName)
        {
            BaudRate = baudRate;
            Parity = parity;
            DataBits = dataBits;
            StopBits = stopBits;
        }

        private int threshold = 1;

        /// <summary>Mono's setter throws NotImplementedException: the value is kept here for the watcher.</summary>
        public new int ReceivedBytesThreshold
        {
            get { return threshold; }
            set { if (raise == null) base.ReceivedBytesThreshold = value; threshold = value; }
        }

        private static void watch(WeakReference port)
        {
            object[] chars = { Activator.CreateInstance(typeof(SerialDataReceivedEventArgs), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { SerialData.Chars }, null) };
            for (SerialPort p; !unloading && (p = port.Target as SerialPort) != null; p = null, Thread.Sleep(10))
            {
                try
                {
                    if (!p.IsOpen || p.BytesToRead < p.ReceivedBytesThreshold) continue;
                    // Each event on its own thread, as .NET raises them from the thread pool: a handler that
                    // waits for more data does not hold up the event for that data (new bytes, or any bytes
                    // 100 ms after the handler took its own).
                    SerialPort q = p;
                    Thread call = new Thread(() => { try { raise.Invoke(q, chars); } catch (Exception) { } }) { IsBackground = true };
                    call.Start();
                    for (int seen = q.BytesToRead, t = 0, now; !call.Join(10) && q.IsOpen; t += 10, seen = Math.Min(seen, now))
                        if ((now = q.BytesToRead) > seen || t >= 100 && now > 0) break;
                }
                catch (Exception) { }
            }
        }
    }
}
