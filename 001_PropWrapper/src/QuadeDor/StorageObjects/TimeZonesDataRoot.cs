using ITV.Misc;
using ITV.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace QuadeDor.StorageObjects
{
    /// <summary>Root object in AccessToTimezoneGuidDataRoot.xml</summary>
    [Serializable, XmlRoot("AccessToTimezoneGuidDataRoot")]
    public class TimeZonesDataRoot
    {
        /// <summary>Access mode</summary>
        [XmlAttribute]
        public AccessModes TimeZonesAccessMode { get; set; }
        /// <summary>Flag that is responsible for access to root timezone</summary>
        [XmlAttribute]
        public bool RootTimeZones { get; set; }
        /// <summary>Readonly computable property that indicates access to root timezone</summary>
        internal bool RootTimeZonesAccessible { get { return this.RootTimeZones ^ this.TimeZonesAccessMode == AccessModes.Prohibition; } }
        /// <summary>Flag that is responsible for access to always timezone</summary>
        [XmlAttribute]
        public bool AlwaysTimeZone { get; set; }
        /// <summary>Readonly computable property that indicates access to always timezone </summary>
        internal bool AlwaysTimeZoneAccessible { get { return this.AlwaysTimeZone ^ this.TimeZonesAccessMode == AccessModes.Prohibition; } }
        /// <summary>Flag that is responsible for access to never timezone</summary>
        [XmlAttribute]
        public bool NeverTimeZone { get; set; }
        /// <summary>Readonly computable property that indicates access to never timezone </summary>
        internal bool NeverTimeZoneAccessible { get { return this.NeverTimeZone ^ this.TimeZonesAccessMode == AccessModes.Prohibition; } }
        /// <summary>List of timezones guids, that have access</summary>
        [XmlElement("TimeZone", Type = typeof(Guid))]
        public HashSet<Guid> TimeZoneGuids { get; set; }
        /// <summary>List of timezones folders guids, that have access</summary>
        [XmlElement("TimezoneFolder", Type = typeof(Guid))]
        public HashSet<Guid> TimeZoneFolderGuids { get; set; }

        /// <summary>Sets default values for properties</summary>
        private void setDefaults()
        {
            this.AlwaysTimeZone = false;
            this.NeverTimeZone = false;
            this.RootTimeZones = false;
            // Prohibition with empty sets means no time zone is forbidden, so all are accessible
            // by default.
            this.TimeZonesAccessMode = AccessModes.Prohibition;
            this.TimeZoneGuids = new HashSet<Guid>();
            this.TimeZoneFolderGuids = new HashSet<Guid>();
        }

        /// <summary>Ctor</summary>
        public TimeZonesDataRoot()
        {
            this.setDefaults();
        }

        /// <summary>Ctor</summary>
        internal TimeZonesDataRoot(string param)
        {
            // A failed parse resets to defaults instead of keeping partly copied values.
            if (!this.Update(param))
                this.setDefaults();
        }

        /// <summary>Update</summary>
        internal bool Update(string param)
        {
            // Throws on text that is not valid base64; only a null result from the serializer
            // returns false.
            var source = new XmlStringSerializer<TimeZonesDataRoot>(Encoding.Default.GetString(Convert.FromBase64String(param))).Deserialize();

            if (source == null)
                return false;

            this.AlwaysTimeZone = source.AlwaysTimeZone;
            this.NeverTimeZone = source.NeverTimeZone;
            this.RootTimeZones = source.RootTimeZones;
            this.TimeZonesAccessMode = source.TimeZonesAccessMode;
            // New sets are built so this instance does not share collections with the deserialized
            // one.
            this.TimeZoneGuids = new HashSet<Guid>(source.TimeZoneGuids);
            this.TimeZoneFolderGuids = new HashSet<Guid>(source.TimeZoneFolderGuids);
            return true;
        }

        /// <summary>
        /// Time zones in a listed folder, or at the root when RootTimeZones is set, follow the mode
        /// alone. Other time zones are accessible when "listed" differs from "mode is Prohibition".
        /// </summary>
        internal bool IsTimeZoneGuidAccessible(Guid timeZoneGuid, Guid folderGuid)
        {
            // Guid.Empty marks the root, so it is never checked against the folder set.
            if ((folderGuid != Guid.Empty && this.TimeZoneFolderGuids.Contains(folderGuid))
                || (folderGuid == Guid.Empty && this.RootTimeZones))
                return this.TimeZonesAccessMode == AccessModes.Permission;
            else
                return this.TimeZoneGuids.Contains(timeZoneGuid) ^ this.TimeZonesAccessMode == AccessModes.Prohibition;
        }

        /// <summary>
        /// Same XOR rule as for single time zones: a listed folder is open under Permission and
        /// closed under Prohibition.
        /// </summary>
        internal bool IsTimeZoneFolderGuidAccessible(Guid folderGuid)
        {
            return this.TimeZoneFolderGuids.Contains(folderGuid) ^ this.TimeZonesAccessMode == AccessModes.Prohibition;
        }
    }
}
