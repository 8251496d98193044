// OPC DA interop declarations, as the client calls them. The IIDs are the spec's where the code passes them.
using System.Runtime.InteropServices;

namespace WellaTo.NativeDa
{
    internal interface IOPCServer
    {
        /// <summary>
        /// pTimeBias and pPercentDeadband are pointers so the caller can pass IntPtr.Zero for the
        /// defaults. The server reports its group handle and the update rate it will actually use.
        /// </summary>
        void AddGroup(string szName, int bActive, int dwRequestedUpdateRate, int hClientGroup, IntPtr pTimeBias, IntPtr pPercentDeadband,
            int dwLCID, out int phServerGroup, out int pRevisedUpdateRate, ref Guid riid, out object ppUnk);
        void GetStatus(out IntPtr ppServerStatus);
        /// <summary>
        /// bForce asks for removal even while the group is still in use.
        /// </summary>
        void RemoveGroup(int hServerGroup, int bForce);
    }

    [Guid("39C13A54-011E-11D0-9675-0020AFD8ADB3")]
    internal interface IOPCItemMgt
    {
        /// <summary>
        /// Returns the call's HRESULT as an int. Per-item results and errors come back as native
        /// arrays of dwCount entries behind the two pointers, in the order of pItemArray.
        /// </summary>
        int AddItems(int dwCount, OPCITEMDEF[] pItemArray, out IntPtr ppAddResults, out IntPtr ppErrors);
        int RemoveItems(int dwCount, int[] phServer, out IntPtr ppErrors);
        /// <summary>
        /// bActive takes the values of Server_DA.Server.Enable, 0 or 1.
        /// </summary>
        int SetActiveState(int dwCount, int[] phServer, int bActive, out IntPtr ppErrors);
    }

    internal interface IOPCGroupStateMgt
    {
        void GetState(out int pUpdateRate, out int pActive, out string ppName, out int pTimeBias, out float pPercentDeadband,
            out int pLCID, out int phClientGroup, out int phServerGroup);
        /// <summary>
        /// Each input is a pointer, so IntPtr.Zero leaves that setting unchanged; only the update
        /// rate has a revised output.
        /// </summary>
        void SetState(IntPtr pRequestedUpdateRate, out int pRevisedUpdateRate, IntPtr pActive, IntPtr pTimeBias,
            IntPtr pPercentDeadband, IntPtr pLCID, IntPtr phClientGroup);
    }

    internal interface IOPCGroupStateMgt2 : IOPCGroupStateMgt { }

    internal interface IOPCAsyncIO2
    {
        /// <summary>
        /// Only queues the read: the values arrive later in IOPCDataCallback.OnReadComplete with
        /// the same dwTransactionID, and pdwCancelID is the id Cancel2 takes.
        /// </summary>
        void Read(int dwCount, int[] phServer, int dwTransactionID, out int pdwCancelID, out IntPtr ppErrors);
        /// <summary>
        /// pItemValues lines up with phServer by index, and completion comes through
        /// OnWriteComplete.
        /// </summary>
        void Write(int dwCount, int[] phServer, object[] pItemValues, int dwTransactionID, out int pdwCancelID, out IntPtr ppErrors);
        void Cancel2(int dwCancelID);
    }

    [Guid("39C13A70-011E-11D0-9675-0020AFD8ADB3")]
    internal interface IOPCDataCallback
    {
        /// <summary>
        /// All arrays are parallel, with dwCount entries each. phClientItems carries the hClient
        /// values given in OPCITEMDEF, not server handles.
        /// </summary>
        void OnDataChange(int dwTransid, int hGroup, int hrMasterquality, int hrMastererror, int dwCount, int[] phClientItems,
            object[] pvValues, short[] pwQualities, FILETIME[] pftTimeStamps, int[] pErrors);
        void OnReadComplete(int dwTransid, int hGroup, int hrMasterquality, int hrMastererror, int dwCount, int[] phClientItems,
            object[] pvValues, short[] pwQualities, FILETIME[] pftTimeStamps, int[] pErrors);
        /// <summary>
        /// A write completion carries no values, only each item's error.
        /// </summary>
        void OnWriteComplete(int dwTransid, int hGroup, int hrMastererr, int dwCount, int[] pClienthandles, int[] pErrors);
        void OnCancelComplete(int dwTransid, int hGroup);
    }

