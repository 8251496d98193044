// Stand-in for an OPC AE 1.10 server (see Common.cs). What it serves is the EventSpace (areas, sources with their
// conditions, event categories); Raise sends one event to every subscription's IOPCEventSink.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using WellaTo.NativeAe;
using WellaTo.NativeComn;

namespace OpcServer
{
    internal sealed class Category
    {
        internal int Id, EventType;
        internal string Description;
        internal Dictionary<string, string[]> Conditions = new Dictionary<string, string[]>();
        internal Dictionary<int, (string Description, short VarType)> Attributes = new Dictionary<int, (string, short)>();
    }

    internal static class EventSpace
    {
        internal static readonly List<string> Areas = new List<string>();
        internal static readonly Dictionary<string, string[]> Sources = new Dictionary<string, string[]>();
        internal static readonly List<Category> Categories = new List<Category>();
    }

    [Guid("6F1D4A10-0C3B-4E57-9A21-5B7C0D4E8A02"), ProgId("OpcStandIn.AE.1"), Description("OPC AE stand-in")]
    [Categories("58E13251-AC87-11d1-84D5-00608CB8A7E9")]
    internal sealed class AeServer : IOPCEventServer2, IConnectionPointContainer, IOPCEventAreaBrowser
    {
        internal static readonly List<AeServer> Running = new List<AeServer>();
        private readonly ConnectionPoint<IOPCShutdown> _shutdown = new ConnectionPoint<IOPCShutdown>();
        private readonly List<Subscription> _subscriptions = new List<Subscription>();
        private readonly DateTime _start = DateTime.Now;
        private int _cookie;

        public AeServer() { lock (Running) Running.Add(this); }

        internal void Stop(string reason)
        {
            lock (Running) Running.Remove(this);
            foreach (var s in _shutdown.Sinks) s.ShutdownRequest(reason);
        }

        /// <summary>One event to every active subscription (no filter set: all event types pass).</summary>
        internal void Raise(string source, string message, int severity, int category, int eventType, string condition = null, string subCondition = null,
            short changeMask = 0, short newState = 0, bool ackRequired = false, params object[] attributes)
        {
            var now = Hr.FileTime(DateTime.Now);
            var ev = new ONEVENTSTRUCT
            {
                szSource = source, szMessage = message, dwSeverity = severity, dwEventCategory = category, dwEventType = eventType, ftTime = now, ftActiveTime = now,
                szConditionName = condition, szSubconditionName = subCondition, wChangeMask = changeMask, wNewState = newState, wQuality = 0xC0,
                bAckRequired = ackRequired ? 1 : 0, dwCookie = Interlocked.Increment(ref _cookie), dwNumEventAttrs = attributes.Length,
                pEventAttributes = attributes.Length > 0 ? Hr.Variants(attributes) : IntPtr.Zero, szActorID = ""
            };
            Subscription[] subs;
            lock (_subscriptions) subs = _subscriptions.Where(s => s.Active).ToArray();
            foreach (var s in subs)
                foreach (var sink in s.Sink.Sinks) sink.OnEvent(s.HClient, 0, 0, 1, new[] { ev });
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) =>
            ppCP = riid == typeof(IOPCShutdown).GUID ? _shutdown : throw new COMException("No connection point", Hr.CONNECT_E_NOCONNECTION);

        public void GetStatus(out IntPtr ppEventServerStatus)
        {
            var now = Hr.FileTime(DateTime.Now);
            // The server state is always 1 and ftLastUpdateTime is always the current time,
            // whereas a real AE server reports the time it last sent an event notification.
            ppEventServerStatus = Hr.Status(new OPCEVENTSERVERSTATUS
            {
                ftStartTime = Hr.FileTime(_start), ftCurrentTime = now, ftLastUpdateTime = now, dwServerState = 1,
                wMajorVersion = 1, wMinorVersion = 10, wBuildNumber = 1, szVendorInfo = "OPC AE stand-in"
            });
        }

        public void CreateEventSubscription(int bActive, int dwBufferTime, int dwMaxSize, int hClientSubscription, ref Guid riid, out object ppUnk,
            out int pdwRevisedBufferTime, out int pdwRevisedMaxSize)
        {
            var sub = new Subscription { Active = bActive != 0, HClient = hClientSubscription };
            var iid = riid;
            if (!typeof(Subscription).GetInterfaces().Any(i => i.GUID == iid)) throw new COMException("riid", Hr.E_NOINTERFACE);
            lock (_subscriptions) _subscriptions.Add(sub);
            ppUnk = sub;
            // The buffer time and maximum size are echoed back but never used, since Raise
            // delivers each event at once in its own OnEvent call; a real server gathers events
            // for up to the buffer time before sending them.
            pdwRevisedBufferTime = dwBufferTime;
            pdwRevisedMaxSize = dwMaxSize;
        }

