/*
 * Reads install settings once, from config.xml in the entry assembly's folder, so TryLoadNativeLib
 * can locate the native modules folder.
 */
using System.IO;

using System.Xml.Serialization;
using System.Reflection;

namespace CamMonitorNativeLibrary
{
    public class ModulePathFinder
    {
        public class Settings
        {
            public string InstallPath = "";
        }

        public static readonly Settings RootSettings = new Settings();

        /// <summary>
        /// Any failure, such as a missing file or malformed XML, leaves the default Settings, whose
        /// empty InstallPath sends TryLoadNativeLib to the registry route.
        /// </summary>
        static ModulePathFinder()
        {
            try
            {
                var configPath = ExeFileLocation + "\\config.xml";
                XmlSerializer reader =
                    new XmlSerializer(typeof(Settings));

                using (Stream file = new FileStream(configPath, FileMode.Open, FileAccess.Read))
                {
                    RootSettings = (Settings)reader.Deserialize(file);
                }
            }
            catch
            {
            }
        }

        public static string ExeFileLocation
        {
            get
            {
                var assemlyLoc = System.Reflection.Assembly.GetEntryAssembly().Location;
                // The parent of the assembly file is the folder that contains it.
                return new DirectoryInfo(assemlyLoc).Parent.FullName;
            }
        }
    }
}
