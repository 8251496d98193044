/*
 * Wraps COM interop for OPC server access: activating objects on the local or a remote host with
 * optional Windows credentials, listing servers that implement given category GUIDs, copying
 * native arrays, strings and VARIANTs into managed lists, and mapping numeric codes to enums,
 * types and messages. Discovery runs through GetAvailableServers, which activates the server list
 * with CreateCOMInstance, drains its GUID enumerator through collectGuids, collect and
 * UnpackStructs, and names each class with CreateServerName. Shared state is the logger, fixed by
 * the first InitLogger call and read by both Log overloads, plus the _varSync lookup table.
 */
using System.Net;
using System.Runtime.InteropServices;
using WellaTo.NativeComn;
using FenbeRen.Misc;

namespace FenbeRen
{
    public static class Utils
    {
        /// <summary>
        /// Class id that GetAvailableServers and Factory pass to CreateCOMInstance to obtain the
        /// IOPCServerList2 object used for enumeration and naming.
        /// </summary>
        internal static readonly Guid SERVER_LIST_CLSID = new Guid("13486D51-4821-11D2-A494-3CB306C10000");
        /// <summary>
        /// Interface id requested in the single MULTI_QI entry; the returned object is then turned
        /// into the wanted interface with a managed as-cast.
        /// </summary>
        internal static readonly Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");
        /// <summary>
        /// Set at most once by InitLogger; while it is null, both Log overloads do nothing.
        /// </summary>
        private static ILogger _loggerInstance;

        /// <summary>
        /// Values are written as DWORDs into COAUTHINFOEX; CreateCOMInstance asks for packet
        /// privacy.
        /// </summary>
        private enum AuthenticationLevel : uint
        {
            RPC_C_AUTHN_LEVEL_DEFAULT = 0,
            RPC_C_AUTHN_LEVEL_NONE = 1,
            RPC_C_AUTHN_LEVEL_CONNECT = 2,
            RPC_C_AUTHN_LEVEL_CALL = 3,
            RPC_C_AUTHN_LEVEL_PKT = 4,
            RPC_C_AUTHN_LEVEL_PKT_INTEGRITY = 5,
            RPC_C_AUTHN_LEVEL_PKT_PRIVACY = 6
        }

        /// <summary>
        /// CreateCOMInstance picks RPC_C_AUTHN_WINNT from these for the activation identity.
        /// </summary>
        private enum AuthServices : uint
        {
            RPC_C_AUTHN_NONE = 0,
            RPC_C_AUTHN_DCE_PRIVATE = 1,
            RPC_C_AUTHN_DCE_PUBLIC = 2,
            RPC_C_AUTHN_DEC_PUBLIC = 4,
            RPC_C_AUTHN_GSS_NEGOTIATE = 9,
            RPC_C_AUTHN_WINNT = 10,
            RPC_C_AUTHN_GSS_SCHANNEL = 14,
            RPC_C_AUTHN_GSS_KERBEROS = 16,
            RPC_C_AUTHN_DPA = 17,
            RPC_C_AUTHN_MSN = 18,
            RPC_C_AUTHN_KERNEL = 20,
            RPC_C_AUTHN_DIGEST = 21,
            RPC_C_AUTHN_NEGO_EXTENDER = 30,
            RPC_C_AUTHN_PKU2U = 31,
            RPC_C_AUTHN_MQ = 100,
            RPC_C_AUTHN_DEFAULT = 0xffffffff
        }

        private enum Authorization : uint
        {
            RPC_C_AUTHZ_NONE = 0,
            RPC_C_AUTHZ_NAME = 1,
            RPC_C_AUTHZ_DCE = 2,
            RPC_C_AUTHZ_DEFAULT = 0xffffffff
        }

        /// <summary>
        /// Flags are OR-ed together; CreateCOMInstance always includes in-process and adds either
        /// remote or local server, depending on the host name.
        /// </summary>
        [Flags]
        private enum CLSCTX : uint
        {
            CLSCTX_INPROC_SERVER = 1,
            CLSCTX_INPROC_HANDLER = 2,
            CLSCTX_LOCAL_SERVER = 4,

