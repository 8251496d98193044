/*
 * A channel under a device. Its id comes from the _id parameter as a decimal byte and, together
 * with its ancestors' ids, forms the full station, line, device and channel address.
 */
using CSharpRunUtils;
using CSharpRunUtils.IntellectTree.Synchronization;
using ITV.Misc;
using System;

namespace QuadeDor.cerberus_run.Devices
{
    class DeviceLevel3 : CerberusBase
    {
        private Byte _channelId;

        #region IntellectObject

        public DeviceLevel3()
        {
            _channelId = 0;
        }

        public override void OnInit(Msg msg, bool isCreate)
        {
            base.OnInit(msg, isCreate);
            // Init reuses the parameter parsing, so _channelId is set on both INIT and SET_PARAMS.
            OnSetParams(msg);
        }

        public override void OnSetParams(Msg msg)
        {
            base.OnSetParams(msg);
            // Decimal only, 0 to 255; anything else, such as "300" or "1A", leaves 0.
            Byte.TryParse(msg.GetParam("_id"), out _channelId);
        }

        #endregion

        public override CerberusAddress GetAddress()
        {
            var cerberus = this.FindParent<Cerberus>(x => true);
            var level1 = this.FindParent<DeviceLevel1>(x => true);
            var level2 = this.FindParent<DeviceLevel2>(x => true);

            // All four parts come from this object and its nearest Cerberus, DeviceLevel1 and
            // DeviceLevel2 ancestors.
            return new CerberusAddress(cerberus.StationId, level1.LineId, level2.DeviceId, ChannelId);
        }

        public Byte ChannelId
        {
            get { return _channelId; }
        }

        public override string ToString()
        {
            return String.Format("{0} | {1}", base.ToString(), ChannelId);
        }

        public override SyncObject GetSyncObject()
        {
            SyncObject syncObject = base.GetSyncObject();

            // Stored as the byte value itself, while DeviceLevel2 stores its id as a hex string.
            syncObject.Address.Add("_id", new SyncParam(_channelId, SyncParam.Types.Simple));

            return syncObject;
        }
    }
}
