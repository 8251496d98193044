/*
 * Reads and writes string settings under HKEY_LOCAL_MACHINE in the subkey ITVRegInfo.ITVRegKey
 * plus the file name of the assembly that holds this code. Both methods open the key again on
 * every call and hide every exception.
 */
using ITV.Misc;
using System.IO;
using System.Reflection;

namespace SharpUtils
{
    //////////////////////////////////////////    
    //               КЛАССЫ
    //////////////////////////////////////////
    public class ModuleRegInfo
    {
        ////////////////////////////
        // Читает значение из реестра
        ////////////////////////////
        public static string GetValue(string name, string defaultValue)
        {
            // The default is returned whenever the key is missing or any step throws.
            string resultData = defaultValue;
            try
            {
            string exeFile = Assembly.GetExecutingAssembly().Location;
            string moduleName = Path.GetFileNameWithoutExtension(exeFile);
            // The key is opened read-only; for a module "tool.exe" the subkey is ITVRegKey plus
            // "\tool".
            using (var moduleRegistryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey($"{ITVRegInfo.ITVRegKey}\\{moduleName}"))
            {
            if (moduleRegistryKey != null)
            {
                // ToString turns a non-string value into text, so a DWORD of 5 comes back as "5".
                resultData = moduleRegistryKey.GetValue(name, defaultValue).ToString();
                moduleRegistryKey.Close();
            }
            }
            }
            catch (System.Exception){}
            return resultData;
        }

        ////////////////////////////
        // Устанавливает параметр в используемом хранилище настроек у системы
        ////////////////////////////
        public static bool SetValue(string name, string newValue)
        {
            try
            {
            string exeFile = Assembly.GetExecutingAssembly().Location;
            string moduleName = Path.GetFileNameWithoutExtension(exeFile);
            // Opened for writing; OpenSubKey does not create the key, so a missing key gives null
            // and the method returns false.
            using (var moduleRegistryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey($"{ITVRegInfo.ITVRegKey}\\{moduleName}", true))
            {
            if (moduleRegistryKey != null)
            {
                // A string argument is stored as a REG_SZ value, even if the value had another
                // type before.
                moduleRegistryKey.SetValue(name, newValue);
                moduleRegistryKey.Close();
                return true;
            }
            }
            }
            catch (System.Exception){}
            return false;
        }
    } // class ModuleRegInfo
} // namespace SharpUtils
