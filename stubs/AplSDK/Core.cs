// Stand-in for the vendor COM core (AplSDKCore interop: AplCore, the network/serial drivers) and for the
// system's COM class registration (ComClasses). A driver carries text lines to a controller peer:
// TCP to IPName:IPPortName, or the serial device file PortName (a socat pty). The core has no hardlock:
// it licenses nothing (every limit 0), so registerContr answers LicenceLimit (131) and neither adds the
// controller nor opens its line. Only a test attaches a controller to a line (AttachLine, internal to the tests).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using AplSDKCntrs;

namespace AplSDKCore
{
    /// <summary>Stands in for the COM registry: the class a CLSID names, or null when none is registered.</summary>
    public static class ComClasses
    {
        public static Type FromCLSID(Guid clsid) => typeof(ComClasses).Assembly.GetTypes()
            .FirstOrDefault(t => t.IsClass && t.GetCustomAttributes(typeof(GuidAttribute), false).Cast<GuidAttribute>().Any(g => new Guid(g.Value) == clsid));
    }

    [Guid("C5800050-76B9-4704-B49C-A8AC22A0848C")]
    public class AplCore
    {
        private readonly List<AplDrvBase> _drvs = new List<AplDrvBase>();
        private bool _inited;
        public int init() { if (_inited) return 129; _inited = true; return 0; }
        public int maxContrCount() => 0;
        public int maxSCContrCount() => 0;
        public void maxDeviceCount(out int readers, out int alarmPanels, out int statusPanels) { readers = alarmPanels = statusPanels = 0; }
        public void maxSCDeviceCount(out int readers) { readers = 0; }
        public int registerDrv(object drv) { var d = (AplDrvBase)drv; d.Core = this; _drvs.Add(d); return 0; }
        public void logOut(string reason) { Console.Error.WriteLine("AplCore logOut: " + reason); }
        public void cleanup() { _drvs.ForEach(d => d.Close()); _drvs.Clear(); _inited = false; }
    }

    public interface IAplDrv { int registerContr(AplContr contr); void unregisterContr(AplContr contr); }
    public interface IAplSCDrv { int registerContr(AplContr contr); void unregisterContr(AplContr contr); }

    /// <summary>One line to the controllers: lines out are commands, lines in are events (see AplContr.Feed).</summary>
    public abstract class AplDrvBase : IAplDrv, IAplSCDrv
    {
        internal AplCore Core;
        private readonly List<AplContr> _contrs = new List<AplContr>();
        private TextWriter _out;
        private IDisposable _conn;
        protected abstract Stream Open();

        public int registerContr(AplContr contr)
        {
            if (Core == null) return 2;
            return 131;
        }

        /// <summary>Test use only: what a licensed registration would do, the controller added and the line opened.</summary>
        internal void AttachLine(AplContr contr)
        {
            lock (_contrs) { _contrs.Add(contr); contr.Drv = this; }
            if (_conn == null) Connect();
        }

        public void unregisterContr(AplContr contr)
        {
            lock (_contrs) { _contrs.Remove(contr); if (_contrs.Count == 0) Close(); }
            contr.Drv = null;
        }

        /// <summary>A line that dropped is reopened on the next use while controllers are on it.</summary>
        internal bool Online { get { lock (_contrs) if (_conn == null && _contrs.Count > 0) Connect(); return _out != null; } }

        private void Connect()
        {
            try
            {
                Stream s = Open();
                _conn = s;
                _out = new StreamWriter(s) { AutoFlush = true, NewLine = "\n" };
                var reader = new StreamReader(s);
                new Thread(() =>
                {
                    try { string line; while ((line = reader.ReadLine()) != null) lock (_contrs) _contrs.ForEach(c => c.Feed(line.Trim())); }
                    catch (Exception) { }
                    if (_conn == s) Close();
                }) { IsBackground = true }.Start();
            }
            catch (Exception e) { Console.Error.WriteLine("AplSDK: " + e.Message); _out = null; }
        }

        internal bool Send(string line)
        {
            try { _out.WriteLine(line); return true; } catch (Exception) { return false; }
        }

        internal void Close() { _conn?.Dispose(); _conn = null; _out = null; }
    }

    public class AplNetworkDrv : AplDrvBase
    {
        public string IPName { get; set; }
        public string IPPortName { get; set; }
        protected override Stream Open() => new TcpClient(IPName, int.Parse(IPPortName)).GetStream();
    }

    public class AplSerialDrv : AplDrvBase
    {
        public string PortName { get; set; }
        public ushort BaudRate { get; set; }
        public uint MaxReadTO { get; set; }
        public uint MaxWriteTO { get; set; }
        protected override Stream Open() => new FileStream(PortName, FileMode.Open, FileAccess.ReadWrite);
    }

    public class AplSCNetworkDrv : AplNetworkDrv { }
    public class AplSCSerialDrv : AplSerialDrv { }
}

namespace CoreProtocol { internal static class Imported { } }
namespace ControlCntrs { internal static class Imported { } }
namespace DeviceCntrs { internal static class Imported { } }
namespace DevItems { internal static class Imported { } }
namespace DBOServ { internal static class Imported { } }
namespace ProtocolLibrary { internal static class Imported { } }
namespace ProtocolLibrary.Xagent { internal static class Imported { } }
namespace ProtocolLibrary.Executor { internal static class Imported { } }
