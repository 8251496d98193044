/*
 * Describes panels, readers, relays and intrusion zones as JSON-bound config objects, and maps
 * each one to the identity the rest of the system uses: a display name, an ID string, a parent ID
 * string and a pair of core type names. A panel is a root with a plain numeric ID. Readers, relays
 * and zones belong to a panel, so they build a composite "PanelID.childID" ID and give the panel's
 * ID as their parent ID. Each concrete type carries an LNLTypeName attribute, which the generic
 * APIUtils readers use to choose the server type to query.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace CfgObjects
{
    /// <summary>
    /// APIUtils passes this name to the session when it lists, fetches, adds or deletes instances
    /// of this class, so it must match the server's type name.
    /// </summary>
    [LNLTypeName("LNL_Panel")]
    public class LNLPanel : LNLDeviceBaseCfg
    {
        /// <summary>
        /// With NullValueHandling.Ignore, a null is left out when serializing, and a JSON null is
        /// skipped when reading, so the property keeps its current value.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string ComputerName { get; set; }
        public int ID { get; set; }
        public bool IsDaylightSaving { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool IsOnline { get; set; }

        public string Name { get; set; }
        public int PanelClass { get; set; }
        public string PanelType { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string PrimaryDialupHostNumber { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int PrimaryIPAddress { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string SecondaryDialupHostNumber { get; set; }

        public string Workstation { get; set; }
        public int WorldTimezoneID { get; set; }

        internal override string ElrevexName
        {
            get { return Name; }
        }

        internal override string ElrevexID
        {
            // The plain panel ID, so panel 12 gives "12". Readers and aggregates on this panel
            // return this same string as their ElrevexParentID.
            get { return ID.ToString(); }
        }

        internal override string ElrevexParentID
        {
            // A null parent marks the panel as a top-level device.
            get { return null; }
        }

        internal override string IntellectCoreType
        {
            get { return "LENELOG_PANEL"; }
        }

        internal override string IntellectCoreParentType
        {
            // Panels hang under a fixed root type. Child devices instead name the panel's own core
            // type, LENELOG_PANEL, as their parent type.
            get { return "LENELOG"; }
        }
    }

    [LNLTypeName("LNL_Reader")]
    public class LNLReader : LNLDeviceBaseCfg
    {
        public int AccessMode { get; set; }
        public int Address { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Aux1Name { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Aux2Name { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Aux3Name { get; set; }

        public int ControlType { get; set; }
        public int ExtendedOpenTime { get; set; }
        public int ExtendedStrikeTime { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string FriendlyName { get; set; }

        public int GatewayAddress { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string GatewayHostname { get; set; }

        public int GatewayIPPort { get; set; }
        public string HostName { get; set; }
        public bool IsPairedMaster { get; set; }
        public bool IsPairedSlave { get; set; }
        public string Name { get; set; }
        public int OfflineMode { get; set; }
        public int OpenTime { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Out1Name { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Out2Name { get; set; }

        public int PanelID { get; set; }
        public string PanelTypeName { get; set; }
        public int PortNumber { get; set; }
        public int ReaderID { get; set; }
        public int ReaderNumber { get; set; }
        public int SlaveID { get; set; }
        public int StrikeTime { get; set; }
        /// <summary>
        /// Typed as object, so whatever JSON value arrives is stored without conversion to a
        /// specific type.
        /// </summary>
        public object TimeAttendanceType { get; set; }

        internal override string ElrevexName
        {
            get { return Name; }
        }

        internal override string ElrevexID
        {
            // Reader numbers are only unique within a panel, so the ID joins both values: PanelID
            // 3 and ReaderID 7 give "3.7".
            get { return $"{PanelID}.{ReaderID}"; }
        }

        internal override string ElrevexParentID
        {
            // Matches LNLPanel.ElrevexID for the panel with this ID, which is how the reader finds
            // its parent.
            get { return PanelID.ToString(); }
        }

        internal override string IntellectCoreType
        {
            get { return "LENELOG_READER"; }
        }

        internal override string IntellectCoreParentType
        {
            get { return "LENELOG_PANEL"; }
        }
    }

    /// <summary>
    /// Shared base for devices owned by a panel. Subclasses supply only IntellectCoreType and
    /// inherit the composite identity, so a relay with ID 2 on panel 5 becomes "5.2" with parent
    /// "5".
    /// </summary>
    public abstract class LNLAggregateCfg : LNLDeviceBaseCfg
    {
        public int DeviceID { get; set; }
        public string HostName { get; set; }
        public int ID { get; set; }
        public string Name { get; set; }
        public int PanelID { get; set; }

        internal override string ElrevexName
        {
            get { return Name; }
        }

        internal override string ElrevexID
        {
            // Same two-part scheme as readers, with ID taking the place of ReaderID.
            get { return $"{PanelID}.{ID}"; }
        }

        internal override string ElrevexParentID
        {
            get { return PanelID.ToString(); }
        }

        internal override string IntellectCoreParentType
        {
            get { return "LENELOG_PANEL"; }
        }
    }

    /// <summary>
    /// Concrete aggregates add nothing but their server type name and core type.
    /// </summary>
    [LNLTypeName("Lnl_OnBoardRelay")]
    public class LNLOnBoardRelay : LNLAggregateCfg
    {
        internal override string IntellectCoreType
        {
            get { return "LENELOG_ONBRELAY"; }
        }
    }

    [LNLTypeName("Lnl_OffBoardRelay")]
    public class LNLOffBoardRelay : LNLAggregateCfg
    {
        internal override string IntellectCoreType
        {
            get { return "LENELOG_OFFBRELAY"; }
        }
    }

    [LNLTypeName("Lnl_IntrusionZone")]
    public class LNLIntrusionZone : LNLAggregateCfg
    {
        internal override string IntellectCoreType
        {
            get { return "LENELOG_INTR_ZONE"; }
        }
    }
}
