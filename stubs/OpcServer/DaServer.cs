// Stand-in for an OPC DA 2.0 server (see Common.cs). Items live in the shared AddressSpace ("Area.Line.Tag" ids,
// '.' separating branches); groups send data changes of their active items at their update rate, and answer
// async reads and writes through the client's IOPCDataCallback.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using WellaTo.NativeComn;
using WellaTo.NativeDa;

namespace OpcServer
{
    internal sealed class Tag
    {
        internal object Value;
        internal short Quality;
        internal DateTime Timestamp;
    }

    /// <summary>The items a DA server serves; a device (or a test) sets their values here.</summary>
    internal static class AddressSpace
    {
        internal static readonly ConcurrentDictionary<string, Tag> Tags = new ConcurrentDictionary<string, Tag>();

        internal static void Set(string itemId, object value, short quality = 0xC0)
        {
            var tag = Tags.GetOrAdd(itemId, _ => new Tag());
            lock (tag) { tag.Value = value; tag.Quality = quality; tag.Timestamp = DateTime.Now; }
        }

        internal static Tag Get(string itemId) => Tags.TryGetValue(itemId ?? "", out var t) ? t : throw new COMException(itemId, Hr.OPC_E_UNKNOWNITEMID);

        internal static short VarType(object value) => (short)(value switch
        {
            bool _ => VarEnum.VT_BOOL, short _ => VarEnum.VT_I2, int _ => VarEnum.VT_I4, long _ => VarEnum.VT_I8, float _ => VarEnum.VT_R4,
            double _ => VarEnum.VT_R8, string _ => VarEnum.VT_BSTR, DateTime _ => VarEnum.VT_DATE, _ => VarEnum.VT_EMPTY
        });
    }

    [Guid("6F1D4A10-0C3B-4E57-9A21-5B7C0D4E8A01"), ProgId("OpcStandIn.DA.1"), Description("OPC DA stand-in")]
    [Categories("63D5F430-CFE4-11d1-B2C8-0060083BA1FB", "63D5F432-CFE4-11d1-B2C8-0060083BA1FB")]
    internal sealed class DaServer : IOPCServer, IOPCCommon, IConnectionPointContainer, IOPCBrowseServerAddressSpace, IOPCItemProperties
    {
        internal static readonly List<DaServer> Running = new List<DaServer>();
        internal readonly ConnectionPoint<IOPCShutdown> Shutdown = new ConnectionPoint<IOPCShutdown>();
        private readonly Dictionary<int, DaGroup> _groups = new Dictionary<int, DaGroup>();
        private readonly DateTime _start = DateTime.Now;
        private string _position = "";
        private int _nextGroup;

        public DaServer() { lock (Running) Running.Add(this); }

        /// <summary>The server going down: each advised client is told why.</summary>
        internal void Stop(string reason)
        {
            lock (Running) Running.Remove(this);
            foreach (var g in _groups.Values) g.Active = false;
            foreach (var s in Shutdown.Sinks) s.ShutdownRequest(reason);
        }

        /// <summary>
        /// This stub always reports 0x409, whereas a real OPC server reports the locale currently
        /// set for the client.
        /// </summary>
        public void GetLocaleID(out int pdwLcid) => pdwLcid = 0x409;

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) =>
            ppCP = riid == typeof(IOPCShutdown).GUID ? Shutdown : throw new COMException("No connection point", Hr.CONNECT_E_NOCONNECTION);

        public void AddGroup(string szName, int bActive, int dwRequestedUpdateRate, int hClientGroup, IntPtr pTimeBias, IntPtr pPercentDeadband,
            int dwLCID, out int phServerGroup, out int pRevisedUpdateRate, ref Guid riid, out object ppUnk)
        {
            lock (_groups)
            {
                // An empty name is checked like any other, so a second unnamed group fails as a
                // duplicate; a real DA server makes up a unique name when szName is empty.
                if (_groups.Values.Any(g => g.Name == szName)) throw new COMException(szName, Hr.OPC_E_DUPLICATENAME);
                var group = new DaGroup(szName, phServerGroup = ++_nextGroup, hClientGroup, Math.Max(dwRequestedUpdateRate, 10), dwLCID);
                var iid = riid;
                if (!typeof(DaGroup).GetInterfaces().Any(i => i.GUID == iid)) throw new COMException("riid", Hr.E_NOINTERFACE);
                _groups[phServerGroup] = group;
                group.Active = bActive != 0;
                pRevisedUpdateRate = group.UpdateRate;
                ppUnk = group;
            }
        }

