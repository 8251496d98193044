// Example: a controller link as a driver builds it: 018's MyServer accepts on 127.0.0.1 and a passive ConnThread
// stands in for the controller; an active ConnThread dials in with the same pre-shared key and sends two requests
// built by 044 (a door state and a card's rules). Usage: Example PORT LOCATION CARD.
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Text;
using System.Threading;
using Valnotra.ValnotraRun.Objects.Commands;
using Valnotra.ValnotraRun.Objects.ProtocolDataTypes;

static class Example
{
    static void Main(string[] args)
    {
        var key = Encoding.ASCII.GetBytes("0123456789abcdef");
        var received = new BlockingCollection<UalpApdu>();
        var connected = new CountdownEvent(1);
        ConnThread controller = null;
        MyServer.ServerNotification none = s => { };
        var server = new MyServer(IPAddress.Loopback, int.Parse(args[0]))
        {
            OnThreadStart = none, OnServerStartRequest = none, OnServerStopRequest = none, OnServerStopped = none,
            OnClientAccepted = (s, client) =>
            {
                controller = new ConnThread(key) { Client = client, OnRxApdu = (ct, a) => received.Add(a) };
                controller.Start(null);
            }
        };
        server.StartServer();
        Thread.Sleep(200); // the server's accept thread starts
        var driver = new ConnThread(key, "127.0.0.1", int.Parse(args[0])) { OnConnected = ct => connected.Signal() };
        driver.Start(null);
        Console.WriteLine("connected: " + connected.Wait(10000));
        var card = new identifier_t(identifier_t.QualifType.UNUM, args[2]);
        foreach (BaseCommand command in new BaseCommand[] { new SetPkdState(uint.Parse(args[1]), SetPkdState.AcpState.UnlockOnce, 1, card), new ReadIdentifierRules(card) })
        {
            var apdu = command.GetApdu();
            apdu.mid = driver.GenApduMid();
            driver.SendApdu(apdu);
            Console.WriteLine(command.GetType().Name + " -> controller got " + (received.TryTake(out var rx, 5000) ? rx.trt + "/" + rx.pno + " mid " + rx.mid + " " + rx.param.stringify(0) : "nothing"));
        }
        driver.Stop();
        controller?.Stop();
        server.StopServer();
    }
}