            CLSCTX_INPROC_SERVER16 = 8,
            CLSCTX_REMOTE_SERVER = 0x10,
            CLSCTX_INPROC_HANDLER16 = 0x20,
            CLSCTX_RESERVED1 = 0x40,
            CLSCTX_RESERVED2 = 0x80,
            CLSCTX_RESERVED3 = 0x100,
            CLSCTX_RESERVED4 = 0x200,
            CLSCTX_NO_CODE_DOWNLOAD = 0x400,
            CLSCTX_RESERVED5 = 0x800,
            CLSCTX_NO_CUSTOM_MARSHAL = 0x1000,
            CLSCTX_ENABLE_CODE_DOWNLOAD = 0x2000,
            CLSCTX_NO_FAILURE_LOG = 0x4000,
            CLSCTX_DISABLE_AAA = 0x8000,
            CLSCTX_ENABLE_AAA = 0x10000,
            CLSCTX_FROM_DEFAULT_CONTEXT = 0x20000,
            CLSCTX_ACTIVATE_X86_SERVER = 0x40000,
            CLSCTX_ACTIVATE_32_BIT_SERVER = 0x40001,
            CLSCTX_ACTIVATE_64_BIT_SERVER = 0x80000,
            CLSCTX_ENABLE_CLOAKING = 0x100000,
            CLSCTX_APPCONTAINER = 0x400000,
            CLSCTX_ACTIVATE_AAA_AS_IU = 0x800000,
            CLSCTX_RESERVED6 = 0x1000000,
            CLSCTX_ACTIVATE_ARM32_SERVER = 0x2000000,
            CLSCTX_PS_DLL = 0x80000000
        }

        /// <summary>
        /// Sequential layout makes the pinned boxed copy match the native field order; its address
        /// goes into COSERVERINFO.pAuthInfo.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        [ComConversionLoss]
        private struct COAUTHINFOEX
        {
            [ComAliasName("Microsoft.VisualStudio.OLE.Interop.DWORD")] public uint dwAuthnSvc;
            [ComAliasName("Microsoft.VisualStudio.OLE.Interop.DWORD")] public uint dwAuthzSvc;
            [ComAliasName("Microsoft.VisualStudio.OLE.Interop.LPWSTR")] public IntPtr pwszServerPrincName;
            [ComAliasName("Microsoft.VisualStudio.OLE.Interop.DWORD")] public uint dwAuthnLevel;
            [ComAliasName("Microsoft.VisualStudio.OLE.Interop.DWORD")] public uint dwImpersonationLevel;
            /// <summary>
            /// Points at the pinned COAUTHIDENTITY, or is zero when no user name was given, in
            /// which case no explicit identity is passed.
            /// </summary>
            [ComAliasName("Microsoft.VisualStudio.OLE.Interop.COAUTHIDENTITY")] [ComConversionLoss] public IntPtr pAuthIdentityData;
            [ComAliasName("Microsoft.VisualStudio.OLE.Interop.DWORD")] public uint dwCapabilities;
        }

        /// <summary>
        /// Capability flags; CreateCOMInstance passes EOAC_NONE.
        /// </summary>
        internal enum EOLE_AUTHENTICATION_CAPABILITIES : uint
        {
            EOAC_NONE = 0,
            EOAC_MUTUAL_AUTH = 0x1,
            EOAC_SECURE_REFS = 0x2,
            EOAC_ACCESS_CONTROL = 0x4,
            EOAC_APPID = 0x8,
            EOAC_DYNAMIC = 0x10,
            EOAC_STATIC_CLOAKING = 0x20,
            EOAC_DYNAMIC_CLOAKING = 0x40,
            EOAC_ANY_AUTHORITY = 0x80,
            EOAC_MAKE_FULLSIC = 0x100,
            EOAC_REQUIRE_FULLSIC = 0x200,
            EOAC_AUTO_IMPERSONATE = 0x400,
            EOAC_DEFAULT = 0x800,
            EOAC_DISABLE_AAA = 0x1000,
            EOAC_NO_CUSTOM_MARSHAL = 0x2000,
            EOAC_RESERVED1 = 0x4000
        }

