/*
 * Maps an XML document whose CoreObjects root holds repeated Object elements, each storing its
 * GUID, id, name, type, folder GUID and slave id as attributes.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QuadeDor.StorageObjects
{
	[Serializable]
	[XmlRoot("CoreObjects")]
	public class CoreObjectsList
	{
		[XmlElement("Object", Type = typeof(CoreObject))]
		public List<CoreObject> Objects { get; set; }
	}

	[Serializable]
	public class CoreObject
	{
		[XmlAttribute("guid")]
		public Guid CoreGuid { get; set; }

		[XmlAttribute("id")]
		public string CoreId { get; set; }

		[XmlAttribute("name")]
		public string CoreName { get; set; }

		[XmlAttribute("type")]
		public string CoreType { get; set; }

		[XmlAttribute("am_folder_guid")]
		public Guid AmFolderGuid { get; set; }

		[XmlAttribute("slave_id")]
		public string SlaveId { get; set; }


		/// <summary>
		/// XmlSerializer needs this parameterless constructor. It starts the strings empty rather
		/// than null, but neither constructor sets SlaveId, so it stays null until assigned.
		/// </summary>
		public CoreObject()
		{
			CoreGuid = Guid.Empty;
			CoreId = string.Empty;
			CoreName = string.Empty;
			CoreType = string.Empty;
			AmFolderGuid = Guid.Empty;
		}

		public CoreObject(Guid coreGuid, string coreType, string coreId, string coreName, Guid amFolderGuid)
		{
			CoreGuid = coreGuid;
			CoreId = coreId;
			CoreName = coreName;
			CoreType = coreType;
			AmFolderGuid = amFolderGuid;
		}

		/// <summary>
		/// Returns only the name, so two objects with the same name print alike.
		/// </summary>
		public override string ToString()
		{
			return CoreName;
		}
	}
}
