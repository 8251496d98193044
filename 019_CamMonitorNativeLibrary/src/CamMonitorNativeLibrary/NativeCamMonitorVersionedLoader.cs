/*
 * Binds the CamMonitor_get_SDK export from an already loaded library and uses it to fill a
 * function table. GetSDK first asks for the newest table layout, accepting versions 1 to 3. If the
 * native side answers -2, it retries with the version 1 structure size and a maximum version of 1.
 * The table that results is wrapped in NativeCamMonitorTopVersion. The bound export is cached in a
 * static field on the first call with a non-zero handle, and every later call reuses it, whatever
 * handle is passed.
 */
using CSharpMisc.Misc;
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

namespace CamMonitorNativeLibrary
{
    /// <summary>
    /// Holds the library manager and the single export delegate; the attributes name the export
    /// that the field is bound to.
    /// </summary>
    class NativeCamMonitorVersionedSdk : IDisposable
    {
        [DllHolder()]
        public DllManager DllManager = null;

        [DllProc(Name = "CamMonitor_get_SDK")]
        public CamMonitorGetSDKFuncT CamMonitorGetSDK = null;

        /// <summary>
        /// Fills the structure at sdkStruct, whose byte size is given, and returns 0 on success;
        /// GetSDK also treats -2 as a distinct case.
        /// </summary>
        public delegate long CamMonitorGetSDKFuncT(IntPtr sdkStruct, long sizeOfStruct, long versionMin, long versionMax);

        #region IDisposable Support
        /// <summary>
        /// Clears the delegate before disposing the manager, so the export cannot be reached
        /// through this object afterwards.
        /// </summary>
        public void Dispose()
        {
            CamMonitorGetSDK = null;
            DllManager.Dispose();
        }
        #endregion
    }

    class NativeCamMonitorVersionedLoader
    {
        public class CamMonitorGetSDKException : Exception
        {
            public CamMonitorGetSDKException() : base() { }
            public CamMonitorGetSDKException(string message) : base(message) { }
            public CamMonitorGetSDKException(string message, Exception innerException) : base(message, innerException) { }
        }

        public class CamMonitorVersionNotImplementedException : Exception
        {
            public CamMonitorVersionNotImplementedException() : base() { }
            public CamMonitorVersionNotImplementedException(string message) : base(message) { }
            public CamMonitorVersionNotImplementedException(string message, Exception innerException) : base(message, innerException) { }
        }

        const long MinSDKVersion = 1;
        const long MaxSDKVersion = 3;
        /// <summary>
        /// Shared by GetSDK and IsAvailable; it stays null until loadSdk runs with a non-zero
        /// handle.
        /// </summary>
        static NativeCamMonitorVersionedSdk g_sdk;

        /// <summary>
        /// Requires that loadSdk has bound g_sdk, either now or in an earlier call; with a zero
        /// handle and nothing cached, the call through g_sdk fails.
        /// </summary>
        public static INativeCamMonitor GetSDK(IntPtr dllHandle)
        {
            loadSdk(dllHandle);

            // Сначала пробуем выбрать самую свежую версию SDK
            var newSdk = new CamMonitorSDKV3();
            var sizeOfStruct = Marshal.SizeOf(newSdk);
            var tmpStruct = Marshal.AllocHGlobal(sizeOfStruct);
            long err = 0;
            var fallback = false;
            try
            {
                Marshal.StructureToPtr(newSdk, tmpStruct, false);
                // The structure size doubles as the layout selector, so the V3 size together with
                // the range 1 to 3 requests the newest table.
                err = g_sdk.CamMonitorGetSDK(tmpStruct, sizeOfStruct, MinSDKVersion, MaxSDKVersion);
                if (err == 0)
                {
                    Marshal.PtrToStructure(tmpStruct, newSdk);
                }
                else if (err == -2)
                {
                    // В SDK нет версии с номером равным размеру структуры -> работаем со старой SDK
                    var oldSdkStructSize = Marshal.SizeOf(new CamMonitorSDKV1());
                    // The retry buffer is as large as the V3 structure and is filled from newSdk,
                    // but only the V1 size is reported to the native side, so it writes at most
                    // the V1 portion.
                    var tmpStructOld = Marshal.AllocHGlobal(sizeOfStruct);
                    try
                    {
                        Marshal.StructureToPtr(newSdk, tmpStructOld, false);
                        err = g_sdk.CamMonitorGetSDK(tmpStructOld, oldSdkStructSize, MinSDKVersion, 1 /*самая последняя версия*/);
                        if (err == 0)
                        {
                            fallback = true;
                            Marshal.PtrToStructure(tmpStructOld, newSdk);
                        }
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(tmpStructOld);
                    }
                }
            }
            finally
            {
                Marshal.FreeHGlobal(tmpStruct);
            }
            // Any non-zero code left after both attempts becomes an exception, including -2 when
            // the retry also fails.
            if (err != 0)
            {
                throw new CamMonitorGetSDKException(string.Format("CamMonitor SDK with min version of {0} and max version of ${1} could not be retrieved. Error code: {2}.", MinSDKVersion, MaxSDKVersion, err));
            }

            // A table obtained through the fallback is accepted whatever its m_sdkVersion;
            // otherwise the version must be at least MinSDKVersion.
            if (newSdk.m_sdkVersion >= MinSDKVersion || fallback)
            {
                return new NativeCamMonitorTopVersion(new CamMonitorImportedSDK(newSdk));
            }
            else
            {
                throw new CamMonitorVersionNotImplementedException(string.Format("CamMonitor SDK with version {0} is not implemented.", newSdk.m_sdkVersion));
            }
        }

        public static bool IsAvailable(IntPtr dllHandle)
        {
            loadSdk(dllHandle);
            // Returns true only once the export has been resolved; a zero handle with nothing
            // cached gives false.
            return g_sdk != null && g_sdk.CamMonitorGetSDK != null;
        }

        private static void loadSdk(IntPtr dllHandle)
        {
            // Loads only once; later calls, even with a different handle, keep the first result.
            if (dllHandle != IntPtr.Zero && g_sdk == null)
            {
                g_sdk = DllManager.LoadSdk(new NativeCamMonitorVersionedSdk(), new DllManager(dllHandle));
            }
        }
    }
}
