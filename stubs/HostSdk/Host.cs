// Stand-in for the rest of the host platform SDK (ITV.*) that the parts use: localizer, XML settings
// serializer, registry info, install folders, event names, and the namespaces that are only imported.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace ITV.LocalizationForm
{
    /// <summary>Holds the resource classes of a module and puts them in the UI culture.</summary>
    public class UILocalizer
    {
        private static readonly UILocalizer _instance = new UILocalizer();
        private readonly Dictionary<Type, ResourceManager> _managers = new Dictionary<Type, ResourceManager>();

        public static UILocalizer Get() { return _instance; }

        public void LocalizeResource(Type resourcesClass)
        {
            PropertyInfo culture = resourcesClass.GetProperty("Culture", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (culture != null && culture.CanWrite) culture.SetValue(null, CultureInfo.CurrentUICulture, null);
            GetResourceManager(resourcesClass);
        }

        public ResourceManager GetResourceManager(Type resourcesClass)
        {
            lock (_managers)
            {
                ResourceManager manager;
                if (!_managers.TryGetValue(resourcesClass, out manager))
                {
                    PropertyInfo property = resourcesClass.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                    manager = property != null ? (ResourceManager)property.GetValue(null, null) : new ResourceManager(resourcesClass);
                    _managers[resourcesClass] = manager;
                }
                return manager;
            }
        }
    }
}

namespace ITV.Misc
{
    public class ContainingEventArgs<T> : EventArgs
    {
        public ContainingEventArgs(T data) { Data = data; }
        public T Data { get; private set; }
    }

    /// <summary>The host's registry branch (HKLM), where modules keep their settings.</summary>
    public static class ITVRegInfo
    {
        public static string ITVRegKey { get { return @"SOFTWARE\ITV\INTELLECT"; } }

        public static string GetValue(string name, string defaultValue)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ITVRegKey))
                return key == null ? defaultValue : Convert.ToString(key.GetValue(name, defaultValue));
        }

        public static void SetValue(string name, string value, bool expand, string subKey)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(string.IsNullOrEmpty(subKey) ? ITVRegKey : ITVRegKey + "\\" + subKey))
                key.SetValue(name, value, expand ? RegistryValueKind.ExpandString : RegistryValueKind.String);
        }
    }

    /// <summary>The same install folders, reached as AppSetting.IntellectRoot.</summary>
    public static class AppSetting
    {
        public static class IntellectRoot
        {
            public static string Root { get { return ITV.AppSetting.IntellectRoot.Root; } }
            public static string Modules32 { get { return ITV.AppSetting.IntellectRoot.Modules32; } }
        }
    }
}

namespace ITV.AppSetting
{
    /// <summary>The host's install folder: the INTELLECT_ROOT variable, else the program's own folder.</summary>
    public static class IntellectRoot
    {
        public static string Root
        {
            get { return Environment.GetEnvironmentVariable("INTELLECT_ROOT") ?? AppDomain.CurrentDomain.BaseDirectory; }
        }

        public static string Modules32 { get { return Path.Combine(Root, "Modules"); } }
    }
}

namespace ITV.Serialization
{
    /// <summary>Reads and writes a settings object as XML text.</summary>
    public class XmlStringSerializer<T> where T : class
    {
        private readonly string _xml;

        public event EventHandler<ITV.Misc.ContainingEventArgs<Exception>> OnError;

        public XmlStringSerializer(string xml) { _xml = xml; }

        public T Deserialize()
        {
            try
            {
                using (StringReader reader = new StringReader(_xml ?? string.Empty))
                    return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
            catch (Exception e)
            {
                OnError?.Invoke(this, new ITV.Misc.ContainingEventArgs<Exception>(e.InnerException ?? e));
                return null;
            }
        }

        public static string ToXML(T value)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                return writer.ToString();
            }
        }
    }
}

namespace ITV.Intellect.SDK
{
    public static class IntellectEventType
    {
        public const string ACCESS_DENIED = "ACCESS_DENIED";
        public const string ACCESS_IN = "ACCESS_IN";
        public const string ACCESS_NOENTER = "ACCESS_NOENTER";
        public const string ACCESS_GRANTED = "ACCESS_GRANTED";
        public const string OPENED = "OPENED";
        public const string CLOSED = "CLOSED";
        public const string EXECUTED = "EXECUTED";
    }
}

// Namespaces the parts import but take nothing from.
namespace ITV
{
    internal static class Imported { }

    /// <summary>Day bits of a time-zone interval: Monday (bit 0) to Sunday (bit 6), and holidays (bit 7).</summary>
    [Flags]
    public enum Weekdays { Mon = 1, Tues = 2, Wed = 4, Thurs = 8, Fri = 16, Sat = 32, Sun = 64, Holiday = 128 }
}
namespace ITV.Log { internal static class Imported { } }
namespace ITV.Logger { internal static class Imported { } }
namespace ITV.Internals { internal static class Imported { } }
namespace ITV.Services.Temp { internal static class Imported { } }
namespace ITV.Services.Common { internal static class Imported { } }
namespace ITV.Shared { internal static class Imported { } }
namespace ITV.Extensions { internal static class Imported { } }
namespace ITV.Misc.Utils { internal static class Imported { } }
namespace ITV.Security { internal static class Imported { } }
namespace ITV.DB { internal static class Imported { } }
namespace ITV.DBase { internal static class Imported { } }
namespace ITV.AplApi { internal static class Imported { } }
namespace ITV.TKN.SP { internal static class Imported { } }
namespace ITV.COD { internal static class Imported { } }
namespace ITV.Forms { internal static class Imported { } }
namespace ITV.Salto { internal static class Imported { } }
namespace INTELLECT.Logging { internal static class Imported { } }
namespace ITVDBManager { internal static class Imported { } }