        [StructLayout(LayoutKind.Sequential)]
        [ComConversionLoss]
        internal struct ACL
        {
            public byte AclRevision;
            public byte Sbz1;
            public short AclSize;
            public short AceCount;
            public short Sbz2;
        }

        /// <summary>
        /// CreateCOMInstance requests the impersonate level.
        /// </summary>
        private enum ImpersonationLevel : uint
        {
            RPC_C_IMP_LEVEL_DEFAULT = 0,
            RPC_C_IMP_LEVEL_ANONYMOUS = 1,
            RPC_C_IMP_LEVEL_IDENTIFY = 2,
            RPC_C_IMP_LEVEL_IMPERSONATE = 3,
            RPC_C_IMP_LEVEL_DELEGATE = 4
        }

        [StructLayout(LayoutKind.Sequential)]
        [ComConversionLoss]
        internal struct SECURITY_DESCRIPTOR
        {
            public byte Revision;
            public byte Sbz1;
            public short Control;
            public IntPtr Owner;
            public IntPtr Group;
            public IntPtr Sacl;
            public IntPtr Dacl;
        }

        [StructLayout(LayoutKind.Sequential)]
        [ComConversionLoss]
        internal struct SOLE_AUTHENTICATION_SERVICE
        {
            public uint dwAuthnSvc;
            public uint dwAuthzSvc;
            public IntPtr pPrincipalName;
            public uint hr;
        }

        /// <summary>
        /// Returns the HRESULT as an int. The results array is In/Out, so each entry's interface
        /// pointer and status are copied back.
        /// </summary>
        // No ole32 here: activation goes to the COM stand-in (stubs/Ole32), which fills each MULTI_QI entry.
        private static int CoCreateInstanceEx(
            ref Guid clsid,
            object punkOuter,
            [In] uint dwClsCtx,
            [In] ref COSERVERINFO pServerInfo,
            [In] uint dwCount,
            [In] [Out] MULTI_QI[] pResults)
        {
            // Activates by class id and the host name taken from pServerInfo; the object and the
            // HRESULT come back together.
            int hr = Ole32.ComClasses.CoCreateInstanceEx(clsid, pServerInfo.pwszName, out var obj);
            // Each of the first dwCount entries receives the same object and HRESULT, so dwCount
            // must not exceed pResults.Length or the indexing throws.
            for (var i = 0; i < dwCount; i++) { pResults[i].pItf = obj; pResults[i].hr = hr; }
            return hr;
        }

        [DllImport("ole32.dll", EntryPoint = "CoInitializeSecurity")]
        private static extern uint CoInitializeSecurity([In] [Optional] IntPtr pSecDesc, [In] int cAuthSvc,
            [In] [Optional] SOLE_AUTHENTICATION_SERVICE[] asAuthSvc, [In] [Optional] IntPtr pReserved1,
            [In] AuthenticationLevel dwAuthnLevel, [In] ImpersonationLevel dwImpLevel, [In] [Optional] IntPtr pAuthList,
            [In] EOLE_AUTHENTICATION_CAPABILITIES dwCapabilities, [In] [Optional] IntPtr pReserved3);

        [DllImport("Kernel32.dll", EntryPoint = "FormatMessageW")]
        private static extern int FormatMessageW(int dwFlags, IntPtr lpSource, int dwMessageId, int dwLanguageId, IntPtr lpBuffer, int nSize, IntPtr Arguments);

        [DllImport("oleaut32.dll", EntryPoint = "VariantClear")]
        internal static extern void VariantClear(IntPtr pVariant);

        [DllImport("kernel32.dll", EntryPoint = "GetLastError", SetLastError = true)]
        private static extern uint GetLastError();

