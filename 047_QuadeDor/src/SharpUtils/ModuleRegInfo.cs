/*
 * Reads and writes string values in the local-machine registry under ITVRegInfo.ITVRegKey plus the
 * running assembly's file name without extension, so each module keeps its own subkey. Failures of
 * any kind are swallowed: reads fall back to the default, and writes report false.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using ITV.Misc;

namespace SharpUtils
{
    public class ModuleRegInfo
    {
        public static string GetValue(string name, string defaultValue)
        {
            string res = defaultValue;
            try
            {
                string path = Assembly.GetExecutingAssembly().Location;
                string moduleName = Path.GetFileNameWithoutExtension(path);
                // OpenSubKey gives null when the subkey is missing, which leaves the default in
                // res.
                using (RegistryKey sk = Registry.LocalMachine.OpenSubKey(ITVRegInfo.ITVRegKey + "\\" + moduleName))
                    if (sk != null)
                    {
                        res = sk.GetValue(name, defaultValue).ToString();
                        sk.Close();
                    }
            }
            catch (Exception)
            {
            }

            return res;
        }

        public static bool SetValue(string name, string newValue)
        {
            try
            {
                string path = Assembly.GetExecutingAssembly().Location;
                string moduleName = Path.GetFileNameWithoutExtension(path);
                // The subkey is opened writable but never created, so a missing subkey or a denied
                // write yields false rather than an exception.
                using (RegistryKey sk = Registry.LocalMachine.OpenSubKey(ITVRegInfo.ITVRegKey + "\\" + moduleName, true))
                    if (sk != null)
                    {
                        sk.SetValue(name, newValue);
                        sk.Close();
                        return true;
                    }
            }
            catch (Exception)
            {
            }

            return false;
        }
    }
}
