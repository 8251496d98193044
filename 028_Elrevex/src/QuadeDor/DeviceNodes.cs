/*
 * Defines three device-child node kinds, an alarm-panel input, an alarm-panel output and a reader
 * output, each mapped to a server-side type. Each fills in the DeviceChildGeneric hooks: the
 * server type name, how a raw status becomes a list of states, which config fields give the device
 * and sub-device ids, and the property map that addresses the object in method calls. The two
 * output kinds catch ACTIVATE and DEACTIVATE and turn them into Activate or Deactivate method
 * calls. Every other action falls through to the base handler.
 */
using CfgObjects;
using ITV.Misc;
using System.Collections.Generic;

namespace QuadeDor
{
    /// <summary>Alarm input of an alarm panel. Status 1 is ACTIVE, 0 SECURE, none LINK_LOST.</summary>
    class AlarmInput : DeviceChildGeneric<LNLAlarmInput>
    {
        internal AlarmInput(Msg prms) : base(prms) { }
        protected override string elrevexTypeName => "LNL_AlarmInput";
        protected override IEnumerable<string> getStatesByStatus(long? status)
            => new List<string> { status == null ? "LINK_LOST" : status == 1 ? "ACTIVE" : "SECURE" };
        /// <summary>
        /// The parent alarm panel's id is the device id, and the input number within the panel is
        /// the sub-device id.
        /// </summary>
        protected override int getDeviceID(LNLAlarmInput cfgObject) => cfgObject.AlarmPanelID;
        protected override int getSubDeviceID(LNLAlarmInput cfgObject) => cfgObject.InputID;
        /// <summary>
        /// PanelID comes from the enclosing Panel node, and AlarmPanelID and ID come from this
        /// node's own ids.
        /// </summary>
        protected override object getControlPropValueMap() => new { PanelID = GetParent<Panel>().ElrevexID, AlarmPanelID = ElrevexDeviceID, ID = ElrevexID };
    }

    /// <summary>Alarm output of an alarm panel, driven by ACTIVATE / DEACTIVATE.</summary>
    class AlarmOutput : DeviceChildGeneric<LNLAlarmOutput>
    {
        internal AlarmOutput(Msg prms) : base(prms) { }
        protected override string elrevexTypeName => "LNL_AlarmOutput";
        /// <summary>
        /// Any status other than null or 1 reads as SECURE. For example, 2 gives ["SECURE"] and
        /// null gives ["LINK_LOST"].
        /// </summary>
        protected override IEnumerable<string> getStatesByStatus(long? status)
            => new List<string> { status == null ? "LINK_LOST" : status == 1 ? "ACTIVE" : "SECURE" };
        protected override int getDeviceID(LNLAlarmOutput cfgObject) => cfgObject.AlarmPanelID;
        protected override int getSubDeviceID(LNLAlarmOutput cfgObject) => cfgObject.OutputID;
        protected override object getControlPropValueMap() => new { PanelID = GetParent<Panel>().ElrevexID, AlarmPanelID = ElrevexDeviceID, ID = ElrevexID };
        protected override void onMessage(Msg message)
        {
            switch (message.Action)
            {
                // Only the method name goes to the server; nothing from the message's parameters
                // is passed on.
                case "ACTIVATE": executeMethod("Activate"); break;
                case "DEACTIVATE": executeMethod("Deactivate"); break;
                default: base.onMessage(message); break;
            }
        }
    }

    /// <summary>Reader output (relay) with the server type given at construction.</summary>
    class ReaderOutput<T> : DeviceChildGeneric<T> where T : LNLReaderIOCfg
    {
        /// <summary>
        /// The server type name is stored per instance, so one generic class can serve several
        /// LNLReaderIOCfg types.
        /// </summary>
        readonly string _elrevexTypeName;
        internal ReaderOutput(Msg prms, string elrevexTypeName) : base(prms) { _elrevexTypeName = elrevexTypeName; }
        protected override string elrevexTypeName => _elrevexTypeName;
        protected override IEnumerable<string> getStatesByStatus(long? status)
            => new List<string> { status == null ? "LINK_LOST" : status == 1 ? "ACTIVE" : "SECURE" };
        protected override int getDeviceID(T cfgObject) => cfgObject.ReaderID;
        /// <summary>
        /// The reader is the device, and the output's Number within that reader is the sub-device.
        /// </summary>
        protected override int getSubDeviceID(T cfgObject) => cfgObject.Number;
        /// <summary>
        /// The map has only keys A and B, taken from the parent Panel and Reader, and does not
        /// carry this output's own id.
        /// </summary>
        protected override object getControlPropValueMap() => new { A = GetParent<Panel>().ElrevexID, B = GetParent<Reader>().ElrevexID };
        protected override void onMessage(Msg message)
        {
            switch (message.Action)
            {
                case "ACTIVATE": executeMethod("Activate"); break;
                case "DEACTIVATE": executeMethod("Deactivate"); break;
                default: base.onMessage(message); break;
            }
        }
    }
}