        public void RemoveGroup(int hServerGroup, int bForce)
        {
            lock (_groups)
            {
                // bForce is ignored and the group is dropped at once, whereas a real server
                // without bForce keeps a still-referenced group marked deleted and answers
                // OPC_S_INUSE.
                if (!_groups.TryGetValue(hServerGroup, out var g)) throw new COMException("hServerGroup", Hr.E_INVALIDARG);
                g.Active = false;
                _groups.Remove(hServerGroup);
            }
        }

        public void GetStatus(out IntPtr ppServerStatus)
        {
            var now = Hr.FileTime(DateTime.Now);
            // ftLastUpdateTime is always the current time here, not the time the last data update
            // was sent.
            ppServerStatus = Hr.Status(new OPCSERVERSTATUS
            {
                ftStartTime = Hr.FileTime(_start), ftCurrentTime = now, ftLastUpdateTime = now, dwServerState = OPCSERVERSTATE.RUNNING,
                dwGroupCount = _groups.Count, wMajorVersion = 2, wMinorVersion = 5, wBuildNumber = 1, szVendorInfo = "OPC DA stand-in"
            });
        }

        // Browsing: a branch is any id prefix followed by '.', a leaf the last segment of an item id.
        private IEnumerable<string> children(bool branches) => AddressSpace.Tags.Keys
            .Where(k => _position == "" || k.StartsWith(_position + "."))
            .Select(k => (_position == "" ? k : k.Substring(_position.Length + 1)).Split('.'))
            .Where(s => s.Length > 1 == branches).Select(s => s[0]).Distinct().OrderBy(s => s);

        private static bool isBranch(string path) => path == "" || AddressSpace.Tags.Keys.Any(k => k.StartsWith(path + "."));

        public void ChangeBrowsePosition(OPCBROWSEDIRECTION dwBrowseDirection, string szString)
        {
            string to = dwBrowseDirection == OPCBROWSEDIRECTION.UP
                ? (_position == "" ? throw new COMException("At root", Hr.E_FAIL) : _position.Contains('.') ? _position.Substring(0, _position.LastIndexOf('.')) : "")
                : dwBrowseDirection == OPCBROWSEDIRECTION.DOWN ? (_position == "" ? szString : _position + "." + szString) : szString ?? "";
            if (!isBranch(to)) throw new COMException(to, Hr.E_INVALIDARG);
            _position = to;
        }

        /// <summary>
        /// The filter criteria, data type filter and access rights filter are all ignored here,
        /// while a real server applies them to the list.
        /// </summary>
        public void BrowseOPCItemIDs(OPCBROWSETYPE dwBrowseFilterType, string szFilterCriteria, short vtDataTypeFilter, int dwAccessRightsFilter,
            out IEnumString ppIEnumString) => ppIEnumString = Enumerator<string>.Strings(children(dwBrowseFilterType == OPCBROWSETYPE.OPC_BRANCH));

        public void GetItemID(string szItemDataID, out string szItemID) => szItemID = _position == "" ? szItemDataID : _position + "." + szItemDataID;

        private static readonly int[] _props = { 1, 2, 3, 4 };
        private static readonly string[] _propNames = { "Item Canonical DataType", "Item Value", "Item Quality", "Item Timestamp" };

        public void QueryAvailableProperties(string szItemID, out int pdwCount, out IntPtr ppPropertyIDs, out IntPtr ppDescriptions, out IntPtr ppvtDataTypes)
        {
            var tag = AddressSpace.Get(szItemID);
            pdwCount = _props.Length;
            ppPropertyIDs = Hr.Array(_props);
            ppDescriptions = Hr.Strings(_propNames);
            ppvtDataTypes = Hr.Array(new[] { (short)VarEnum.VT_I2, AddressSpace.VarType(tag.Value), (short)VarEnum.VT_I2, (short)VarEnum.VT_DATE });
        }

