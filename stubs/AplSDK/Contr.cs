// Stand-in for the vendor COM SDK's controllers (AplSDKCntrs interop: AplContr, AplAANContr, AplAIMContr).
// A controller keeps what its line reports and answers commands:
//   peer -> driver lines: "EV k=v ..." an event (AplEvent / AplSCEvent), "REQ k=v ..." a host access request,
//   "DONE k=v ..." an access cycle end, "ID k=v ..." the identity the controller reports, "NAK n" the answer
//   code of the next command (0 = OK). Values are numbers, Date=yyyy-MM-ddTHH:mm:ss, arrays a,b,c.
//   driver -> peer lines: "CMD <Class> k=v ..." for each command executed.
// State events (EV Type=128 or 5) are kept per unit/zone and returned again by makeSystemReport; type 128 events
// of unit 252 (APB zones) by makeAreaReport. With the line down every report and command answers Offline (2).
using System;
using System.Collections.Generic;
using System.Linq;
using AplSDKCore;

namespace AplSDKCntrs
{
    public abstract class AplContr
    {
        internal AplDrvBase Drv;
        private readonly Queue<object> _events = new Queue<object>();
        private readonly Dictionary<string, object> _states = new Dictionary<string, object>();
        private readonly Dictionary<string, string> _id = new Dictionary<string, string>();
        private TimeSpan _clock;
        private byte _nextAnswer;
        public object[] ReaderList { get; private set; } = new object[0];
        public object[] AlarmPanelList { get; private set; } = new object[0];

        /// <summary>The controller's own online state report, the first thing a system report holds.</summary>
        protected AplContr(string ownState) { _states["own"] = Wire.Fill(NewEvent(), ownState.Split(' ')); }
        protected abstract object NewEvent();
        protected abstract object Answer(byte code);

        internal void Feed(string line)
        {
            string[] t = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (t.Length == 0) return;
            var args = t.Skip(1);
            lock (_events)
            {
                switch (t[0])
                {
                    case "EV":
                        object ev = NewEvent();
                        Wire.Set(ev, "Date", DateTime.Now);
                        Wire.Fill(ev, args);
                        string type = Wire.Get(ev, "Type");
                        if (type == "128" || type == "5")
                            _states[Wire.Get(ev, "UType") + "." + Wire.Get(ev, "UNumber") + "." + Wire.Get(ev, "ZoneNumber")] = ev;
                        _events.Enqueue(ev);
                        break;
                    case "REQ": _events.Enqueue(Wire.Fill(new AplAccReqNotify(), args)); break;
                    case "DONE": _events.Enqueue(Wire.Fill(new AplAccCycleCompl(), args)); break;
                    case "ID": foreach (var a in args) { var kv = a.Split('='); _id[kv[0]] = kv[1]; } break;
                    case "NAK": _nextAnswer = byte.Parse(t[1]); break;
                }
            }
        }

        private Array report(Func<KeyValuePair<string, object>, bool> states)
        {
            if (Drv == null || !Drv.Online) return new[] { Answer(2) };
            lock (_events)
            {
                var all = _states.Where(states).Select(s => s.Value).Concat(_events).ToArray();
                _events.Clear();
                return all;
            }
        }

        public Array makeSystemReport() => report(s => true);
        public Array makeEventReport() => report(s => false);
        public Array makeAreaReport() => report(s => s.Key.StartsWith("252.") && Wire.Get(s.Value, "Type") == "128");
        public void setReaderList(object[] ids) { ReaderList = ids; }
        public void setAlarmPanelList(object[] ids) { AlarmPanelList = ids; }
        public void tryRelease() { lock (_events) _events.Clear(); }

