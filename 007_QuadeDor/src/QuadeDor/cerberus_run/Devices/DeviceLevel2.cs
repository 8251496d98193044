/*
 * A device under a line. Its id comes from the _id parameter as hexadecimal, and it supplies its
 * four-part address and its sync data to the station's tree logic.
 */
using CSharpRunUtils;
using CSharpRunUtils.IntellectTree.Synchronization;
using ITV.Misc;
using System;
using System.Globalization;

namespace QuadeDor.cerberus_run.Devices
{
    class DeviceLevel2 : CerberusBase
    {
        private UInt32 _deviceId;

        #region IntellectObject

        public DeviceLevel2()
        {
            _deviceId = 0;
        }

        public override void OnInit(Msg msg, bool isCreate)
        {
            base.OnInit(msg, isCreate);
            // Init reuses the parameter parsing, so _deviceId is set on both INIT and SET_PARAMS.
            OnSetParams(msg);
        }

        public override void OnSetParams(Msg msg)
        {
            base.OnSetParams(msg);
            // Parsed as hex, so "1A" gives 26. Text that fails to parse leaves 0, since TryParse
            // writes the default on failure.
            UInt32.TryParse(msg.GetParam("_id"), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out _deviceId);
        }

        #endregion

        public override CerberusAddress GetAddress()
        {
            var cerberus = this.FindParent<Cerberus>(x => true);
            var level1 = this.FindParent<DeviceLevel1>(x => true);
          
            // Channel 0 addresses the whole device; station and line come from the nearest
            // Cerberus and DeviceLevel1 ancestors.
            return new CerberusAddress(cerberus.StationId, level1.LineId, DeviceId, 0);
        }

        public UInt32 DeviceId
        {
            get { return _deviceId; }
        }

        public override string ToString()
        {
            // DeviceId is printed in decimal here, for example 26 for _id "1A".
            return String.Format("{0} | {1}", base.ToString(), DeviceId);
        }

        public override SyncObject GetSyncObject()
        {
            SyncObject syncObject = base.GetSyncObject();

            // Written back as uppercase hex without padding, so "001a" comes back as "1A".
            syncObject.Address.Add("_id", new SyncParam(_deviceId.ToString("X"), SyncParam.Types.Simple));

            return syncObject;
        }
    }
}
