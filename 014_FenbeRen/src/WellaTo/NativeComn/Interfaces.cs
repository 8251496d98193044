// OPC Common / COM interop declarations, as the client calls them. The IIDs are the spec's where the code passes them.
using System.Runtime.InteropServices;

namespace WellaTo.NativeComn
{
    internal interface IOPCServerList2
    {
        /// <summary>
        /// Returns an enumerator over the server class ids that match the given category lists.
        /// </summary>
        void EnumClassesOfCategories(int cImplemented, Guid[] rgcatidImpl, int cRequired, Guid[] rgcatidReq, out IOPCEnumGUID ppenumClsid);
        void GetClassDetails(ref Guid clsid, out string ppszProgID, out string ppszUserType, out string ppszVerIndProgID);
    }

    /// <summary>
    /// Writes up to celt GUIDs of 16 bytes each into the caller's buffer at rgelt and reports how
    /// many it wrote in pceltFetched.
    /// </summary>
    internal interface IOPCEnumGUID { void Next(int celt, IntPtr rgelt, out int pceltFetched); }

    /// <summary>
    /// Writes up to celt string pointers at rgelt; a fetched count below celt means the enumeration
    /// has ended.
    /// </summary>
    internal interface IEnumString { void RemoteNext(int celt, IntPtr rgelt, out int pceltFetched); }

    [Guid("F31DFDE1-07B6-11d2-B2D8-0060083BA1FB")]
    internal interface IOPCShutdown { void ShutdownRequest(string szReason); }

    internal interface IOPCCommon { void GetLocaleID(out int pdwLcid); }

    internal interface IConnectionPointContainer { void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP); }

    internal interface IConnectionPoint
    {
        /// <summary>
        /// The cookie from Advise is what Unadvise needs later to detach the sink.
        /// </summary>
        void Advise(object pUnkSink, out int pdwCookie);
        void Unadvise(int dwCookie);
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct COSERVERINFO
    {
        internal uint dwReserved1;
        /// <summary>
        /// The remote host to activate the server on.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)] internal string pwszName;
        internal IntPtr pAuthInfo;
        internal uint dwReserved2;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct MULTI_QI
    {
        /// <summary>
        /// Points to the IID to request. After activation, pItf holds that interface and hr holds
        /// its own result.
        /// </summary>
        internal IntPtr iid;
        [MarshalAs(UnmanagedType.IUnknown)] internal object pItf;
        internal int hr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct COAUTHIDENTITY
    {
        internal IntPtr User;
        /// <summary>
        /// The lengths count characters without the terminator, and Flags tells whether the strings
        /// are Unicode or ANSI.
        /// </summary>
        internal uint UserLength;
        internal IntPtr Domain;
        internal uint DomainLength;
        internal IntPtr Password;
        internal uint PasswordLength;
        internal uint Flags;
    }
}