        /// <summary>
        /// riid is ignored and the server itself is returned, whereas a real server answers
        /// E_NOINTERFACE for an interface it does not support.
        /// </summary>
        public void CreateAreaBrowser(ref Guid riid, out object ppUnk) => ppUnk = this;

        /// <summary>
        /// The filter criteria are ignored and there is no browse position, so areas and sources
        /// are one flat list; a real area browser applies the wildcard filter and browses a
        /// hierarchy.
        /// </summary>
        public void BrowseOPCAreas(OPCAEBROWSETYPE dwBrowseFilterType, string szFilterCriteria, out IEnumString ppIEnumString) =>
            ppIEnumString = Enumerator<string>.Strings(dwBrowseFilterType == OPCAEBROWSETYPE.AREA ? EventSpace.Areas : EventSpace.Sources.Keys.ToList());

        public void GetQualifiedAreaName(string szAreaName, out string pszQualifiedAreaName) =>
            pszQualifiedAreaName = EventSpace.Areas.Contains(szAreaName) ? "/" + szAreaName : throw new COMException(szAreaName, Hr.E_INVALIDARG);

        public void GetQualifiedSourceName(string szSourceName, out string pszQualifiedSourceName) =>
            pszQualifiedSourceName = EventSpace.Sources.ContainsKey(szSourceName) ? "/" + szSourceName : throw new COMException(szSourceName, Hr.E_INVALIDARG);

        private static Category category(int id) => EventSpace.Categories.FirstOrDefault(c => c.Id == id) ?? throw new COMException("category", Hr.E_INVALIDARG);

        public void QueryEventCategories(int dwEventType, out int pdwCount, out IntPtr ppdwEventCategories, out IntPtr ppszEventCategoryDescs)
        {
            var cats = EventSpace.Categories.Where(c => (c.EventType & dwEventType) != 0).ToList();
            pdwCount = cats.Count;
            ppdwEventCategories = Hr.Array(cats.Select(c => c.Id).ToList());
            ppszEventCategoryDescs = Hr.Strings(cats.Select(c => c.Description).ToList());
        }

        public void QueryConditionNames(int dwEventCategory, out int pdwCount, out IntPtr ppszConditionNames)
        {
            var names = category(dwEventCategory).Conditions.Keys.ToList();
            pdwCount = names.Count;
            ppszConditionNames = Hr.Strings(names);
        }

        public void QuerySubConditionNames(string szConditionName, out int pdwCount, out IntPtr ppszSubConditionNames)
        {
            var subs = EventSpace.Categories.Select(c => c.Conditions.TryGetValue(szConditionName, out var s) ? s : null).FirstOrDefault(s => s != null)
                ?? throw new COMException(szConditionName, Hr.E_INVALIDARG);
            pdwCount = subs.Length;
            ppszSubConditionNames = Hr.Strings(subs);
        }

        public void QuerySourceConditions(string szSource, out int pdwCount, out IntPtr ppszConditionNames)
        {
            if (!EventSpace.Sources.TryGetValue(szSource, out var conds)) throw new COMException(szSource, Hr.E_INVALIDARG);
            pdwCount = conds.Length;
            ppszConditionNames = Hr.Strings(conds);
        }

        public void QueryEventAttributes(int dwEventCategory, out int pdwCount, out IntPtr ppdwAttrIDs, out IntPtr ppszAttrDescs, out IntPtr ppvtAttrTypes)
        {
            var attrs = category(dwEventCategory).Attributes.ToList();
            pdwCount = attrs.Count;
            ppdwAttrIDs = Hr.Array(attrs.Select(a => a.Key).ToList());
            ppszAttrDescs = Hr.Strings(attrs.Select(a => a.Value.Description).ToList());
            ppvtAttrTypes = Hr.Array(attrs.Select(a => a.Value.VarType).ToList());
        }

        private sealed class Subscription : IOPCEventSubscriptionMgt2, IConnectionPointContainer
        {
            internal bool Active;
            internal int HClient;
            internal readonly ConnectionPoint<IOPCEventSink> Sink = new ConnectionPoint<IOPCEventSink>();
            public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) =>
                ppCP = riid == typeof(IOPCEventSink).GUID ? Sink : throw new COMException("No connection point", Hr.CONNECT_E_NOCONNECTION);
        }
    }
}
