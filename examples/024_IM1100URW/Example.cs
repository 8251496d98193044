// Example: a batch on the IM-1100U reader/writer as a caller runs it: select the card, log in to sector 1, write
// block 5 and read it back. The card on the reader is the stand-in's (stubs/WCLHidDevice). Usage: Example UIDHEX KEYHEX DATA.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using IM1100URW;
using WCLHidDevice.HID;

static class Example
{
    static void Main(string[] args)
    {
        Im1100UReader.Card = new MifareCard(Enumerable.Range(0, args[0].Length / 2).Select(i => Convert.ToByte(args[0].Substring(2 * i, 2), 16)).ToArray());
        var jobs = new List<Job> {
            new Job { functionType = "SelectCard" },
            new Job { functionType = "LoginKey", sectorNo = 1, keyType = "AA", keyValue = args[1] },
            new Job { functionType = "WriteBlock", blockNo = 5, blockValue = Encoding.ASCII.GetBytes(args[2]) },
            new Job { functionType = "ReadBlock", blockNo = 5 } };
        var device = new IM1100UDevice("", jobs);
        var done = new ManualResetEvent(false);
        device.DLSyncCompleted += (s, e) => done.Set();
        device.DLSyncAsync();
        done.WaitOne(10000);
        foreach (var j in jobs)
            Console.WriteLine($"{j.functionType}: {j.status} {j.Info.Trim()} uid={j.uid} read={Encoding.ASCII.GetString(j.retblockValue).Trim('\0')}");
    }
}