        /// <summary>
        /// Turns an error code into text: a defined Error member name first, then formatted system
        /// text, then hexadecimal.
        /// </summary>
        internal static string GetSystemMessage(int error)
        {
            // Codes that are Error members return the member name, so no native call is made.
            if (Enum.IsDefined(typeof(Error), error))
            {
                return ((Error)error).ToString();
            }

            // Buffer is sized for 1024 UTF-16 characters, matching the nSize of 1024 passed below,
            // which FormatMessageW counts in characters.
            var systemMsg = Marshal.AllocCoTaskMem(1024 * sizeof(char));

            // A zero return means no text was written, so the buffer is freed and the hex form
            // returned, e.g. an undefined 255 with no system text becomes "0xFF".
            if (FormatMessageW(0x1000, IntPtr.Zero, error, 0, systemMsg, 1024, IntPtr.Zero) == 0)
            {
                Marshal.FreeCoTaskMem(systemMsg);
                return $"0x{error:X}";
            }

            // The string is copied out before the buffer is freed on the next line.
            string msg = Marshal.PtrToStringAuto(systemMsg);
            Marshal.FreeCoTaskMem(systemMsg);

            // An empty message also falls back to the hexadecimal form.
            return msg is { Length: > 0 } ? msg : $"0x{error:X}";
        }

        public static void InitLogger(ILogger logger)
        {
            // The first non-null logger wins; later calls keep the existing one, so it cannot be
            // replaced or cleared here.
            _loggerInstance ??= logger;
        }

        internal static void Log(LogLevel level, string log, Exception ex)
        {
            _loggerInstance?.Log(level, log, ex);
        }

        internal static void Log(LogLevel level, string log)
        {
            _loggerInstance?.Log(level, log);
        }

        /// <summary>
        /// Pins obj and records the handle in store so the caller frees every pin in one place; a
        /// boxed struct is copied when pinned, so its fields must be final before this call.
        /// </summary>
        private static GCHandle allocateAndStore(object obj, ref List<GCHandle> store)
        {
            store.Add(GCHandle.Alloc(obj, GCHandleType.Pinned));
            return store.Last();
        }

        internal static void InitSecurity()
        {
            return;
        }

