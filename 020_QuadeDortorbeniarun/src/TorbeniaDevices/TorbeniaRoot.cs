/*
 * Runs a BACnet root that, on init, opens one BacnetClient and one TorbeniaDeviceSearcher per
 * local address and reports each start as a success or a failure. A DEVICE_SEARCH message starts
 * every searcher. When a searcher finishes, the storage root is filled from the current tree, and
 * the tree is then rebuilt from that subnet's found devices, one build at a time. Pollables are
 * grouped by panel IP in _polls, and Release stops and joins every group before it disposes the
 * clients. _clients, _polls and _treeBuilder each serve as their own lock.
 */
using System;
using System.Collections.Generic;
using System.IO.Bacnet;
using System.Linq;
using System.Net;
using ITV.Misc;
using QuadeDor.torbenia_run.Storage;
using QuadeDor.torbenia_run.TorbeniaDevices.Poll;
using QuadeDor.torbenia_run.Utils;
using SharpUtils;

namespace QuadeDor.torbenia_run.TorbeniaDevices
{
    /// <summary>
    /// The root (TORBENIA): a BACnet client and a device searcher for each local subnet (only the root's ip_addr when it
    /// is set; Who-Is goes to its ip_port, else 47808), the tree built from a search, and the polling of the panels'
    /// devices, one poll thread per panel IP address.
    /// </summary>
    internal class TorbeniaRoot : TorbeniaTreeBase
    {
        /// <summary>
        /// Used when the IP_PORT parameter does not parse as an int, for example when it is empty.
        /// </summary>
        private const int BACNET_PORT = 47808;

        // client -> its subnet mask
        private readonly Dictionary<BacnetClient, string> _clients = new Dictionary<BacnetClient, string>();
        private readonly List<TorbeniaDeviceSearcher> _searchers = new List<TorbeniaDeviceSearcher>();
        /// <summary>
        /// Keyed by the IP string exactly as it is passed in, so two spellings of one address make
        /// two separate groups.
        /// </summary>
        private readonly Dictionary<string, TorbeniaPollGroup> _polls = new Dictionary<string, TorbeniaPollGroup>();
        private readonly TorbeniaDeviceTreeBuilder _treeBuilder;
        /// <summary>
        /// Not readonly, because BuildDeviceTree takes it by ref.
        /// </summary>
        private TorbeniaStorageRoot _storageRoot = new TorbeniaStorageRoot();

        internal TorbeniaRoot(string id, CreateChildDelegate creator, bool deleteOnDisable = true)
            : base(id, creator, deleteOnDisable)
        {
            _treeBuilder = new TorbeniaDeviceTreeBuilder(this);
        }

        protected override void onInit(Msg message)
        {
            // This runs before startBacnetClients, which sends its BACNET_START events through
            // CoreMessageSender.
            CoreMessageSender.Init(MessageSender);
            base.onInit(message);
            startBacnetClients();
        }

        protected override void onMessage(Msg message)
        {
            base.onMessage(message);

            if (message.Action != TorbeniaReact.DEVICE_SEARCH)
                return;
            // No searcher means no client started, so the search fails at once instead of waiting.
            if (_searchers.Count == 0)
            {
                CoreMessageSender.Send(CoreType, CoreId, TorbeniaEvent.DEVICE_SEARCH_ERROR);
                return;
            }
            CoreMessageSender.Send(CoreType, CoreId, TorbeniaEvent.DEVICE_SEARCH_START);
            // Each searcher raises OnSearchFinish on its own, so one search leads to one tree
            // build per subnet.
            _searchers.ForEach(s => s.Start());
        }

        public override void Release()
        {
            base.Release();
            TorbeniaPollGroup[] groups;
            lock (_polls)
            {
                // The groups are taken and _polls is cleared under the lock; stopping and joining
                // then happen without holding it.
                groups = _polls.Values.ToArray();
                _polls.Clear();
            }
            // Every group is stopped before any is joined, so waiting on one group does not hold
            // back stopping the rest.
            foreach (var group in groups)
                group.Stop();
            foreach (var group in groups)
                group.Join();
            // The clients are disposed only after every poll group has been joined.
            stopBacnetClients();
        }

        /// <summary>The client whose subnet holds ip; null when none does.</summary>
        internal BacnetClient GetSuitableBacnetClient(string ip)
        {
            lock (_clients)
                return _clients.FirstOrDefault(c => isTheSameSubnet(c.Key.LocalEndPoint, c.Value, ip)).Key;
        }

