/*
 * Points the Windows native DLL search path at a folder under the running assembly's directory
 * through SetDllDirectory, and returns that call's success flag.
 */
using System.IO;
using System.Reflection;

namespace SharpUtils
{
    internal static class DLLHelper
    {
        [System.Runtime.InteropServices.DllImport("Kernel32.dll", EntryPoint = "SetDllDirectory", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern bool setDllDirectory(string absolutePath);

        internal static bool AddDllRelativeDirectory(string relativePath)
        {
            // Each SetDllDirectory call replaces the directory set before it.
            return setDllDirectory(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + relativePath);
        }
    }
}