        /// <summary>
        /// Activates clsid and returns it as T, or null on any failure, logging each failure. With
        /// a credential it builds pinned COAUTHIDENTITY and COAUTHINFOEX blocks referenced by raw
        /// address from cInfo; those pins live only until the finally block after activation.
        /// </summary>
        internal static T CreateCOMInstance<T>(Guid clsid, string hostName, NetworkCredential credential = null) where T : class
        {
            var cInfo = new COSERVERINFO
            {
                pwszName = hostName,
                pAuthInfo = IntPtr.Zero,
                dwReserved1 = 0,
                dwReserved2 = 0
            };

            // Collects every pinned handle made below so the finally block can release them all.
            var pinnedAlloc = new List<GCHandle>();
            if (credential != null)
            {
                // A default handle is not allocated, so an empty user name yields a zero identity
                // pointer in authInfo.
                var pinnedAuthIdentity = new GCHandle();
                if (!string.IsNullOrEmpty(credential.UserName))
                {
                    var authIdentity = new COAUTHIDENTITY();
                    // A pinned string exposes the address of its first character; the length
                    // fields give sizes in characters.
                    var pinnedHandle = allocateAndStore(credential.UserName, ref pinnedAlloc);
                    authIdentity.User = pinnedHandle.AddrOfPinnedObject();
                    authIdentity.UserLength = (uint)credential.UserName.Length;
                    pinnedHandle = allocateAndStore(credential.Password, ref pinnedAlloc);
                    authIdentity.Password = pinnedHandle.AddrOfPinnedObject();
                    // A null or empty password gives a length of zero; the domain is handled the
                    // same way.
                    authIdentity.PasswordLength = (uint)(string.IsNullOrEmpty(credential.Password) ? 0 : credential.Password.Length);
                    pinnedHandle = allocateAndStore(credential.Domain, ref pinnedAlloc);
                    authIdentity.Domain = pinnedHandle.AddrOfPinnedObject();
                    authIdentity.DomainLength = (uint)(string.IsNullOrEmpty(credential.Domain) ? 0 : credential.Domain.Length);
                    authIdentity.Flags = 2;
                    // Pinned only after all fields are set, because pinning boxes a copy and later
                    // edits to authIdentity would not reach native code.
                    pinnedAuthIdentity = allocateAndStore(authIdentity, ref pinnedAlloc);
                }

                // Built after the identity is pinned so pAuthIdentityData can hold that address.
                var authInfo = new COAUTHINFOEX
                {
                    dwAuthnSvc = (uint)AuthServices.RPC_C_AUTHN_WINNT,
                    dwAuthzSvc = (uint)Authorization.RPC_C_AUTHZ_NONE,
                    pwszServerPrincName = IntPtr.Zero,		// serverPrincName;
                    dwAuthnLevel = (uint)AuthenticationLevel.RPC_C_AUTHN_LEVEL_PKT_PRIVACY,
                    dwImpersonationLevel = (uint)ImpersonationLevel.RPC_C_IMP_LEVEL_IMPERSONATE,
                    pAuthIdentityData = pinnedAuthIdentity.IsAllocated ? pinnedAuthIdentity.AddrOfPinnedObject() : IntPtr.Zero,
                    dwCapabilities = (uint)EOLE_AUTHENTICATION_CAPABILITIES.EOAC_NONE
                };

                var gcHandle = allocateAndStore(authInfo, ref pinnedAlloc);
                // cInfo itself stays a managed value passed by ref; only its auth pointer refers
                // to pinned memory.
                cInfo.pAuthInfo = gcHandle.AddrOfPinnedObject();
            }

            // The interface id is pinned as well because MULTI_QI holds it by address.
            var iunknownPtr = allocateAndStore(IID_IUnknown, ref pinnedAlloc);

            var qi = new MULTI_QI[1];
            qi[0].iid = iunknownPtr.AddrOfPinnedObject();
            qi[0].pItf = null;
            qi[0].hr = 0;

            try
            {
                // Null, empty or exactly "localhost" counts as local; the match is case-sensitive,
                // so "LOCALHOST" or "." are treated as remote.
                var isRemote = hostName is { Length: > 0 } and not "localhost";

                // For example, remote gives 0x1 | 0x10 = 0x11 and local gives 0x1 | 0x4 = 0x5.
                var clsctx = CLSCTX.CLSCTX_INPROC_SERVER
                             | (isRemote ? CLSCTX.CLSCTX_REMOTE_SERVER : CLSCTX.CLSCTX_LOCAL_SERVER);

                int hr = CoCreateInstanceEx(ref clsid, null, (uint)clsctx, ref cInfo, 1, qi);
                if (hr != 0)
                {
                    // A failing HRESULT becomes an exception so the catch below logs it and
                    // returns null.
                    Marshal.ThrowExceptionForHR(hr);
                }
            }
            catch (Exception ex)
            {
                Log(LogLevel.Critical, $"CoCreateInstanceEx failed!", ex);
                return default;
            }
            finally
            {
                // Runs on success and failure alike; after this the addresses stored in cInfo and
                // qi are no longer valid.
                pinnedAlloc.Where(h => h.IsAllocated).ToList().ForEach(h => { h.Free(); });
            }

            // The per-interface status is checked separately from the call's own result.
            if (qi[0].hr != 0)
            {
                Log(LogLevel.Critical, $"CoCreateInstanceEx hrResult error: 0x{qi[0].hr:X8}");
                return default;
            }

            if (qi[0].pItf == null)
            {
                Log(LogLevel.Critical, $"CoCreateInstanceEx pItf is null");
                return default;
            }

            T result;
            try
            {
                // An object that does not implement T yields null rather than an exception, and
                // its COM object is then released before null is returned.
                result = qi[0].pItf as T;
                if (result == null) Ole32.Marshal.FinalReleaseComObject(qi[0].pItf);
            }
            catch (Exception ex)
            {
                // If the cast throws, the COM object is released and null is returned after
                // logging.
                Ole32.Marshal.FinalReleaseComObject(qi[0].pItf);
                result = default(T);
                Log(LogLevel.Critical, $"CoCreateInstanceEx. Failed to cast to '{typeof(T)}'", ex);
            }

            return result;
        }

