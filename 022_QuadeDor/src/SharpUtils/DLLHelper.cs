/*
 * Adds a folder, relative to the folder of the assembly that holds this code, to the Windows DLL
 * search path through SetDllDirectory.
 */
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace SharpUtils
{
    //////////////////////////////////////////    
    //               КЛАССЫ
    //////////////////////////////////////////
    internal static class DLLHelper
    {
        /// <summary>
        /// Win32 SetDllDirectory returns false on failure; each call replaces the folder set by the
        /// previous call.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "SetDllDirectory", SetLastError = false, CharSet = CharSet.Unicode)]
        extern static bool setDllDirectory(string absolutePath);

        ////////////////////////////
        // Добавляет каталог с dll относительно каталога exe-файла
        ////////////////////////////
        internal static bool AddDllRelativeDirectory(in string relativePath)
        {
            string exePathDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The parts are joined with a backslash, so an empty relativePath gives the assembly
            // folder with a trailing backslash.
            return setDllDirectory(exePathDir + @"\" + relativePath);
        }
    } // class of DLLHelper
} // namespace SharpUtils
