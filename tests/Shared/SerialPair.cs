// Test helper: a socat pseudo-terminal pair standing in for a serial line. The driver's end is
// COM<port> in a new working folder (Mono opens "COM<port>" as that path), the panel's end is Panel.
// The test process needs LD_PRELOAD=stubs/serial/libmodemlines.so (see README) for SerialPort.Open.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace Tests.Shared
{
    public sealed class SerialPair : IDisposable
    {
        private readonly Process _socat;
        private readonly FileStream _panel;
        private readonly BlockingCollection<byte> _received = new BlockingCollection<byte>();

        public SerialPair(int port)
        {
            Folder = Path.Combine(Path.GetTempPath(), "serial-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            string com = Path.Combine(Folder, "COM" + port), panel = Path.Combine(Folder, "panel");
            _socat = Process.Start(new ProcessStartInfo("socat", string.Format("pty,raw,echo=0,link={0} pty,raw,echo=0,link={1}", com, panel)) { UseShellExecute = false });
            for (int i = 0; i < 100 && !(File.Exists(com) && File.Exists(panel)); i++) Thread.Sleep(50);
            Environment.CurrentDirectory = Folder;
            _panel = new FileStream(panel, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            new Thread(() =>
            {
                byte[] buffer = new byte[256];
                try
                {
                    int n;
                    while ((n = _panel.Read(buffer, 0, buffer.Length)) > 0)
                        foreach (byte b in buffer.Take(n)) _received.Add(b);
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        public string Folder { get; private set; }

        /// <summary>Writes bytes to the driver as the panel.</summary>
        public void Write(params byte[] data)
        {
            _panel.Write(data, 0, data.Length);
            _panel.Flush();
        }

        /// <summary>The next byte the driver sent to the panel, or null after the timeout.</summary>
        public byte? Read(int timeoutMs = 3000)
        {
            byte b;
            return _received.TryTake(out b, timeoutMs) ? b : (byte?)null;
        }

        public void Dispose()
        {
            try { _socat.Kill(); } catch (InvalidOperationException) { }
            _socat.Dispose();
        }
    }
}