        public void GetItemProperties(string szItemID, int dwCount, int[] pdwPropertyIDs, out IntPtr ppvData, out IntPtr ppErrors)
        {
            var tag = AddressSpace.Get(szItemID);
            object[] values;
            lock (tag) values = new object[] { AddressSpace.VarType(tag.Value), tag.Value, tag.Quality, tag.Timestamp };
            var ids = pdwPropertyIDs.Take(dwCount).ToList();
            ppvData = Hr.Variants(ids.Select(id => id >= 1 && id <= 4 ? values[id - 1] : null).ToList());
            ppErrors = Hr.Array(ids.Select(id => id >= 1 && id <= 4 ? 0 : unchecked((int)0xC0040203)).ToList());
        }
    }

    internal sealed class DaGroup : IOPCItemMgt, IOPCGroupStateMgt2, IOPCAsyncIO2, IConnectionPointContainer
    {
        private sealed class Item { internal string Id; internal int HClient; internal bool Active; internal object Sent; internal DateTime SentTime = DateTime.MinValue; }

        internal readonly string Name;
        internal readonly int HServer;
        internal int UpdateRate;
        private int _hClient, _lcid;
        private float _deadband;
        private readonly ConnectionPoint<IOPCDataCallback> _callback = new ConnectionPoint<IOPCDataCallback>();
        private readonly Dictionary<int, Item> _items = new Dictionary<int, Item>();
        private int _nextItem, _nextCancel;
        private Timer _timer;

        internal DaGroup(string name, int hServer, int hClient, int rate, int lcid) { Name = name; HServer = hServer; _hClient = hClient; UpdateRate = rate; _lcid = lcid; }

        /// <summary>An active group scans its items at the update rate; becoming active sends every active item anew.</summary>
        internal bool Active
        {
            get => _timer != null;
            set
            {
                lock (_items)
                {
                    _timer?.Dispose();
                    _timer = null;
                    if (!value) return;
                    foreach (var i in _items.Values) i.SentTime = DateTime.MinValue;
                    _timer = new Timer(_ => scan(), null, 0, UpdateRate);
                }
            }
        }

        private void scan()
        {
            var changed = new List<(Item item, object value, short quality, DateTime time)>();
            lock (_items)
                foreach (var i in _items.Values.Where(i => i.Active))
                {
                    var tag = AddressSpace.Get(i.Id);
                    // Any new timestamp is sent, even with an unchanged value, and the deadband is
                    // never applied; a real server reports only value or quality changes beyond
                    // the deadband.
                    lock (tag)
                        if (tag.Timestamp != i.SentTime) { changed.Add((i, tag.Value, tag.Quality, tag.Timestamp)); i.Sent = tag.Value; i.SentTime = tag.Timestamp; }
                }
            if (changed.Count == 0) return;
            // hrMasterquality and hrMastererror are always 0 here, even when a quality is not
            // good, where a real server gives S_FALSE.
            foreach (var sink in _callback.Sinks)
                sink.OnDataChange(0, _hClient, 0, 0, changed.Count, changed.Select(c => c.item.HClient).ToArray(), changed.Select(c => c.value).ToArray(),
                    changed.Select(c => c.quality).ToArray(), changed.Select(c => Hr.FileTime(c.time)).ToArray(), new int[changed.Count]);
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) =>
            ppCP = riid == typeof(IOPCDataCallback).GUID ? _callback : throw new COMException("No connection point", Hr.CONNECT_E_NOCONNECTION);

        public int AddItems(int dwCount, OPCITEMDEF[] pItemArray, out IntPtr ppAddResults, out IntPtr ppErrors)
        {
            var results = new List<OPCITEMRESULT>();
            var errors = new List<int>();
            lock (_items)
                foreach (var def in pItemArray.Take(dwCount))
                {
                    if (!AddressSpace.Tags.TryGetValue(def.szItemID ?? "", out var tag)) { results.Add(default); errors.Add(Hr.OPC_E_UNKNOWNITEMID); continue; }
                    _items[++_nextItem] = new Item { Id = def.szItemID, HClient = def.hClient, Active = def.bActive != 0 };
                    // The requested data type is ignored, so values go out in the tag's own type,
                    // and every item is reported as both readable and writable.
                    results.Add(new OPCITEMRESULT { hServer = _nextItem, vtCanonicalDataType = AddressSpace.VarType(tag.Value), dwAccessRights = 3 });
                    errors.Add(0);
                }
            ppAddResults = Hr.Array(results);
            ppErrors = Hr.Array(errors);
            return errors.Any(e => e != 0) ? Hr.S_FALSE : 0;
        }

        private int each(int dwCount, int[] phServer, Action<int> act, out IntPtr ppErrors)
        {
            var errors = new List<int>();
            lock (_items)
                foreach (var h in phServer.Take(dwCount))
                {
                    errors.Add(_items.ContainsKey(h) ? 0 : Hr.OPC_E_INVALIDHANDLE);
                    if (errors.Last() == 0) act(h);
                }
            ppErrors = Hr.Array(errors);
            return errors.Any(e => e != 0) ? Hr.S_FALSE : 0;
        }

        public int RemoveItems(int dwCount, int[] phServer, out IntPtr ppErrors) => each(dwCount, phServer, h => _items.Remove(h), out ppErrors);

        public int SetActiveState(int dwCount, int[] phServer, int bActive, out IntPtr ppErrors) =>
            each(dwCount, phServer, h => { _items[h].Active = bActive != 0; _items[h].SentTime = DateTime.MinValue; }, out ppErrors);

        public void GetState(out int pUpdateRate, out int pActive, out string ppName, out int pTimeBias, out float pPercentDeadband,
            out int pLCID, out int phClientGroup, out int phServerGroup)
        {
            pUpdateRate = UpdateRate; pActive = Active ? 1 : 0; ppName = Name; pTimeBias = 0; pPercentDeadband = _deadband;
            pLCID = _lcid; phClientGroup = _hClient; phServerGroup = HServer;
        }

        public void SetState(IntPtr pRequestedUpdateRate, out int pRevisedUpdateRate, IntPtr pActive, IntPtr pTimeBias,
            IntPtr pPercentDeadband, IntPtr pLCID, IntPtr phClientGroup)
        {
            // A new rate reaches the timer only when the group is next activated. The deadband is
            // stored but never used. pTimeBias is ignored, so GetState always reports 0, whereas a
            // real server keeps the bias.
            if (pRequestedUpdateRate != IntPtr.Zero) UpdateRate = Math.Max(Marshal.ReadInt32(pRequestedUpdateRate), 10);
            if (pPercentDeadband != IntPtr.Zero) _deadband = (float)Marshal.PtrToStructure(pPercentDeadband, typeof(float));
            if (pLCID != IntPtr.Zero) _lcid = Marshal.ReadInt32(pLCID);
            if (phClientGroup != IntPtr.Zero) _hClient = Marshal.ReadInt32(phClientGroup);
            if (pActive != IntPtr.Zero) Active = Marshal.ReadInt32(pActive) != 0;
            pRevisedUpdateRate = UpdateRate;
        }

        // Async transactions: checked now, answered on a pool thread unless cancelled first.
        private readonly ConcurrentDictionary<int, bool> _pending = new ConcurrentDictionary<int, bool>();

        private int async(int dwCount, int[] phServer, out IntPtr ppErrors, out int cancelId, Func<int, int> check, Action<int[], int[]> complete)
        {
            if (_callback.Sinks.Length == 0) throw new COMException("No callback", Hr.CONNECT_E_NOCONNECTION);
            var handles = phServer.Take(dwCount).ToArray();
            int[] errors;
            lock (_items) errors = handles.Select(h => _items.ContainsKey(h) ? check(h) : Hr.OPC_E_INVALIDHANDLE).ToArray();
            ppErrors = Hr.Array(errors);
            int id = cancelId = Interlocked.Increment(ref _nextCancel);
            var ok = Enumerable.Range(0, handles.Length).Where(i => errors[i] == 0).ToArray();
            if (ok.Length > 0)
            {
                _pending[id] = true;
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    if (_pending.TryRemove(id, out bool _))
                        lock (_items) complete(ok.Select(i => handles[i]).ToArray(), ok);
                });
            }
            return errors.Any(e => e != 0) ? Hr.S_FALSE : 0;
        }

        public void Read(int dwCount, int[] phServer, int dwTransactionID, out int pdwCancelID, out IntPtr ppErrors) =>
            async(dwCount, phServer, out ppErrors, out pdwCancelID, h => 0, (hs, _) =>
            {
                var tags = hs.Select(h => AddressSpace.Get(_items[h].Id)).ToArray();
                foreach (var sink in _callback.Sinks)
                    sink.OnReadComplete(dwTransactionID, _hClient, 0, 0, hs.Length, hs.Select(h => _items[h].HClient).ToArray(), tags.Select(t => t.Value).ToArray(),
                        tags.Select(t => t.Quality).ToArray(), tags.Select(t => Hr.FileTime(t.Timestamp)).ToArray(), new int[hs.Length]);
            });

        public void Write(int dwCount, int[] phServer, object[] pItemValues, int dwTransactionID, out int pdwCancelID, out IntPtr ppErrors)
        {
            var values = new Dictionary<int, object>();
            async(dwCount, phServer, out ppErrors, out pdwCancelID, h =>
            {
                var tag = AddressSpace.Get(_items[h].Id);
                var v = pItemValues[Array.IndexOf(phServer, h)];
                try { values[h] = tag.Value == null ? v : Convert.ChangeType(v, tag.Value.GetType()); return 0; }
                catch { return Hr.OPC_E_BADTYPE; }
            }, (hs, _) =>
            {
                foreach (var h in hs) AddressSpace.Set(_items[h].Id, values[h]);
                foreach (var sink in _callback.Sinks)
                    sink.OnWriteComplete(dwTransactionID, _hClient, 0, hs.Length, hs.Select(h => _items[h].HClient).ToArray(), new int[hs.Length]);
            });
        }

        public void Cancel2(int dwCancelID)
        {
            if (!_pending.TryRemove(dwCancelID, out bool _)) throw new COMException("Too late to cancel", Hr.E_FAIL);
            // The transaction id passed to OnCancelComplete is always 0 here, not the id of the
            // cancelled Read or Write.
            foreach (var sink in _callback.Sinks) sink.OnCancelComplete(0, _hClient);
        }
    }
}
