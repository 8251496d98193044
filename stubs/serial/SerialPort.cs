// Stands in for the DataReceived event of .NET Framework's SerialPort, which Mono's SerialPort declares but
// never raises. Under Mono a background thread watches the open port and raises DataReceived (through Mono's
// own OnDataReceived) while bytes wait to be read; elsewhere this is the plain SerialPort.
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

        public SerialPort(string portName) : base(portName)
        {
            if (raise == null) return;
            WeakReference port = new WeakReference(this);
            new Thread(() => watch(port)) { IsBackground = true, Name = "DataReceived " + portName }.Start();
        }

        private static void watch(WeakReference port)
        {
            object[] chars = { Activator.CreateInstance(typeof(SerialDataReceivedEventArgs), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { SerialData.Chars }, null) };
            for (SerialPort p; (p = port.Target as SerialPort) != null; p = null, Thread.Sleep(10))
            {
                try
                {
                    if (p.IsOpen && p.BytesToRead > 0) raise.Invoke(p, chars);
                }
                catch (Exception) { }
            }
        }
    }
}
