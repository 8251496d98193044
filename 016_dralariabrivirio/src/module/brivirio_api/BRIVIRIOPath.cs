/*
 * Reads installation settings from the registry under the local machine hive. The first of two
 * product keys that holds an InstallVersion value is used. Each public getter reopens that key
 * through getValue, reads one named value and converts it. The caller's default is returned when
 * neither key qualifies or the value is absent.
 */
using Microsoft.Win32;
using System.Globalization;

namespace dralaria.brivirio.module.brivirio_api;

internal static class BRIVIRIOPath
{
    /// <summary>
    /// Any exception while opening or reading is swallowed and the next key is tried. A missing
    /// second key makes the null-forgiving read throw inside its try, so the method returns null.
    /// </summary>
    private static RegistryKey getKey()
    {
        try
        {
            var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\AxxonSoft\PSIM");
            if (key is not null)
            {
                var val = key.GetValue("InstallVersion");
                if (val is not null) return key;
            }
        }
        catch { }
        try
        {
            var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\ITV\INTELLECT");
            var val = key!.GetValue("InstallVersion");
            if (val is not null) return key;
        }
        catch { }
        return null;
    }

    /// <summary>
    /// The key is looked up again on every call. func runs only on a non-null value.
    /// </summary>
    private static T getValue<T>(string name, T def, Func<object, T> func)
    {
        var key = getKey();
        if (key is null) return def;

        var val = key.GetValue(name);
        if (val is not null) return func(val);

        return def;
    }

    public static string GetRoot() => getValue("InstallPath", "", x => x.ToString() ?? "");
    public static string GetDebug() => getValue("Debug", "", x => x.ToString() ?? "");
    public static string GetModules() => Path.Combine(getValue("InstallPath", "", x => x.ToString() ?? ""), "Modules");
    public static string GetPersonPhotoFolder() => Path.Combine(getValue("InstallPath", "", x => x.ToString() ?? ""), "Bmp", "Person");
    public static CultureInfo GetCulture() => getValue(
        "Language",
        CultureInfo.InvariantCulture,
        x =>
        {
            var val = x.ToString();
            // Skips the first two characters and parses the rest as a hex culture identifier, so
            // "0x0409" gives 1033.
            return CultureInfo.GetCultureInfo(int.Parse(val[2..val.Length]
                                  , NumberStyles.HexNumber));
        });
    public static string GetVersion() => getValue("InstallVersion", "", x => x.ToString() ?? "");
}