        /// <summary>
        ///     Converts a native array or structs into a .net List of structs
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pointer"></param>
        /// <param name="count"></param>
        /// <param name="deallocate"></param>
        /// <returns></returns>
        internal static List<T> UnpackStructs<T>(IntPtr pointer, int count, bool deallocate = true) where T : struct
        {
            // Reads count structs spaced by Marshal.SizeOf(T), e.g. three Guids at offsets 0, 16
            // and 32; ToList materializes them here, before any free below.
            List<T> ret = pointer != IntPtr.Zero && count > 0
                ? Enumerable.Range(0, count).Select(i => pointer + i * Marshal.SizeOf(typeof(T))).Select(ptr => (T)Marshal.PtrToStructure(ptr, typeof(T))).ToList()
                : new List<T>();

            // The block is freed whenever the pointer is non-zero, even when count is zero.
            if (deallocate && pointer != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(pointer);
            }

            return ret;
        }

        /// <summary>
        ///     Converts a native array of strings into a .net List of strings
        /// </summary>
        /// <param name="pointer"></param>
        /// <param name="count"></param>
        /// <param name="deallocate"></param>
        /// <returns></returns>
        internal static List<string> UnpackStrings(IntPtr pointer, int count, bool deallocate = true)
        {
            // Treats pointer as an array of count string pointers.
            var ret = new List<string>();

            // The outer array is read without freeing it so each string pointer can still be used.
            foreach (var ptr in UnpackStructs<IntPtr>(pointer, count, false))
            {
                ret.Add(Marshal.PtrToStringAuto(ptr));
                // With deallocate set, each string is freed after being copied, and then the array
                // itself.
                if (deallocate)
                {
                    Marshal.FreeCoTaskMem(ptr);
                }
            }

            if (deallocate)
            {
                Marshal.FreeCoTaskMem(pointer);
            }

            return ret;
        }

        /// <summary>
        /// Matches UnpackStructs and UnpackStrings so collect can unpack either kind of block.
        /// </summary>
        private delegate List<T> unpackDelegate<T>(IntPtr pointer, int count, bool deallocate);

        /// <summary>
        /// Matches the enumerator Next and RemoteNext methods: fill rgelt with up to celt items and
        /// report how many were written.
        /// </summary>
        private delegate void enumDelegate(int celt, IntPtr rgelt, out int pceltFetched);

        /// <summary>
        /// Drains an enumerator in batches of maxPackSize into one reused native block, unpacking
        /// each batch without freeing it. A short or empty batch stops the loop: with 23 items and
        /// a size of 10, fetches return 10, 10 and 3, and the third ends it.
        /// </summary>
        private static List<T> collect<T>(enumDelegate enumFunc, unpackDelegate<T> unpackFunc, bool isPtrsInPtr, int maxPackSize = 10)
        {
            var ret = new List<T>();

            // A null enumerator or a negative batch size returns an empty list without allocating.
            if (enumFunc == null || maxPackSize < 0)
            {
                return ret;
            }

            int fetchedCount;
            // Strings arrive as pointers, so isPtrsInPtr sizes each slot as IntPtr rather than T.
            var blockPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(isPtrsInPtr ? typeof(IntPtr) : typeof(T)) * maxPackSize);
            try
            {
                do
                {
                    enumFunc(maxPackSize, blockPtr, out fetchedCount);
                    // deallocate is false because the block is reused for the next batch and freed
                    // once in finally.
                    ret.AddRange(unpackFunc(blockPtr, fetchedCount, false));
                } while (fetchedCount != 0 && fetchedCount >= maxPackSize);
            }
            finally
            {
                Marshal.FreeCoTaskMem(blockPtr);
            }

