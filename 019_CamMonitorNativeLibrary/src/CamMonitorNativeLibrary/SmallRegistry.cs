/*
 * Reads one string value from the registry under a fixed product key in the 32-bit view. It tries
 * HKEY_LOCAL_MACHINE first and falls back to HKEY_CURRENT_USER, and returns the supplied default
 * when neither has the value or access fails.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;
namespace CamMonitorNativeLibrary
{
    class SmallRegistry
    {
        /// <summary>
        /// Rejects both null and empty strings with ArgumentNullException.
        /// </summary>
        private static string CheckString(string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException();
            }
            return value;
        }

        public static string GetValue(string keyName, string defaultValue)
        {
            // Opens the fixed key read-only; only the value name and the default vary.
            return GetValueUsingFullPath("SOFTWARE\\DRAREREX\\Intellect", keyName, defaultValue, false);
        }

        /// <summary>
        /// Registry32 is the default view, so on a 64-bit system the redirected 32-bit branch is
        /// read.
        /// </summary>
        private static string GetValueUsingFullPath(string keyPath, string keyName, string defaultValue, bool openWrittable = true, RegistryView regPlatform = RegistryView.Registry32)
        {
            bool found = false;
            CheckString(keyPath);
            string res = defaultValue;

            try
            {
                using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, regPlatform).OpenSubKey(keyPath, openWrittable))
                {
                    if (localKey != null)
                    {
                        var val = localKey.GetValue(keyName);
                        res = (val == null) ? defaultValue : val.ToString();
                        // A missing value leaves found false even though the key opened, so the
                        // lookup moves on to HKEY_CURRENT_USER.
                        found = val != null;
                        localKey.Close();
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (System.Security.SecurityException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }

            // Reached when the machine key is missing, lacks the value or throws one of the three
            // caught exceptions. For example, if the value is absent under LocalMachine but is 42
            // under CurrentUser, the method returns "42".
            if (!found)
            {
                try
                {
                    using (RegistryKey currentKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, regPlatform).OpenSubKey(keyPath, openWrittable))
                    {
                        if (currentKey != null)
                        {
                            // Here the default is passed to the registry call itself, so a missing
                            // value yields defaultValue through the same path.
                            var val = currentKey.GetValue(keyName, defaultValue);
                            res = (val == null) ? null : val.ToString();
                            currentKey.Close();
                        }
                    }
                }
                catch (IOException)
                {
                }
                catch (System.Security.SecurityException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
            return res;
        }
    }
}
