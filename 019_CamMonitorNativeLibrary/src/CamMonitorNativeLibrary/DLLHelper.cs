/*
 * Builds readable version strings of the form "File: name Version number: version" for modules
 * loaded in the current process, returning a "cant get versionInfo" message instead of throwing
 * when lookup fails. GetDllVersion finds the module's path through Win32 GetModuleHandle and
 * GetModuleFileName, while GetNetDllVersion scans the process's module list. Both format their
 * result through GetMduleVersion, which prefers the file description over the given name.
 */
using System;
using System.Diagnostics;
using System.Text;

using System.Runtime.InteropServices;

namespace CamMonitorNativeLibrary
{
    class DllHelper
    {
        /// <summary>
        /// Any failure, including a module that is not loaded, becomes the fallback text.
        /// </summary>
        public static string GetDllVersion(string filename)
        {
            try
            {
                var path = GetDllPath(filename);
                var myFileVersionInfo = FileVersionInfo.GetVersionInfo(path);
                return GetMduleVersion(myFileVersionInfo, filename);
            }
            catch (Exception)
            {
                return string.Format("cant get versionInfo for file {0}", filename);
            }
        }
        private static string GetMduleVersion(FileVersionInfo myFileVersionInfo, string filename)
        {
            var name = SelectName(myFileVersionInfo, filename);
            var version = myFileVersionInfo.FileVersion;
            return "File: " + name + " Version number: " + version;
        }
        /// <summary>
        /// A module matches on its exact full path or a case-insensitive file name; the first match
        /// wins, and no match gives the fallback text.
        /// </summary>
        public static string GetNetDllVersion(string filename)
        {
            var currentProcess = Process.GetCurrentProcess();
            foreach (ProcessModule module in currentProcess.Modules)
            {
                if (module.FileName == filename
                    || string.Equals(System.IO.Path.GetFileName(module.FileName), filename, StringComparison.OrdinalIgnoreCase))
                {
                    return GetMduleVersion(module.FileVersionInfo, filename);
                }
            }
            return string.Format("cant get versionInfo for file {0}", filename);
        }

        private static string SelectName(FileVersionInfo myFileVersionInfo, string filename)
        {
            if (string.IsNullOrEmpty(myFileVersionInfo.FileDescription))
                return filename;
            else
                return myFileVersionInfo.FileDescription;
        }

        /// <summary>
        /// GetModuleHandle finds only modules already loaded in this process and does not load one;
        /// a zero handle throws, which GetDllVersion turns into its fallback text.
        /// </summary>
        private static string GetDllPath(string filename)
        {
            //initialize:
            const int MAX_PATH = 260;
            var sb = new StringBuilder(MAX_PATH);
            //get handle:
            var hModule = GetModuleHandle(filename);
            if (hModule == IntPtr.Zero)
            {
              throw new Exception(string.Format("cant get module {0}", filename));
            }
            //get path and write it to StringBuilder:
            GetModuleFileName(hModule, sb, sb.Capacity); 
            //return path:
            return sb.ToString();
        }
      [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
      static extern IntPtr GetModuleHandle(string lpModuleName);
      [DllImport("kernel32.dll", SetLastError = true)]
      static extern uint GetModuleFileName([In] IntPtr hModule, [Out] StringBuilder lpFilename, [In][MarshalAs(UnmanagedType.U4)] int nSize);
    }
}