            return ret;
        }

        /// <summary>
        ///     Converts a <see cref="IEnumString" /> into a .net List of string
        /// </summary>
        /// <param name="enumerator"></param>
        /// <param name="maxPackSize"></param>
        /// <returns></returns>
        internal static List<string> CollectStrings(IEnumString enumerator, int maxPackSize = 10)
        {
            // String results are pointers held in the block, hence isPtrsInPtr is true.
            return enumerator == null
                       ? new List<string>()
                       : collect(enumerator.RemoteNext, UnpackStrings, true, maxPackSize);
        }

        /// <summary>
        ///     Converts a <see cref="IOPCEnumGUID" /> into a .net List of Guids
        /// </summary>
        /// <param name="enumerator"></param>
        /// <param name="maxPackSize"></param>
        /// <returns></returns>
        private static List<Guid> collectGuids(IOPCEnumGUID enumerator, int maxPackSize = 10)
        {
            // Guids are stored inline, so each slot is Guid-sized.
            return enumerator == null
                       ? new List<Guid>()
                       : collect(enumerator.Next, UnpackStructs<Guid>, false, maxPackSize);
        }

        /// <summary>
        /// Converts size VARIANTs at pArray to objects, then frees the array block; a zero pointer
        /// or non-positive size returns an empty list and frees nothing.
        /// </summary>
        internal static List<object> GetVARIANTs(IntPtr pArray, int size)
        {
            if (pArray == IntPtr.Zero || size <= 0)
            {
                return new List<object>();
            }

            object[] ret = Marshal.GetObjectsForNativeVariants(pArray, size);
            Marshal.FreeCoTaskMem(pArray);

            return ret.ToList();
        }

        internal static Type GetType(short dataType)
        {
            // Unknown codes give typeof(void); VT_EMPTY is present but maps to null, so it returns
            // null. For example, 3 (VT_I4) gives int, and 0x2003 (VT_ARRAY | VT_I4) gives int[].
            return !_varSync.TryGetValue((VarEnum)dataType, out var ret) ? typeof(void) : ret;
        }

        /// <summary>
        /// Undefined ids map to PropertyIDs.UNKNOWN instead of an unnamed enum value.
        /// </summary>
        internal static PropertyIDs GetPropertyID(int propertyId)
        {
            return !Enum.IsDefined(typeof(PropertyIDs), propertyId)
                       ? PropertyIDs.UNKNOWN
                       : (PropertyIDs)propertyId;
        }

        /// <summary>
        /// Undefined codes map to Error.E_NOINFO.
        /// </summary>
        internal static Error GetError(int integerError)
        {
            return !Enum.IsDefined(typeof(Error), integerError) ? Error.E_NOINFO : (Error)integerError;
        }

        /// <summary>
        /// Names a class from the server list's details, preferring name, then pgi, and finally the
        /// class id in braced form such as {xxxxxxxx-xxxx-...}; any exception from the lookup is
        /// swallowed.
        /// </summary>
        internal static string CreateServerName(IOPCServerList2 serverList, Guid clsid)
        {
            try
            {
                serverList.GetClassDetails(ref clsid, out var name, out var pga, out var pgi);
                if (name != null)
                {
                    return name;
                }

                if (pgi != null)
                {
                    return pgi;
                }
            }
            catch
            {
                // ignore
            }

            return clsid.ToString("B");
        }

