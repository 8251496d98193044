// OPC AE interop declarations, as the client calls them. The IIDs are the spec's where the code passes them.
using System.Runtime.InteropServices;
using WellaTo.NativeComn;

namespace WellaTo.NativeAe
{
    internal interface IOPCEventServer
    {
        /// <summary>
        /// Returns a pointer to a native OPCEVENTSERVERSTATUS. Under the COM convention, memory
        /// behind an IntPtr output belongs to the caller, who reads it and then releases it.
        /// </summary>
        void GetStatus(out IntPtr ppEventServerStatus);
        /// <summary>
        /// The server may change the requested buffer time and size and reports the revised values
        /// in the last two outputs. ppUnk is the subscription object for riid.
        /// </summary>
        void CreateEventSubscription(int bActive, int dwBufferTime, int dwMaxSize, int hClientSubscription, ref Guid riid, out object ppUnk,
            out int pdwRevisedBufferTime, out int pdwRevisedMaxSize);
        /// <summary>
        /// pdwCount entries come back behind raw pointers, as parallel arrays of category ids and
        /// description strings.
        /// </summary>
        void QueryEventCategories(int dwEventType, out int pdwCount, out IntPtr ppdwEventCategories, out IntPtr ppszEventCategoryDescs);
        void QueryConditionNames(int dwEventCategory, out int pdwCount, out IntPtr ppszConditionNames);
        void QuerySubConditionNames(string szConditionName, out int pdwCount, out IntPtr ppszSubConditionNames);
        void QuerySourceConditions(string szSource, out int pdwCount, out IntPtr ppszConditionNames);
        /// <summary>
        /// Three parallel arrays of pdwCount entries: attribute ids, their descriptions and their
        /// value types.
        /// </summary>
        void QueryEventAttributes(int dwEventCategory, out int pdwCount, out IntPtr ppdwAttrIDs, out IntPtr ppszAttrDescs, out IntPtr ppvtAttrTypes);
        void CreateAreaBrowser(ref Guid riid, out object ppUnk);
    }

    internal interface IOPCEventServer2 : IOPCEventServer { }

    [Guid("65168855-5783-11D1-84A0-00608CB8A7E9")]
    internal interface IOPCEventSubscriptionMgt { }

    [Guid("94C955DC-3684-4CCB-AFAB-F898CE19AAC3")]
    internal interface IOPCEventSubscriptionMgt2 : IOPCEventSubscriptionMgt { }

    [Guid("65168857-5783-11D1-84A0-00608CB8A7E9")]
    internal interface IOPCEventAreaBrowser
    {
        /// <summary>
        /// Lists areas or sources, depending on the filter type, and returns the names through the
        /// string enumerator.
        /// </summary>
        void BrowseOPCAreas(OPCAEBROWSETYPE dwBrowseFilterType, string szFilterCriteria, out IEnumString ppIEnumString);
        void GetQualifiedAreaName(string szAreaName, out string pszQualifiedAreaName);
        void GetQualifiedSourceName(string szSourceName, out string pszQualifiedSourceName);
    }

    [Guid("6516885F-5783-11D1-84A0-00608CB8A7E9")]
    internal interface IOPCEventSink
    {
        /// <summary>
        /// pEvents holds dwCount records. bRefresh marks events sent as part of a refresh, and
        /// bLastRefresh marks the final batch of one.
        /// </summary>
        void OnEvent(int hClientSubscription, int bRefresh, int bLastRefresh, int dwCount, ONEVENTSTRUCT[] pEvents);
    }

    /// <summary>
    /// AREA is 1 and SOURCE is 2.
    /// </summary>
    internal enum OPCAEBROWSETYPE { AREA = 1, SOURCE }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct ONEVENTSTRUCT
    {
        /// <summary>
        /// The field order and sizes must match the native record because the sink receives these
        /// records from native code. wChangeMask uses the AeChangeFlags bits and wNewState uses the
        /// AeCondStates bits.
        /// </summary>
        internal short wChangeMask;
        internal short wNewState;
        [MarshalAs(UnmanagedType.LPWStr)] internal string szSource;
        internal FILETIME ftTime;
        [MarshalAs(UnmanagedType.LPWStr)] internal string szMessage;
        internal int dwEventType;
        internal int dwEventCategory;
        internal int dwSeverity;
        [MarshalAs(UnmanagedType.LPWStr)] internal string szConditionName;
        [MarshalAs(UnmanagedType.LPWStr)] internal string szSubconditionName;
        internal short wQuality;
        /// <summary>
        /// Padding that keeps the next int at the same offset as in the native record.
        /// </summary>
        internal short wReserved;
        internal int bAckRequired;
        internal FILETIME ftActiveTime;
        internal int dwCookie;
        internal int dwNumEventAttrs;
        /// <summary>
        /// Points to dwNumEventAttrs attribute values and is left as a raw pointer for the reader
        /// to walk.
        /// </summary>
        internal IntPtr pEventAttributes;
        [MarshalAs(UnmanagedType.LPWStr)] internal string szActorID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct OPCEVENTSERVERSTATUS
    {
        internal FILETIME ftStartTime;
        internal FILETIME ftCurrentTime;
        internal FILETIME ftLastUpdateTime;
        internal int dwServerState;
        internal short wMajorVersion;
        internal short wMinorVersion;
        internal short wBuildNumber;
        /// <summary>
        /// Padding after the three shorts, so the vendor string pointer sits where the native
        /// record has it.
        /// </summary>
        internal short wReserved;
        [MarshalAs(UnmanagedType.LPWStr)] internal string szVendorInfo;
    }
}
