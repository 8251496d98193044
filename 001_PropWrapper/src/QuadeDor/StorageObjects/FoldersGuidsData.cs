using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace QuadeDor.StorageObjects
{
    /// <summary>
    /// Root object in FoldersData.xml
    /// </summary>
    [Serializable, XmlRoot("FoldersData")]
    public class LogicFolderRoot
    {
        /// <summary>
        /// LevelsFolder collection
        /// </summary>
        [XmlElement("Folder", Type = typeof(LogicFolder))]
        public List<LogicFolder> AccessLevelRootFolders { get; set; }
        /// <summary>
        /// TimezonesFolder collection
        /// </summary>
        [XmlElement("TimezoneFolder", Type = typeof(LogicFolder))]
        public List<LogicFolder> TimeZoneRootFolders { get; set; }

        /// <summary>Ctor</summary>
        public LogicFolderRoot()
        {
            // Empty lists mean a document without folders still gives usable collections.
            this.AccessLevelRootFolders = new List<LogicFolder>();
            this.TimeZoneRootFolders = new List<LogicFolder>();
        }
    }
    /// <summary>
    /// LevelGuids and Timezonefolders XML representation
    /// </summary>
    [Serializable]
    public class LogicFolder : ICloneable
    {
        /// <summary>
        /// Attribute of xml. Name of folder
        /// </summary>
        [XmlAttribute("name")]
        public string Name { get; set; }
        /// <summary>
        /// Attribute of xml. GUID of folder
        /// </summary>
        [XmlAttribute("guid")]
        public Guid FolderGuid { get; set; }
        /// <summary>
        /// GUIDS of subfolders
        /// </summary>
        [XmlElement("Folder", Type = typeof(LogicFolder))]
        public List<LogicFolder> Children { get; set; }

        /// <summary>Ctor</summary>
        public LogicFolder()
        {
            this.Name = string.Empty;
            // Each new folder gets a unique guid; XML deserialization overwrites it when the guid
            // attribute is present.
            this.FolderGuid = Guid.NewGuid();
            this.Children = new List<LogicFolder>();
        }

        /// <summary>Custom ctor</summary>
        public LogicFolder(string name, Guid folderGuid)
        {
            this.Name = name;
            this.FolderGuid = folderGuid;
            this.Children = new List<LogicFolder>();
        }

        /// <summary>Clone</summary>
        public object Clone()
        {
            // Deep copy: children are cloned recursively, so editing the clone never touches the
            // source tree.
            return new LogicFolder(this.Name, this.FolderGuid) { Children = this.Children.Select(c => c.Clone() as LogicFolder).ToList() };
        }
    }
}
