// Example: an OPC DA client as a caller uses 014: list the DA servers from FenbeRen.Factory, connect to one,
// browse its items and read them through a group. Usage: Example ITEM=VALUE... (values the stand-in server is given).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using FenbeRen;
using FenbeRen.Misc;
using OpcServer;

static class Example
{
    sealed class Item : IItemDa
    {
        public string ItemID { get; set; }
        public void OnDataChanged(ValueData data) { }
    }

    static void Main(string[] args)
    {
        foreach (var a in args) AddressSpace.Set(a.Split('=')[0], double.Parse(a.Split('=')[1]));
        var servers = Factory.GetAvailableDaServers(null, null);
        foreach (var s in servers) Console.WriteLine("DA server: " + s.Name + " " + s.ClsId);
        using (var server = Factory.CreateDAServer(servers[0].ClsId, null, null))
        {
            Console.WriteLine("Status: " + server.GetStatus().VendorInfo);
            var root = args[0].Split('.')[0];
            foreach (var e in server.Browse(root)) Console.WriteLine("Browse " + root + ": " + e.ItemID);
            var group = server.CreateGroup("example", 1000);
            var items = args.Select(a => new Item { ItemID = a.Split('=')[0] }).ToList<IItemDa>();
            group.PushItems(items);
            group.Enable();
            foreach (var item in items)
            {
                var read = group.Read(item, CancellationToken.None).Result;
                Console.WriteLine("Read " + item.ItemID + ": " + read.Value + " " + read.Error);
            }
            server.RemoveGroup(group);
        }
    }
}
