// Example: a CAMS client as a caller writes it, a subclass of Cams3SdkBase. The server is the stand-in's,
// named in SDK/SdkLocalConfig.xml; it holds no licence, so the client reports the refusal and its queries stay closed.
using System;
using System.Threading;
using Rennovio.Cams.Sdk;
using Rennovio.Client.Core.Communications;

class Example : Cams3SdkBase
{
    public override void LicenceError(string message) => Console.WriteLine("LicenceError: " + message);
    public override void ConnectionStatusEx(bool connected, string server) => Console.WriteLine($"ConnectionStatusEx: {connected} {server}");

    static void Main(string[] args)
    {
        var server = new CamsServer("cams");
        server.AddController(1, "North fence").AddSensor(11, 1, "S1");
        var client = new Example();
        Thread.Sleep(1000);
        Console.WriteLine("HasLicenceError: " + client.HasLicenceError + " (" + client.LicenceErrorMessage + ")");
        Console.WriteLine("GetControllers: " + (client.GetControllers()?.Count.ToString() ?? "null"));
        client.Disconnect();
    }
}
