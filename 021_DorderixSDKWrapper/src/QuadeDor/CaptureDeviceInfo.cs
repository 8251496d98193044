/*
 * Carries five identifying strings and a GUID for a capture device, all set only in the
 * constructor. It moves these values between a Msg's face_cd_* parameters, a CaptureDevice XML
 * element and the object itself. Parsing from a message also yields an optional capture time.
 * InjectToXml writes the same attribute names TryParse reads, so an instance survives an XML round
 * trip.
 */
using System;
using System.Linq;
using ITV.Misc;
using System.Xml.Linq;

namespace QuadeDor
{
	internal class CaptureDeviceInfo : ICloneable
	{
		internal String CoreType { get; private set; }
		internal String CoreId { get; private set; }
		internal String CoreName { get; private set; }
		internal Guid CoreGuid { get; private set; }
		internal String HWType { get; private set; }
		internal String Serial { get; private set; }

		internal CaptureDeviceInfo(String coreType, String coreId, String coreName, Guid coreGuid, String hwType, String serial)
		{
			this.CoreType = coreType;
			this.CoreId = coreId;
			this.CoreName = coreName;
			this.CoreGuid = coreGuid;
			this.HWType = hwType;
			this.Serial = serial;
		}

		private static Boolean areParamsExists(Msg message, params String[] paramNames)
		{
			// All returns true for an empty name list; otherwise every listed parameter must be
			// present.
			return paramNames.All(paramName => message.ContainsParam(paramName));
		}

		/// <summary>
		/// The capture time is parsed independently of the device fields and stays
		/// DateTime.MinValue when absent or unparsable. The method returns false when any of the
		/// six device parameters is missing or the GUID does not parse. In that case
		/// captureDateTime may still hold a parsed value.
		/// </summary>
		internal static Boolean TryParseFromMessage(Msg message, out CaptureDeviceInfo cdInfo, out DateTime captureDateTime)
		{
			cdInfo = null;
			captureDateTime = DateTime.MinValue;

			if (message.ContainsParam("capture_date_time") &&
				!DateTime.TryParse(message.GetParam("capture_date_time"), out captureDateTime))
			{
				captureDateTime = DateTime.MinValue;
			}

			Guid coreGuid;

			if (areParamsExists(message,
				"face_cd_core_type",
				"face_cd_core_id",
				"face_cd_core_name",
				"face_cd_core_guid",
				"face_cd_hw_type",
				"face_cd_hw_serial") &&
					Guid.TryParse(message.GetParam("face_cd_core_guid"), out coreGuid))
			{
				cdInfo = new CaptureDeviceInfo(message.GetParam("face_cd_core_type"),
					message.GetParam("face_cd_core_id"),
					message.GetParam("face_cd_core_name"), coreGuid,
					message.GetParam("face_cd_hw_type"),
					message.GetParam("face_cd_hw_serial"));

				return true;
			}

			return false;
		}

		/// <summary>
		/// Reads only the first CaptureDevice child of root. It fails when any of the six
		/// attributes is missing or the GUID attribute does not parse.
		/// </summary>
		internal static Boolean TryParse(XElement root, out CaptureDeviceInfo result)
		{
			result = null;

			XElement cdInfoNode = root.Element("CaptureDevice");

			if (cdInfoNode == null)
			{
				return false;
			}

			XAttribute coreTypeAttr = cdInfoNode.Attribute("cd_core_type");
			XAttribute coreIdAttr = cdInfoNode.Attribute("cd_core_id");
			XAttribute coreNameAttr = cdInfoNode.Attribute("cd_core_name");
			XAttribute coreGuidAttr = cdInfoNode.Attribute("cd_core_guid");
			XAttribute hwTypeAttr = cdInfoNode.Attribute("cd_hw_type");
			XAttribute serialAttr = cdInfoNode.Attribute("cd_serial");
			Guid coreGuid;

			if (coreTypeAttr == null || coreIdAttr == null || coreNameAttr == null || coreGuidAttr == null ||
				!Guid.TryParse(coreGuidAttr.Value, out coreGuid) || hwTypeAttr == null || serialAttr == null)
			{
				return false;
			}

			result = new CaptureDeviceInfo(coreTypeAttr.Value, coreIdAttr.Value, coreNameAttr.Value, coreGuid, hwTypeAttr.Value, serialAttr.Value);
			return true;
		}

		public Object Clone()
		{
			// Strings are immutable and Guid is a value type, so sharing them gives an independent
			// copy.
			return new CaptureDeviceInfo(this.CoreType, this.CoreId, this.CoreName, this.CoreGuid, this.HWType, this.Serial);
		}

		/// <summary>
		/// Adds a new CaptureDevice element each call, so repeated calls produce duplicates. A null
		/// property makes the XAttribute constructor throw ArgumentNullException.
		/// </summary>
		internal void InjectToXml(XElement root)
		{
			root.Add(new XElement("CaptureDevice",
				new XAttribute("cd_core_type", this.CoreType),
				new XAttribute("cd_core_id", this.CoreId),
				new XAttribute("cd_core_name", this.CoreName),
				new XAttribute("cd_core_guid", this.CoreGuid),
				new XAttribute("cd_hw_type", this.HWType),
				new XAttribute("cd_serial", this.Serial)));
		}
	}
}
