// Example: the device SDK wrapper as a terminal driver calls it: initialize the SDK, connect one terminal by IP,
// lock a door and read the door states back. Usage: Example PORT DOOR (the terminal listens on 127.0.0.1:PORT).
using System;
using BS2Net;

static class Example
{
    static void Main(string[] args)
    {
        Console.WriteLine("Initialize: " + BS2NetConnection.Initialize());
        var conn = new BS2NetConnection();
        Console.WriteLine("ConnectDeviceViaIP: " + conn.ConnectDeviceViaIP("127.0.0.1", ushort.Parse(args[0])) + ", device " + conn.DeviceId);
        Console.WriteLine("LockDoor " + args[1] + ": " + conn.LockDoor(BS2NetDoorFlag.Operator, new BS2NetList<uint> { uint.Parse(args[1]) }));
        conn.GetAllDoorStatus(out var doors);
        foreach (var d in doors) Console.WriteLine("door " + d.Id + ": lock flags " + d.LockFlags + ", alarm flags " + d.AlarmFlags);
        conn.DisconnectDevice();
        BS2NetConnection.UnInitialize();
    }
}
