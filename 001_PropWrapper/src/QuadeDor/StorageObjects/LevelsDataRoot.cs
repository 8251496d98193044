using ITV.Misc;
using ITV.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace QuadeDor.StorageObjects
{
    /// <summary>Root object in AccessToLevelsGuidDataRoot.xml</summary>
    [Serializable, XmlRoot("AccessToLevelsGuidDataRoot")]
    public class LevelsDataRoot
    {
        /// <summary>Access mode</summary>
        [XmlAttribute]
        public AccessModes LevelsAccessMode { get; set; }
        /// <summary>Flag that is responsible for access to root level.</summary>
        [XmlAttribute]
        public bool RootLevels { get; set; }
        /// <summary>Readonly computable property that indicates access to root level</summary>
        internal bool RootLevelsAccessible { get { return this.RootLevels ^ this.LevelsAccessMode == AccessModes.Prohibition; } }
        /// <summary>Flag that is responsible for access to always level</summary>
        [XmlAttribute]
        public bool AlwaysLevel { get; set; }
        /// <summary>Readonly computable property that indicates access to always level </summary>
        internal bool AlwaysLevelAccessible { get { return this.AlwaysLevel ^ this.LevelsAccessMode == AccessModes.Prohibition; } }
        /// <summary>Flag that is responsible for access to never level</summary>
        [XmlAttribute]
        public bool NeverLevel { get; set; }
        /// <summary>Readonly computable property that indicates access to never level </summary>
        internal bool NeverLevelAccessible { get { return this.NeverLevel ^ this.LevelsAccessMode == AccessModes.Prohibition; } }
        /// <summary>Flag that is responsible for access to common level</summary>
        [XmlAttribute]
        public bool CommonLevel { get; set; }
        /// <summary>Readonly computable property that indicates access to common level</summary>
        internal bool CommonLevelAccessible { get { return this.CommonLevel ^ this.LevelsAccessMode == AccessModes.Prohibition; } }
        /// <summary>List of levels guids, that have access</summary>
        [XmlElement("Level", Type = typeof(Guid))]
        public HashSet<Guid> AccessLevelGuids { get; set; }
        /// <summary>List of levels folders guids, that have access</summary>
        [XmlElement("Folder", Type = typeof(Guid))]
        public HashSet<Guid> AccessLevelFolderGuids { get; set; }

        /// <summary>Sets default values for properties</summary>
        private void setDefaults()
        {
            this.AlwaysLevel = false;
            this.NeverLevel = false;
            this.CommonLevel = false;
            this.RootLevels = false;
            // Prohibition with empty sets means nothing is listed as forbidden, so every level is
            // accessible until rules arrive.
            this.LevelsAccessMode = AccessModes.Prohibition;
            this.AccessLevelGuids = new HashSet<Guid>();
            this.AccessLevelFolderGuids = new HashSet<Guid>();
        }

        /// <summary>Ctor</summary>
        public LevelsDataRoot()
        {
            this.setDefaults();
        }

        /// <summary>Ctor</summary>
        internal LevelsDataRoot(string param)
        {
            // A failed parse resets to defaults, so a bad payload never leaves half-copied state
            // behind.
            if (!this.Update(param))
                this.setDefaults();
        }

        /// <summary>Update</summary>
        internal bool Update(string param)
        {
            // Throws on text that is not valid base64; only a null result from the serializer is
            // turned into false.
            var source = new XmlStringSerializer<LevelsDataRoot>(Encoding.Default.GetString(Convert.FromBase64String(param))).Deserialize();

            if (source == null)
                return false;

            this.AlwaysLevel = source.AlwaysLevel;
            this.NeverLevel = source.NeverLevel;
            this.CommonLevel = source.CommonLevel;
            this.RootLevels = source.RootLevels;
            this.LevelsAccessMode = source.LevelsAccessMode;
            // Copying into new sets keeps this instance from sharing collections with the
            // deserialized object.
            this.AccessLevelGuids = new HashSet<Guid>(source.AccessLevelGuids);
            this.AccessLevelFolderGuids = new HashSet<Guid>(source.AccessLevelFolderGuids);
            return true;
        }

        /// <summary>
        /// A level in a listed folder, or at the root when RootLevels is set, takes the folder
        /// rule: accessible only in Permission mode. Otherwise its own guid decides, with XOR
        /// flipping the meaning under Prohibition.
        /// </summary>
        internal bool IsAccessLevelGuidAccessible(Guid levelGuid, Guid folderGuid)
        {
            // Guid.Empty stands for the root, so it is never looked up in the folder set.
            if ((folderGuid != Guid.Empty && this.AccessLevelFolderGuids.Contains(folderGuid))
                || (folderGuid == Guid.Empty && this.RootLevels))
                return this.LevelsAccessMode == AccessModes.Permission;
            else
                return this.AccessLevelGuids.Contains(levelGuid) ^ this.LevelsAccessMode == AccessModes.Prohibition;
        }

        /// <summary>
        /// Contains XOR Prohibition: in Permission mode a listed folder is open; in Prohibition
        /// mode a listed folder is closed.
        /// </summary>
        internal bool IsAccessLevelFolderGuidAccessible(Guid folderGuid)
        {
            return this.AccessLevelFolderGuids.Contains(folderGuid) ^ this.LevelsAccessMode == AccessModes.Prohibition;
        }
    }
}
