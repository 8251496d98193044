// Stand-in for COM activation (ole32 CoCreateInstanceEx with the system's class registration). There is no
// COM here: a "registered" class is a public class with a [Guid] in a loaded assembly; activation creates it.
// Only the local machine serves: any host other than none, "localhost" or 127.0.0.1 answers RPC_S_SERVER_UNAVAILABLE.
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Ole32
{
    public static class ComClasses
    {
        public const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);
        public const int RPC_S_SERVER_UNAVAILABLE = unchecked((int)0x800706BA);

        public static Type FromCLSID(Guid clsid) => AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
            .SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
            .FirstOrDefault(t => t.IsClass && !t.IsAbstract && t.GetCustomAttributes(typeof(GuidAttribute), false).Cast<GuidAttribute>().Any(g => new Guid(g.Value) == clsid));

        /// <summary>Creates the class on host; the HRESULT is returned, the object in obj.</summary>
        public static int CoCreateInstanceEx(Guid clsid, string host, out object obj)
        {
            obj = null;
            if (!string.IsNullOrEmpty(host) && host != "localhost" && host != "127.0.0.1") return RPC_S_SERVER_UNAVAILABLE;
            var type = FromCLSID(clsid);
            if (type == null) return REGDB_E_CLASSNOTREG;
            obj = Activator.CreateInstance(type);
            return 0;
        }
    }
}

namespace Ole32
{
    /// <summary>Stands in for the runtime's RCW release: a stand-in server object is a plain managed object, which holds no COM reference.</summary>
    public static class Marshal
    {
        public static int ReleaseComObject(object o) => System.Runtime.InteropServices.Marshal.IsComObject(o) ? System.Runtime.InteropServices.Marshal.ReleaseComObject(o) : 0;
        public static int FinalReleaseComObject(object o) => System.Runtime.InteropServices.Marshal.IsComObject(o) ? System.Runtime.InteropServices.Marshal.FinalReleaseComObject(o) : 0;
    }
}