        /// <summary>
        /// spec tags every returned ServerInfo, while specs lists the category GUIDs to search. Any
        /// failure, including a null server list making the enumeration call throw, is logged and
        /// gives an empty list.
        /// </summary>
        internal static List<ServerInfo> GetAvailableServers(string host, NetworkCredential credentials, ServerInfo.Spec spec, params Guid[] specs)
        {
            IOPCServerList2 serverList = null;
            IOPCEnumGUID enumerator = null;
            try
            {
                serverList = CreateCOMInstance<IOPCServerList2>(SERVER_LIST_CLSID, host, credentials);
                // All specs are passed as the first category list, and an empty second list is
                // given.
                serverList.EnumClassesOfCategories(specs.Length, specs, 0, null, out enumerator);

                // Fetches class ids from the enumerator in batches of 10 per call.
                var clsids = collectGuids(enumerator, 10);
                var servers = new List<ServerInfo>();
                foreach (var clsid in clsids)
                {
                    // Each class is named with one more call on the same server list, so the list
                    // must stay alive until the loop ends.
                    servers.Add(new ServerInfo(clsid, host, CreateServerName(serverList, clsid), spec));
                }

                return servers;
            }
            catch (Exception ex)
            {
                Log(LogLevel.Critical, "Failed ot instantiate IOPCServerList2!", ex);
                return new List<ServerInfo>();
            }
            finally
            {
                // The enumerator is released first, then the list that produced it; either may be
                // null if creation failed.
                if (enumerator != null)
                {
                    Ole32.Marshal.ReleaseComObject(enumerator);
                }

                if (serverList != null)
                {
                    Ole32.Marshal.ReleaseComObject(serverList);
                }
            }
        }

        /// <summary>
        ///     Convert to proper data types when reading a sync read
        /// </summary>
        private static Dictionary<VarEnum, Type> _varSync = new()
        {
            { VarEnum.VT_EMPTY, null },
            { VarEnum.VT_I2, typeof(short) },
            { VarEnum.VT_I4, typeof(int) },
            { VarEnum.VT_R4, typeof(float) },
            { VarEnum.VT_R8, typeof(double) },
            { VarEnum.VT_CY, typeof(decimal) },
            { VarEnum.VT_DATE, typeof(DateTime) },
            { VarEnum.VT_BSTR, typeof(string) },
            { VarEnum.VT_BOOL, typeof(bool) },
            { VarEnum.VT_I1, typeof(sbyte) },
            { VarEnum.VT_UI1, typeof(byte) },
            { VarEnum.VT_UI2, typeof(ushort) },
            { VarEnum.VT_UI4, typeof(uint) },
            { VarEnum.VT_I8, typeof(long) },
            { VarEnum.VT_UI8, typeof(ulong) },
            { VarEnum.VT_ARRAY | VarEnum.VT_I2, typeof(short[]) },
            { VarEnum.VT_ARRAY | VarEnum.VT_I4, typeof(int[]) },
            { VarEnum.VT_ARRAY | VarEnum.VT_R4, typeof(float[]) },
            { VarEnum.VT_ARRAY | VarEnum.VT_R8, typeof(double[]) },
            { VarEnum.VT_ARRAY | VarEnum.VT_CY, typeof(decimal[]) },
            { VarEnum.VT_ARRAY | VarEnum.VT_DATE, typeof(DateTime[]) },
            { VarEnum.VT_ARRAY | VarEnum.VT_BSTR, typeof(string[]) },
            { VarEnum.VT_ARRAY | VarEnum.VT_BOOL, typeof(bool[]) },
            { VarEnum.VT_ARRAY | VarEnum.VT_VARIANT, typeof(object[]) },
            { VarEnum.VT_ARRAY | VarEnum.VT_I1, typeof(sbyte[]) },
            { VarEnum.VT_ARRAY | VarEnum.VT_UI1, typeof(byte[]) },
            { VarEnum.VT_ARRAY | VarEnum.VT_UI2, typeof(ushort[]) },
            { VarEnum.VT_ARRAY | VarEnum.VT_UI4, typeof(uint[]) },
            { VarEnum.VT_ARRAY | VarEnum.VT_I8, typeof(long[]) },
            { VarEnum.VT_ARRAY | VarEnum.VT_UI8, typeof(ulong[]) },
        };
    }
}
