/*
 * Root tracks connected controller units in APUs and creates or updates device objects for them.
 * FIND_DEVICES scans the network, connects every unlisted unit and sends a create message for
 * each. INITS_PASSED finds the HeadDevice child named in the message and, if its IP is unlisted,
 * searches that address up to five times. It then hands the listed unit to the child through
 * SetSetupDevice. Both paths go through wizardDevice, which connects the unit, adds it to APUs,
 * then sends a create or update message. onInit creates APUs, so it must run before any message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FSI.DeviceSDK.FiberDefenderDevice;
using ITV.Misc;
using SharpUtils;
using System.Threading.Tasks;
using QuadeDor.run.Utils;
using QuadeDor.run.Consts;
using QuadeDor.Consts;

namespace QuadeDor.run.Devices
{
    internal class Root : TreeBase
    {
        /// <summary>
        /// The same value is passed to both the single-address lookup and the network scan.
        /// </summary>
        private const int FIND_TIMEOUT = 8000;

        #region Properties

        /// <summary>
        /// Controllers connected so far, keyed in practice by IP address; the IP checks below keep
        /// one entry per address. Each unit's own thread changes it, so every use locks it.
        /// </summary>
        internal List<IFiberDefenderAPUDevice> APUs { get; set; }

        #endregion

        #region Constructor

        internal Root(string id, CreateChildDelegate creator, bool deleteOnDisable = true, bool flatIdTree = false)
            : base(id, creator, deleteOnDisable, flatIdTree)
        {
        }

        #endregion

        #region Overrides

        protected override void onInit(Msg message)
        {
            base.onInit(message);
            APUs = new List<IFiberDefenderAPUDevice>();
        }

        protected override async void onMessage(Msg message)
        {
            switch (message.Action)
            {
                case Reacts.INITS_PASSED:
                    // First throws when no child has the SourceId given in ID_CHILD.
                    var device = FindAllChildren<HeadDevice>(x => x.SourceId == message.GetParam(Reacts.ID_CHILD)).First();
                    IFiberDefenderAPUDevice setupDevice;
                    // SingleOrDefault throws if two entries share an address. The duplicate checks
                    // in the search paths keep one entry per address.
                    lock (APUs) setupDevice = APUs.SingleOrDefault(x => x.IPAddress.Equals(device.IPAddress));

                    if (setupDevice == null)
                    {
                        SendMessage(Events.SYS_INFO, string.Format(Properties.Resources.AttemptConnect, device.IPAddress));
                        await FindSpecifiedDevice(device);
                        // The list is re-read because FindSpecifiedDevice reports failure only
                        // through messages, not through its result.
                        lock (APUs) setupDevice = APUs.SingleOrDefault(x => x.IPAddress.Equals(device.IPAddress));
                    }
                    // If no unit was found or connecting failed, the child is left without a unit;
                    // an error has already been sent.
                    if (setupDevice == null) break;
                   
                    await device.SetSetupDevice(setupDevice);
                    break;
                case Reacts.FIND_DEVICES:
                    await findDevices();
                    break;
                default:
                    base.onMessage(message);
                    break;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Retries by recursion. Starting at 1, a null lookup recurses with 2, 3, 4 and 5, and at 5
        /// it reports NotDevice. That makes at most five lookups.
        /// </summary>
        internal async Task FindSpecifiedDevice(HeadDevice device, int iterNum = 1)
        {
            FiberDefenderAPUDeviceFactory factoryAPU = new FiberDefenderAPUDeviceFactory();
            try
            {
                IFiberDefenderAPUDevice listed;
                // Compares the string forms of the addresses, whereas onMessage uses Equals.
                lock (APUs) listed = APUs.SingleOrDefault(x => x.IPAddress.ToString() == device.IPAddress.ToString());
                if (listed == null)
                {
                    // The blocking lookup runs on the thread pool.
                    IFiberDefenderAPUDevice apu = await Task.Run(() => factoryAPU.DeviceAt(device.IPAddress, FIND_TIMEOUT));
                    if (apu == null)
                    {
                        if (iterNum == 5)
                        {
                            SendMessage(Events.ERROR, string.Format(Properties.Resources.NotDevice, device.IPAddress));
                        }
                        else
                        {
                            await FindSpecifiedDevice(device, ++iterNum);
                        }
                    }
                    else
                    {
                        await wizardDevice(apu, device);
                        // A unit that refused the connection is not added; wizardDevice has reported it.
                        bool added;
                        lock (APUs) added = APUs.Contains(apu);
                        if (added)
                            SendMessage(Events.SYS_INFO, string.Format(apu.IsConnected ? Properties.Resources.AddConnDevice : Properties.Resources.AddDevice, apu.IPAddress));
                    }
                }
                else
                {
                    // An already listed address is reported as a duplicate instead of being
                    // connected again.
                    SendMessage(Events.ERROR, string.Format(Properties.Resources.DuplicateDevice, device.IPAddress));
                }
            }
            catch
            {
                // Any exception in the lookup, in a nested retry or in wizardDevice ends here with
                // FindFailed.
                SendMessage(Events.ERROR, Properties.Resources.FindFailed);
            }
        }

        private async Task findDevices()
        {
            try
            {
                FiberDefenderAPUDeviceFactory _factoryAPU = new FiberDefenderAPUDeviceFactory();
                SendMessage(Events.SYS_INFO, Properties.Resources.FindStarted);
                // OfType keeps only results that are controller units.
                List<IFiberDefenderAPUDevice> apus = await Task.Run(() => _factoryAPU.ScanForDevices(FIND_TIMEOUT).OfType<IFiberDefenderAPUDevice>().ToList());
                if (apus == null) SendMessage(Events.ERROR, Properties.Resources.FindFailed);

                // Units are connected one after another, each awaited in scan order.
                foreach (IFiberDefenderAPUDevice apu in apus)
                {
                    IFiberDefenderAPUDevice listed;
                    lock (APUs) listed = APUs.SingleOrDefault(x => x.IPAddress.ToString() == apu.IPAddress.ToString());
                    if (listed == null)
                        await wizardDevice(apu);
                }
                // The count covers every scanned unit, including those already listed.
                SendMessage(Events.SYS_INFO, string.Format(Properties.Resources.FindFinish, apus.Count()));
            }
            catch
            {
                SendMessage(Events.ERROR, Properties.Resources.FindFailed);
            }
        }

        /// <summary>
        /// A null device means a unit found by a scan, which gets a new object; otherwise the
        /// existing head device object is updated.
        /// </summary>
        private async Task wizardDevice(IFiberDefenderAPUDevice apu, HeadDevice device = null)
        {
            try
            {
                apu.NetConnect();
                // The unit is added only after NetConnect succeeds. If builderDevice throws later,
                // the unit stays listed while NotConnect is reported.
                lock (APUs) APUs.Add(apu);
                await Task.Run(() => builderDevice(apu, device));
            }
            catch
            {
                SendMessage(Events.ERROR, Properties.Resources.NotConnect);
            }
        }

        private void builderDevice(IFiberDefenderAPUDevice device, HeadDevice headDevice)
        {
            if (headDevice == null)
            {
                // Root's SourceId becomes the parent of the new device object, built from the
                // unit's read configuration.
                SendMessage(CoreMessageHelper.GetCreateObjectMessage(Objects.DEVICE, SourceId,
                FactoryDevice.ReadConfigAPU(device)));
            }
            else
            {
                // Updates the existing object under the head device's SourceId instead of creating
                // a second one.
                SendMessage(CoreMessageHelper.GetUpdateObjectMessage(Objects.DEVICE, headDevice.SourceId,
                    FactoryDevice.ReadConfigAPU(device)));
            }
        }

        #endregion
    }
}