        /// <summary>A panel's address changed: its devices are polled under the new one. False when no client reaches it.</summary>
        internal bool ReinitConnectionSettings(string oldIp, string newIp)
        {
            // When no client reaches newIp, nothing changes and the old group keeps polling under
            // oldIp.
            if (GetSuitableBacnetClient(newIp) == null)
                return false;
            lock (_polls)
            {
                TorbeniaPollGroup group;
                // Equal IPs leave the group alone and still return true. Otherwise each item joins
                // the newIp group through AddToPoll, which takes the _polls lock again on this
                // same thread; C# locks allow this.
                if (oldIp != newIp && _polls.TryGetValue(oldIp, out group))
                {
                    _polls.Remove(oldIp);
                    group.Stop();
                    foreach (var pollable in group.Items)
                        AddToPoll(pollable, newIp);
                }
            }
            return true;
        }

        internal void AddToPoll(IPollable pollable, string ip)
        {
            lock (_polls)
            {
                TorbeniaPollGroup group;
                if (!_polls.TryGetValue(ip, out group))
                    _polls[ip] = group = new TorbeniaPollGroup();
                group.Add(pollable);
            }
        }

        internal void RemoveFromPoll(IPollable pollable, string ip)
        {
            lock (_polls)
            {
                TorbeniaPollGroup group;
                // The group is stopped and dropped only when Remove returns true; a later
                // AddToPoll for that ip makes a fresh group.
                if (_polls.TryGetValue(ip, out group) && group.Remove(pollable))
                {
                    _polls.Remove(ip);
                    group.Stop();
                }
            }
        }

        private void startBacnetClients()
        {
            // Clears any earlier clients and searchers, so a repeated init does not keep the old
            // ones.
            stopBacnetClients();

            string localIp = ItvParams.GetParam(TorbeniaParam.IP_ADDRESS);
            int port;
            if (!int.TryParse(ItvParams.GetParam(TorbeniaParam.IP_PORT), out port))
                port = BACNET_PORT;
            // With no configured address, every local address is used with its own mask; a
            // configured address gets a null mask, which is worked out below.
            var locals = localIp.IsNull()
                ? TorbeniaIpHelper.GetLocalComputerIpAddressAndMask()
                : new Dictionary<string, string> { { localIp, null } };

            foreach (var local in locals)
            {
                // A failure on one address only skips that address; the others still get a client
                // and a searcher.
                try
                {
                    string mask = local.Value ?? TorbeniaIpHelper.getSubnetMask(IPAddress.Parse(local.Key));
                    var client = new BacnetClient(local.Key, mask, port);
                    client.Start();
                    // Locked because GetSuitableBacnetClient reads _clients under the same lock.
                    lock (_clients)
                        _clients[client] = mask;
                    var searcher = new TorbeniaDeviceSearcher(this, client, mask);
                    searcher.OnSearchFinish += searcher_OnSearchFinish;
                    _searchers.Add(searcher);
                    CoreMessageSender.Send(CoreType, CoreId, TorbeniaEvent.BACNET_START_SUCCESS, local.Key);
                }
                catch (Exception e)
                {
                    Log.Error("BACnet client on {0} failed: {1}", local.Key, e.Message);
                    CoreMessageSender.Send(CoreType, CoreId, TorbeniaEvent.BACNET_START_FAIL, local.Key);
                }
            }
        }

        private void stopBacnetClients()
        {
            lock (_clients)
            {
                foreach (var client in _clients.Keys)
                    client.Dispose();
                _clients.Clear();
            }
            _searchers.Clear();
        }

        private void searcher_OnSearchFinish(object sender, TorbeniaNewDeviceEventArgs e)
        {
            // Builds run one at a time, so two searchers finishing together never fill and rebuild
            // the storage at the same moment.
            lock (_treeBuilder)
            {
                try
                {
                    _storageRoot.FillStorage(this);
                    _treeBuilder.BuildDeviceTree(e.NewDeviceList, ((TorbeniaDeviceSearcher)sender).BacnetClient, ref _storageRoot);
                    CoreMessageSender.Send(CoreType, CoreId, TorbeniaEvent.DEVICE_SEARCH_FINISH, e.LocalEndPoint);
                }
                catch (Exception ex)
                {
                    Log.Error("Device tree build failed: {0}", ex);
                    CoreMessageSender.Send(CoreType, CoreId, TorbeniaEvent.DEVICE_BUILD_FAIL, ex.Message);
                }
            }
        }

        /// <summary>False also when ip is no dotted IPv4 address.</summary>
        private static bool isTheSameSubnet(string localIp, string mask, string ip)
        {
            // Any exception from the helper counts as a different subnet.
            try { return TorbeniaIpHelper.IsTheSameSubnet(localIp, mask, ip); }
            catch (Exception) { return false; }
        }
    }
}
