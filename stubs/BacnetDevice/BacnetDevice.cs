// Stands in for a Torbenia BACnet/IP controller, reached by stubs/Bacnet's client on 127.0.0.1:PORT (Who-Is also on
// the loopback broadcast 127.255.255.255:PORT). It holds a device object and its equipment (binary input, output
// and value, analog and integer value, program) and answers: Who-Is with I-Am; ReadProperty(Multiple) from its
// store; WriteProperty into it when the datatype fits (the present value through the 16 priority levels, a
// damper's position following it, clear-error resetting the error code, program_change setting program_state);
// ReinitializeDevice only with its password. Each stdin line "TYPE INSTANCE PROP VALUE" (e.g. "3 1 512 1200")
// changes a property as the field would, keeping its datatype.
// Usage: BacnetDevice PORT [DEVICE_ID [PASSWORD]]
using System;
using System.Collections.Generic;
using System.IO.Bacnet;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class BacnetDevice : IDisposable
{
    // TYPE INSTANCE PROP=TAG:VALUE|...  ({0}: the device id)
    private static readonly string[] OBJECTS =
    {
        "8 {0} 77=7:Torbenia {0}|112=9:0|121=7:Torbenia|120=2:777|70=7:TBC-100|44=7:1.0|12=7:1.0",
        "3 1 77=7:Input 1|31=7:Smoke|85=9:0|81=1:False|512=4:0|513=2:0|514=2:1|515=2:3|516=2:5|517=2:7",
        "4 1 77=7:Damper 1|31=7:Damper|85=9:0|81=1:False|103=9:0|519=2:0|520=4:0|521=1:False|522=2:0",
        "5 1 77=7:Value 1|85=9:0|81=1:False",
        "2 1 77=7:Analog 1|85=4:0|81=1:False|117=9:62",
        "45 1 77=7:Integer 1|85=3:0|81=1:False",
        "16 1 77=7:Program 1|31=7:Script|92=9:0|90=9:0|81=1:False"
    };
    // program_change ready, load, run, halt, restart, unload -> program_state idle, loading, running, halted, running, unloading
    private static readonly uint[] PROGRAM_STATE = { 0, 1, 2, 4, 2, 5 };

    private readonly Dictionary<string, Dictionary<uint, List<BacnetValue>>> _objects = new Dictionary<string, Dictionary<uint, List<BacnetValue>>>();
    private readonly Dictionary<string, List<BacnetValue>[]> _priorities = new Dictionary<string, List<BacnetValue>[]>();
    private readonly uint _id;
    private readonly string _password;
    private readonly Socket _unicast, _broadcast;

    public BacnetDevice(int port, uint id, string password)
    {
        _id = id;
        _password = password;
        foreach (string line in OBJECTS)
        {
            string[] p = string.Format(line, id).Split(new[] { ' ' }, 3);
            _objects[p[0] + "." + p[1]] = p[2].Split('|').Select(v => v.Split(new[] { '=' }, 2))
                .ToDictionary(v => uint.Parse(v[0]), v => BacnetValue.DecodeList(v[1]));
        }
        _unicast = open(IPAddress.Loopback, port);
        _broadcast = open(IPAddress.Parse("127.255.255.255"), port);
    }

    /// <summary>Sets a property as the field changes it: value is text of the property's datatype.</summary>
    public void Set(string type, string instance, uint prop, string value)
    {
        lock (_objects)
        {
            var obj = _objects[type + "." + instance];
            obj[prop] = new List<BacnetValue> { BacnetValue.Decode((int)obj[prop][0].Tag + ":" + value) };
        }
    }

    public void Dispose()
    {
        _unicast.Close();
        _broadcast.Close();
    }

    private Socket open(IPAddress address, int port)
    {
        var s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
        s.Bind(new IPEndPoint(address, port));
        new Thread(() => serve(s)) { IsBackground = true }.Start();
        return s;
    }

    private void serve(Socket s)
    {
        var buffer = new byte[65536];
        while (true)
        {
            EndPoint from = new IPEndPoint(IPAddress.Any, 0);
            string request, answer;
            try { request = Encoding.UTF8.GetString(buffer, 0, s.ReceiveFrom(buffer, ref from)); }
            catch (Exception) { return; }
            string[] f = request.Split('\t');
            try { lock (_objects) answer = handle(f); }
            catch (Exception) { answer = f[0] + "\tERR"; }
            Console.WriteLine("<- " + request.Replace('\t', ' ') + (answer == null ? "" : "\n-> " + answer.Replace('\t', ' ')));
            try { if (answer != null) _unicast.SendTo(Encoding.UTF8.GetBytes(answer), from); }
            catch (Exception) { return; }
        }
    }

    private string handle(string[] f)
    {
        string ack = f[0] + "\tACK", err = f[0] + "\tERR";
        if (f[1] == "WHOIS")
        {
            int low = int.Parse(f[2]), high = int.Parse(f[3]);
            return (low < 0 || _id >= low) && (high < 0 || _id <= high)
                ? "0\tIAM\t" + _id + "\t1476\t" + (int)BacnetSegmentations.SEGMENTATION_NONE + "\t" + _objects["8." + _id][120][0].Value
                : null;
        }
        if (f[1] == "REINIT")
            return f[3] == _password ? ack : err;
        Dictionary<uint, List<BacnetValue>> obj;
        if (!_objects.TryGetValue(f[2], out obj))
            return err;
        switch (f[1])
        {
            case "RP":
                string v = read(f[2], obj, uint.Parse(f[3]));
                return v == null ? err : ack + "\t" + v;
            case "RPM":
                // Properties the object does not hold are silently left out of the answer, whereas
                // a BACnet device lists each of them in its ReadPropertyMultiple result with a
                // property access error.
                return ack + string.Concat(f[3].Split(',').Select(p => new { p, v = read(f[2], obj, uint.Parse(p)) })
                    .Where(x => x.v != null).Select(x => "\t" + x.p + "=" + x.v));
            case "WP":
                return write(f[2], obj, uint.Parse(f[3]), uint.Parse(f[4]), BacnetValue.DecodeList(f[5])) ? ack : err;
        }
        return err;
    }

    private string read(string key, Dictionary<uint, List<BacnetValue>> obj, uint prop)
    {
        List<BacnetValue> v;
        if (prop == (uint)BacnetPropertyIds.PROP_OBJECT_LIST && key.StartsWith("8."))
            v = _objects.Keys.Select(k => BacnetValue.Decode("12:" + k)).ToList();
        else if (!obj.TryGetValue(prop, out v))
            return null;
        return string.Join(";", v.Select(x => x.Encode()));
    }

    private bool write(string key, Dictionary<uint, List<BacnetValue>> obj, uint prop, uint priority, List<BacnetValue> value)
    {
        bool relinquish = value.Count == 1 && value[0].Tag == BacnetApplicationTags.BACNET_APPLICATION_TAG_NULL;
        // Any property the object holds may be written as long as the datatype matches, with no
        // check that the property is writable, unlike a BACnet device, which refuses writes to
        // properties the standard keeps read-only, such as the object identifier.
        if (!obj.ContainsKey(prop) || value.Count == 0 || !relinquish && value[0].Tag != obj[prop][0].Tag)
            return false;
        if (prop == (uint)BacnetPropertyIds.PROP_PRESENT_VALUE && priority >= 1 && priority <= 16)
        {
            List<BacnetValue>[] levels;
            if (!_priorities.TryGetValue(key, out levels))
                _priorities[key] = levels = new List<BacnetValue>[17];
            if (levels[16] == null) levels[16] = obj[prop];
            levels[priority - 1] = relinquish ? null : value;
            value = levels.First(l => l != null);
        }
        else if (relinquish)
            return false;
        obj[prop] = value;
        if (key.StartsWith("4.") && prop == (uint)BacnetPropertyIds.PROP_PRESENT_VALUE)
            obj[520] = new List<BacnetValue> { new BacnetValue(Convert.ToUInt32(value[0].Value) == 0 ? 0f : 100f) };
        if (prop == 521 && (bool)value[0].Value)
            obj[519] = new List<BacnetValue> { new BacnetValue(0u) };
        if (prop == (uint)BacnetPropertyIds.PROP_PROGRAM_CHANGE)
            obj[92] = new List<BacnetValue> { new BacnetValue(BacnetApplicationTags.BACNET_APPLICATION_TAG_ENUMERATED, PROGRAM_STATE[Math.Min(5u, Convert.ToUInt32(value[0].Value))]) };
        return true;
    }

    static void Main(string[] args)
    {
        int port = int.Parse(args[0]);
        uint id = args.Length > 1 ? uint.Parse(args[1]) : 100;
        var device = new BacnetDevice(port, id, args.Length > 2 ? args[2] : "");
        Console.WriteLine("device {0} on 127.0.0.1:{1}", id, port);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            string[] p = line.Split(new[] { ' ' }, 4);
            try { device.Set(p[0], p[1], uint.Parse(p[2]), p[3]); }
            catch (Exception) { Console.WriteLine("expected: TYPE INSTANCE PROP VALUE"); }
        }
        Thread.Sleep(Timeout.Infinite);
    }
}