    internal interface IOPCBrowseServerAddressSpace
    {
        void ChangeBrowsePosition(OPCBROWSEDIRECTION dwBrowseDirection, string szString);
        void BrowseOPCItemIDs(OPCBROWSETYPE dwBrowseFilterType, string szFilterCriteria, short vtDataTypeFilter, int dwAccessRightsFilter,
            out WellaTo.NativeComn.IEnumString ppIEnumString);
        void GetItemID(string szItemDataID, out string szItemID);
    }

    internal interface IOPCItemProperties
    {
        void QueryAvailableProperties(string szItemID, out int pdwCount, out IntPtr ppPropertyIDs, out IntPtr ppDescriptions, out IntPtr ppvtDataTypes);
        void GetItemProperties(string szItemID, int dwCount, int[] pdwPropertyIDs, out IntPtr ppvData, out IntPtr ppErrors);
    }

    /// <summary>
    /// UP is 1, DOWN 2 and TO 3.
    /// </summary>
    internal enum OPCBROWSEDIRECTION { UP = 1, DOWN, TO }
    /// <summary>
    /// OPC_FLAT lists every item id without the branch structure.
    /// </summary>
    internal enum OPCBROWSETYPE { OPC_BRANCH = 1, OPC_LEAF, OPC_FLAT }
    /// <summary>
    /// Starts at 1 to match the native server state numbers; ServerStatus keeps the number as an
    /// int.
    /// </summary>
    internal enum OPCSERVERSTATE { RUNNING = 1, FAILED, NOCONFIG, SUSPENDED, TEST, COMM_FAULT }

    /// <summary>OPC item property ids (DA 2.0 set 1-8, 100-108); UNKNOWN for codes outside it.</summary>
    public enum PropertyIDs
    {
        /// <summary>
        /// Numbers 9 to 99 have no member, so casting such an id gives an unnamed value.
        /// </summary>
        UNKNOWN = 0, DATATYPE = 1, VALUE = 2, QUALITY = 3, TIMESTAMP = 4, ACCESS_RIGHTS = 5, SCAN_RATE = 6, EU_TYPE = 7, EU_INFO = 8,
        EU_UNITS = 100, DESCRIPTION = 101, HIGH_EU = 102, LOW_EU = 103, HIGH_IR = 104, LOW_IR = 105, CLOSE_LABEL = 106, OPEN_LABEL = 107, TIMEZONE = 108
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct OPCITEMDEF
    {
        [MarshalAs(UnmanagedType.LPWStr)] internal string szAccessPath;
        [MarshalAs(UnmanagedType.LPWStr)] internal string szItemID;
        /// <summary>
        /// Each item can start inactive, independently of its group.
        /// </summary>
        internal int bActive;
        /// <summary>
        /// The client's own handle, which data callbacks send back in phClientItems.
        /// </summary>
        internal int hClient;
        internal int dwBlobSize;
        internal IntPtr pBlob;
        /// <summary>
        /// The value type the client requests. The server's own type comes back as
        /// vtCanonicalDataType in OPCITEMRESULT.
        /// </summary>
        internal short vtRequestedDataType;
        internal short wReserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct OPCITEMRESULT
    {
        /// <summary>
        /// The handle the server assigns, which RemoveItems, SetActiveState, Read and Write take.
        /// </summary>
        internal int hServer;
        internal short vtCanonicalDataType;
        internal short wReserved;
        internal int dwAccessRights;
        internal int dwBlobSize;
        internal IntPtr pBlob;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct OPCITEMPROPERTY
    {
        internal short vtDataType;
        internal short wReserved;
        internal int dwPropertyID;
        [MarshalAs(UnmanagedType.LPWStr)] internal string szItemID;
        [MarshalAs(UnmanagedType.LPWStr)] internal string szDescription;
        /// <summary>
        /// Declared as object so the native variant marshals into a .NET value.
        /// </summary>
        internal object vValue;
        /// <summary>
        /// The result for this one property, separate from the result of the call as a whole.
        /// </summary>
        internal int hrErrorID;
        internal int dwReserved;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct OPCSERVERSTATUS
    {
        internal FILETIME ftStartTime;
        internal FILETIME ftCurrentTime;
        internal FILETIME ftLastUpdateTime;
        /// <summary>
        /// Typed as OPCSERVERSTATE here, unlike the plain int in the AE status record.
        /// </summary>
        internal OPCSERVERSTATE dwServerState;
        internal int dwGroupCount;
        internal int dwBandWidth;
        internal short wMajorVersion;
        internal short wMinorVersion;
        internal short wBuildNumber;
        internal short wReserved;
        [MarshalAs(UnmanagedType.LPWStr)] internal string szVendorInfo;
    }
}
