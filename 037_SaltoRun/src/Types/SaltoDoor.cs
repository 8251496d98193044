/*
 * Maps a door between an Intellect message, Salto XML and the two outgoing parameter sets.
 * ParseMessage and ParseXml fill the private fields. GetIntellectParameters turns them into
 * Intellect key/value pairs, and GetSaltoParameters turns them into Salto elements. The
 * antipassback setting is held as one integer code, which is split into two Salto flags on output
 * and rebuilt from them on input. Battery status and the update flag come only from Salto XML and
 * are sent only towards Intellect.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using ITV.Misc;

namespace Salto.Run.Types
{
	class SaltoDoor : SaltoObject
	{
		#region Const

		private const string TAG_OPEN_TIME = "OpenTime";
		private const string TAG_OPEN_TIME_ADA = "OpenTimeADA";
		private const string TAG_AUDIT = "AuditOnKeys";
		private const string TAG_UPDATE_REQUIRED = "UpdateRequired";
		private const string TAG_BATTERY_STATUS = "BatteryStatus";
		private const string TAG_APB_ENABLED = "AntipassbackEnabled";
		private const string TAG_APB_OUTWARD = "OutwardAntipassback";

		#endregion

		#region Fields

		private string _description;
		private int _openTime;
		private int _openTimeADA;
		private bool _writeLog;
		private bool _updateRequired;
		private int _batteryStatus;
		/// <summary>
		/// Antipassback code: 0 means disabled, 1 means enabled without OutwardAntipassback, and 2
		/// means enabled with it.
		/// </summary>
		private int _apbType;

		#endregion

		internal override string SaltoElementName { get { return "SaltoDBDoor"; } }
		internal override string SaltoIdParamName { get { return "ExtDoorID"; } }
		internal override string IntellectType { get { return "SALTO_DOOR"; } }

		#region Init
		/// <summary>
		/// A new door gets a random id in GUID N format (32 hex digits, no hyphens), which ParseXml
		/// replaces with the stored ExtDoorID. Battery status stays -1 until Salto XML supplies a
		/// number.
		/// </summary>
		public SaltoDoor()
		{
			SaltoId = Guid.NewGuid().ToString("N");
			_batteryStatus = -1;
			_updateRequired = false;
		}

		#endregion

		#region Parsing

		/// <summary>
		/// SaltoId is not read from the message, so the constructor's id or an earlier value is
		/// kept.
		/// </summary>
		protected override void ParseMessage(Msg message)
		{
			SaltoName = message.GetParam("salto_name");
			IntellectName = message.GetParam("name");
			_description = message.GetParam("description");
			_openTime = message.GetParamAsInt32("open_time");
			_openTimeADA = message.GetParamAsInt32("ext_open_time");
			_writeLog = BoolParser.Parse(message.GetParam("write_log"));
			_apbType = message.GetParamAsInt32("apb");
		}

		/// <summary>
		/// Every selected element must exist, because InnerText is read straight from each
		/// SelectSingleNode result. Salto's Name fills both name properties.
		/// </summary>
		protected override void ParseXml(XmlNode node)
		{
			SaltoId = node.SelectSingleNode("ExtDoorID").InnerText;
			IntellectName = SaltoName = node.SelectSingleNode("Name").InnerText;
			_description = node.SelectSingleNode("Description").InnerText;

			int i;
			// Each numeric field keeps its previous value when its text does not parse as an
			// integer.
			if (int.TryParse(node.SelectSingleNode(TAG_OPEN_TIME).InnerText, out i))
			{
				_openTime = i;
			}
			if (int.TryParse(node.SelectSingleNode(TAG_OPEN_TIME_ADA).InnerText, out i))
			{
				_openTimeADA = i;
			}
			if (int.TryParse(node.SelectSingleNode(TAG_BATTERY_STATUS).InnerText, out i))
			{
				_batteryStatus = i;
			}
			_updateRequired = BoolParser.Parse(node.SelectSingleNode(TAG_UPDATE_REQUIRED).InnerText);

			_writeLog = BoolParser.Parse(node.SelectSingleNode(TAG_AUDIT).InnerText);

			// Rebuilds the code from the two flags. If enabled is false the result is 0, whatever
			// the outward flag says. If enabled is true, outward true gives 2 and outward false
			// gives 1.
			_apbType = 0;
			if (BoolParser.Parse(node.SelectSingleNode(TAG_APB_ENABLED).InnerText))
			{
				_apbType = BoolParser.Parse(node.SelectSingleNode(TAG_APB_OUTWARD).InnerText) ? 2 : 1;
			}
		}
		#endregion

		#region Intellect convert

		internal override Dictionary<string, string> GetIntellectParameters(bool useIntellectId)
		{
			Dictionary<string, string> result = new Dictionary<string, string>();
			result.Add("name", IntellectName);
			result.Add("salto_name", SaltoName);
			result.Add("salto_id", SaltoId);
			result.Add("description", _description);
			result.Add("open_time", _openTime.ToString());
			result.Add("ext_open_time", _openTimeADA.ToString());
			result.Add("write_log", BoolParser.ToString(_writeLog));
			result.Add("battery_status", _batteryStatus.ToString());
			result.Add("update_required", BoolParser.ToString(_updateRequired));
			result.Add("apb", _apbType.ToString());
			if (useIntellectId)
			{
				result.Add("objid", IntellectId);
			}
			return result;
		}

		/// <summary>
		/// Builds a temporary SaltoDBDoor element only to return its children, so callers get the
		/// bare parameter elements. Name falls back to IntellectName when SaltoName is null or
		/// empty. With _apbType 2 both antipassback flags are true, with 1 only the enabled flag is
		/// true, and with 0 both are false.
		/// </summary>
		internal override IEnumerable<XElement> GetSaltoParameters()
		{
			return new XElement("SaltoDBDoor",
				new XElement("ExtDoorID", SaltoId),
				new XElement("Name", string.IsNullOrEmpty(SaltoName) ? IntellectName : SaltoName),
				new XElement("Description", _description),
				new XElement(TAG_OPEN_TIME, _openTime),
				new XElement(TAG_OPEN_TIME_ADA, _openTimeADA),
				new XElement(TAG_AUDIT, BoolParser.ToString(_writeLog)),
				new XElement(TAG_APB_ENABLED, BoolParser.ToString(_apbType != 0)),
				new XElement(TAG_APB_OUTWARD, BoolParser.ToString(_apbType == 2))
				).Elements();
		}
		#endregion
	}
}
