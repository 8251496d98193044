// Stand-in for the OPC Classic servers a client reaches over COM: OpcEnum (the server list, CLSID 13486D51-...),
// one DA server (DaServer.cs) and one AE server (AeServer.cs), "registered" by [Guid] for stubs/Ole32's activation.
// They implement the client's interop interfaces as managed classes and do plain server work from their inputs;
// memory handed back is CoTaskMem laid out as COM would, so the client unpacks and frees it as written (string
// arrays in the platform's "auto" charset, which the client reads them in: UTF-16 on Windows, as COM).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using WellaTo.NativeComn;
using FILETIME = WellaTo.NativeComn.FILETIME;

namespace OpcServer
{
    /// <summary>The component categories a server class implements.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class CategoriesAttribute : Attribute
    {
        internal readonly Guid[] Ids;
        internal CategoriesAttribute(params string[] ids) { Ids = ids.Select(i => new Guid(i)).ToArray(); }
    }

    [Guid("13486D51-4821-11D2-A494-3CB306C10000"), ProgId("OPC.ServerList.1")]
    internal sealed class OpcEnum : IOPCServerList2
    {
        private static IEnumerable<Type> classes(Guid[] cats) => AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
            .SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
            .Where(t => t.GetCustomAttributes(typeof(CategoriesAttribute), false).Cast<CategoriesAttribute>().Any(c => c.Ids.Intersect(cats).Any()));

        public void EnumClassesOfCategories(int cImplemented, Guid[] rgcatidImpl, int cRequired, Guid[] rgcatidReq, out IOPCEnumGUID ppenumClsid)
        {
            ppenumClsid = new Enumerator<Guid>(classes(rgcatidImpl.Take(cImplemented).ToArray()).Select(t => t.GUID).ToList(),
                (g, p) => Marshal.StructureToPtr(g, p, false), Marshal.SizeOf(typeof(Guid)));
        }

        public void GetClassDetails(ref Guid clsid, out string ppszProgID, out string ppszUserType, out string ppszVerIndProgID)
        {
            var type = Ole32.ComClasses.FromCLSID(clsid) ?? throw new COMException("Class not registered", Ole32.ComClasses.REGDB_E_CLASSNOTREG);
            ppszProgID = ((ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute)))?.Value;
            ppszUserType = ((DescriptionAttribute)Attribute.GetCustomAttribute(type, typeof(DescriptionAttribute)))?.Description;
            ppszVerIndProgID = ppszProgID?.Substring(0, ppszProgID.LastIndexOf('.'));
        }
    }

    /// <summary>IEnumGUID / IEnumString: writes up to celt elements at rgelt (strings as CoTaskMem pointers).</summary>
    internal sealed class Enumerator<T> : IOPCEnumGUID, IEnumString
    {
        private readonly List<T> _items;
        private readonly Action<T, IntPtr> _write;
        private readonly int _size;
        private int _pos;
        internal Enumerator(List<T> items, Action<T, IntPtr> write, int size) { _items = items; _write = write; _size = size; }

        public void Next(int celt, IntPtr rgelt, out int pceltFetched)
        {
            pceltFetched = 0;
            for (; pceltFetched < celt && _pos < _items.Count; pceltFetched++, _pos++)
                _write(_items[_pos], rgelt + pceltFetched * _size);
        }

        public void RemoteNext(int celt, IntPtr rgelt, out int pceltFetched) => Next(celt, rgelt, out pceltFetched);

        internal static Enumerator<string> Strings(IEnumerable<string> items) =>
            new Enumerator<string>(items.ToList(), (s, p) => Marshal.WriteIntPtr(p, Marshal.StringToCoTaskMemAuto(s)), IntPtr.Size);
    }

    /// <summary>One connection point: the sinks advised for one callback interface.</summary>
    internal sealed class ConnectionPoint<TSink> : IConnectionPoint where TSink : class
    {
        private readonly Dictionary<int, TSink> _sinks = new Dictionary<int, TSink>();
        private int _next;
        public void Advise(object pUnkSink, out int pdwCookie)
        {
            var sink = pUnkSink as TSink ?? throw new COMException("Sink lacks the interface", Hr.CONNECT_E_CANNOTCONNECT);
            lock (_sinks) _sinks[pdwCookie = ++_next] = sink;
        }
        public void Unadvise(int dwCookie) { lock (_sinks) if (!_sinks.Remove(dwCookie)) throw new COMException("Unknown cookie", Hr.CONNECT_E_NOCONNECTION); }
        internal TSink[] Sinks { get { lock (_sinks) return _sinks.Values.ToArray(); } }
    }

    internal static class Hr
    {
        internal const int S_FALSE = 1, E_FAIL = unchecked((int)0x80004005), E_INVALIDARG = unchecked((int)0x80070057), E_NOINTERFACE = unchecked((int)0x80004002);
        internal const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200), CONNECT_E_CANNOTCONNECT = unchecked((int)0x80040202);
        internal const int OPC_E_INVALIDHANDLE = unchecked((int)0xC0040001), OPC_E_BADTYPE = unchecked((int)0xC0040004);
        internal const int OPC_E_UNKNOWNITEMID = unchecked((int)0xC0040007), OPC_E_DUPLICATENAME = unchecked((int)0xC004000C);

        internal static IntPtr Array<T>(IList<T> items) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));
            var p = Marshal.AllocCoTaskMem(Math.Max(1, size * items.Count));
            for (int i = 0; i < items.Count; i++) Marshal.StructureToPtr(items[i], p + i * size, false);
            return p;
        }

        internal static IntPtr Strings(IList<string> items) => Array(items.Select(Marshal.StringToCoTaskMemAuto).ToList());

        internal static IntPtr Variants(IList<object> items)
        {
            int size = IntPtr.Size == 8 ? 24 : 16;
            var p = Marshal.AllocCoTaskMem(Math.Max(1, size * items.Count));
            for (int i = 0; i < items.Count; i++) Marshal.GetNativeVariantForObject(items[i], p + i * size);
            return p;
        }

        internal static FILETIME FileTime(DateTime t)
        {
            long ft = t.ToFileTimeUtc();
            return new FILETIME { dwLowDateTime = (uint)ft, dwHighDateTime = (uint)(ft >> 32) };
        }

        internal static IntPtr Status<T>(T status) where T : struct
        {
            var p = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(T)));
            Marshal.StructureToPtr(status, p, false);
            return p;
        }
    }
}