        protected object Run(object cmd)
        {
            if (Drv == null || !Drv.Online || !Drv.Send("CMD " + Wire.Text(cmd))) return Answer(2);
            byte code;
            lock (_events) { code = _nextAnswer; _nextAnswer = 0; }
            if (code != 0) return Answer(code);
            DateTime now = DateTime.Now + _clock;
            switch (cmd)
            {
                case AplSetClockCmd c:
                    _clock = new DateTime(2000 + c.Year, c.Month, c.DayOfMonth, c.Hour, c.Minute, c.Second) - DateTime.Now;
                    break;
                case AplReadClockCmd _:
                    return new AplClockRsp { Year = (ushort)now.Year, Month = (byte)now.Month, DayOfMonth = (byte)now.Day, Hour = (byte)now.Hour, Minute = (byte)now.Minute, Second = (byte)now.Second };
                case AplGetIDReportCmd _:
                    return identity(new AplIDReportRsp { SW1Image = new short[8], SW2Image = new short[8], SW3Image = new short[8], SW4Image = new short[8] });
                case AplSCGetIDReportCmd _:
                    return identity(new AplSCIDReportRsp());
            }
            return Answer(0);
        }

        private object identity(object rsp) { lock (_events) Wire.Fill(rsp, _id.Select(kv => kv.Key + "=" + kv.Value)); return rsp; }
    }

    public class AplAANContr : AplContr
    {
        public sbyte Type { get; set; }
        public AplAANContr() : base("Type=128 SubType=0 UType=0 UNumber=0 ZoneNumber=255 NewStatus=1") { }
        protected override object NewEvent() => new AplEvent();
        protected override object Answer(byte code) => new AplMsg { Code = code };
        public AplMsg executeOne(AplMsg cmd) => (AplMsg)Run(cmd);
        public Array executeMultiple(object[] cmds) => cmds.Select(Run).ToArray();
    }

    public class AplAIMContr : AplContr
    {
        public sbyte NumberOnPort { get; set; }
        public AplAIMContr() : base("Type=128 SubType=0 ZoneNumber=255 NewStatus=1") { }
        protected override object NewEvent() => new AplSCEvent();
        protected override object Answer(byte code) => new AplSCMsg { Code = code };
        public AplSCMsg executeOne(IAplSCMsg cmd) => (AplSCMsg)Run(cmd);
        public Array executeMultiple(object[] cmds) => cmds.Select(Run).ToArray();
    }

    /// <summary>Text form of the SDK objects on the line: public properties as k=v, arrays as a,b,c, entries in {}.</summary>
    internal static class Wire
    {
        internal static string Text(object o) => o.GetType().Name + " " + string.Join(" ", o.GetType().GetProperties()
            .Where(p => p.Name != "Code" && p.GetValue(o) != null).Select(p => p.Name + "=" + value(p.GetValue(o))));

        private static string value(object v) => v is DateTime d ? d.ToString("yyyy-MM-ddTHH:mm:ss")
            : v is System.Collections.IEnumerable e && !(v is string) ? string.Join(",", e.Cast<object>().Select(value))
            : v is AplMsg || v is AplSCMsg || v.GetType().Name.EndsWith("Entry") || v.GetType().Name.EndsWith("Interval") ? "{" + Text(v) + "}"
            : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);

        internal static T Fill<T>(T o, IEnumerable<string> args)
        {
            foreach (var a in args) { int i = a.IndexOf('='); if (i > 0) Set(o, a.Substring(0, i), a.Substring(i + 1)); }
            return o;
        }

        internal static void Set(object o, string name, object v)
        {
            var p = o.GetType().GetProperty(name) ?? throw new ArgumentException("no field " + name);
            if (v is string s) v = p.PropertyType == typeof(DateTime) ? DateTime.Parse(s) : p.PropertyType.IsArray ? array(s, p.PropertyType) : conv(s, p.PropertyType);
            p.SetValue(o, v);
        }

        private static object conv(string s, Type t) => Convert.ChangeType(s, t, System.Globalization.CultureInfo.InvariantCulture);

        private static Array array(string s, Type t)
        {
            Type el = t.GetElementType();
            string[] items = s.Split(',');
            Array a = Array.CreateInstance(el, items.Length);
            for (int i = 0; i < items.Length; i++) a.SetValue(conv(items[i], el == typeof(object) ? typeof(int) : el), i);
            return a;
        }

        internal static string Get(object o, string name) => Convert.ToString(o.GetType().GetProperty(name)?.GetValue(o));
    }
}
