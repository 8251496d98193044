/*
 * Reads settings from the Windows registry under the Intellect key and its ngi subkey, holding no
 * state. Each method passes an empty string as the default and turns a null result (key absent)
 * into an empty string, so callers never receive null.
 */
using Microsoft.Win32;
using System;
using System.Globalization;

namespace SharpUtils
{
    public static class IntellectRegistry
    {
        public const string REG_INTELLECT_PATH = @"HKEY_LOCAL_MACHINE\Software\ITV\Intellect";
        public const string REG_INTELLECT_INSTALL_PATH_KEY = "InstallPath";
        public const string REG_LANGUAGE_KEY = "Language";
        public const string REG_DEBUG_KEY = "Debug";

        public const string REG_NGI_PATH = @"HKEY_LOCAL_MACHINE\Software\ITV\Intellect\ngi";
        public const string REG_VERSION_KEY = "InstallVersion";

        public static string GetLanguageName()
        {
            var lcidHexString = (Registry.GetValue(REG_INTELLECT_PATH, REG_LANGUAGE_KEY, String.Empty) ?? String.Empty).ToString();

            int lcid;
            // The text is parsed as hex after any "0x" is removed, e.g. "0x0409" becomes "0409",
            // which is 1033, giving "en"; non-hex or missing text returns an empty string.
            if (Int32.TryParse(lcidHexString.Replace("0x", String.Empty), NumberStyles.HexNumber, null, out lcid))
            {
                var culture = new CultureInfo(lcid);
                return culture.TwoLetterISOLanguageName;
            }

            return String.Empty;
        }

        public static bool IsInDebugMode()
        {
            var debugMode = (Registry.GetValue(REG_INTELLECT_PATH, REG_DEBUG_KEY, String.Empty) ?? String.Empty).ToString();

            int enabled;
            // Only a decimal integer above zero enables debug mode; empty, non-numeric, zero or
            // negative values give false.
            return Int32.TryParse(debugMode, out enabled) && enabled > 0;
        }

        public static string GetVersion()
        {
            return (Registry.GetValue(REG_NGI_PATH, REG_VERSION_KEY, String.Empty) ?? String.Empty).ToString();
        }

        public static string GetInstallPath()
        {
            return (Registry.GetValue(REG_INTELLECT_PATH, REG_INTELLECT_INSTALL_PATH_KEY, String.Empty) ?? String.Empty).ToString();
        }
    }
}
