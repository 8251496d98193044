using System.Net;
using System.Runtime.InteropServices;
using WellaTo.NativeComn;
using FenbeRen.Objects;
using FenbeRen.Misc;
using NativeAe = WellaTo.NativeAe;
using NativeDa = WellaTo.NativeDa;

namespace FenbeRen;

/// <summary>
///     Server factory. Used to instantiate <see cref="IServerAe" /> and <see cref="IServerDa" />
///     objects.
/// </summary>
public static class Factory
{
    /// <summary>
    /// These category ids are passed to the server list when enumerating. A DA lookup passes all
    /// three, so a server registered under any one of them is found.
    /// </summary>
    private static readonly Guid SPEC_COM_DA_10_GUID = new Guid("63D5F430-CFE4-11d1-B2C8-0060083BA1FB");
    private static readonly Guid SPEC_COM_DA_20_GUID = new Guid("63D5F432-CFE4-11d1-B2C8-0060083BA1FB");
    private static readonly Guid SPEC_COM_DA_30_GUID = new Guid("CC603642-66D7-48f1-B69A-B625E73652D7");
    private static readonly Guid SPEC_COM_AE_10_GUID = new Guid("58E13251-AC87-11d1-84D5-00608CB8A7E9");

    /// <summary>
    ///     Returns list of DA servers available on host machine
    /// </summary>
    /// <param name="host"></param>
    /// <param name="credentials"></param>
    public static List<ServerInfo> GetAvailableDaServers(string host, NetworkCredential credentials)
    {
        return Utils.GetAvailableServers(host, credentials, ServerInfo.Spec.da, SPEC_COM_DA_10_GUID, SPEC_COM_DA_20_GUID, SPEC_COM_DA_30_GUID);
    }

    /// <summary>
    ///     Returns list of AE servers available on host machine
    /// </summary>
    /// <param name="host"></param>
    /// <param name="credentials"></param>
    public static List<ServerInfo> GetAvailableAeServers(string host, NetworkCredential credentials)
    {
        return Utils.GetAvailableServers(host, credentials, ServerInfo.Spec.ae, SPEC_COM_AE_10_GUID);
    }

    /// <summary>
    ///     Instantiate <see cref="IServerAe" /> from a specific machine.
    /// </summary>
    /// <param name="clsid">The server class id.</param>
    /// <param name="hostName">Host name. If null uses current machine.</param>
    /// <param name="credential">If host name is not null, will use specified credential to instantiate object remotely.</param>
    public static IServerAe CreateAEServer(Guid clsid, string hostName, NetworkCredential credential)
    {
        // The server list is only used for the display name, but if it cannot be created no server
        // is created either and null is returned.
        IOPCServerList2 serverList = Utils.CreateCOMInstance<IOPCServerList2>(Utils.SERVER_LIST_CLSID, hostName, credential);
        if (serverList == null)
        {
            return null;
        }

        // This tag is passed to ServerAe to record which interface was obtained: ES2 for the newer
        // one, ES1 after the fallback below.
        var implInfo = "ES2";

        // CreateCOMInstance returns null when the object lacks the requested interface, so a null
        // here triggers a second activation asking for the older interface.
        NativeAe.IOPCEventServer server = Utils.CreateCOMInstance<NativeAe.IOPCEventServer2>(clsid, hostName, credential);

        if (server == null)
        {
            implInfo = "ES1";
            server = Utils.CreateCOMInstance<NativeAe.IOPCEventServer>(clsid, hostName, credential);
        }

        if (server != null)
        {
            return new ServerAe(server, new ServerInfo(clsid, hostName, Utils.CreateServerName(serverList, clsid), ServerInfo.Spec.ae), implInfo);
        }

        return null;
    }

    /// <summary>
    ///     Instantiate <see cref="IServerDa" /> from a specific machine.
    /// </summary>
    /// <param name="clsid">The server class id.</param>
    /// <param name="hostName">Host name. If null uses current machine.</param>
    /// <param name="credential">If host name is not null, will use specified credential to instantiate object remotely.</param>
    public static IServerDa CreateDAServer(Guid clsid, string hostName, NetworkCredential credential)
    {
        IOPCServerList2 serverList = Utils.CreateCOMInstance<IOPCServerList2>(Utils.SERVER_LIST_CLSID, hostName, credential);
        if (serverList == null)
        {
            return null;
        }

        // Activation and cast failures are logged inside CreateCOMInstance and reach this point
        // only as null.
        NativeDa.IOPCServer server = Utils.CreateCOMInstance<NativeDa.IOPCServer>(clsid, hostName, credential);
        if (server != null)
        {
            return new ServerDa(server, new ServerInfo(clsid, hostName, Utils.CreateServerName(serverList, clsid), ServerInfo.Spec.da));
        }

        return null;
    }
}
