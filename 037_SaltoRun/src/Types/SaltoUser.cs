/*
 * Converts a person between an Intellect message and a Salto SaltoDBUser record. ParseMessage
 * fills names, activation and expiration dates, flags, PIN, level ids and the door and zone access
 * maps. ParseXml fills the same state from Salto XML, and GetSaltoParameters writes it back as
 * Salto elements. Intellect level ids reach Salto only after UpdateLevels translates them into
 * Salto group ids, so it must run between ParseMessage and GetSaltoParameters. MergeAccesses
 * compares the access maps of two users and adopts the other user's maps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Globalization;
using ITV.Misc;

namespace Salto.Run.Types
{
    class SaltoUser : AccessObject
	{
		#region Const

		public const string TAG_FIRST_NAME = "FirstName";
		public const string TAG_LAST_NAME = "LastName";
        public const string TAG_TITLE = "Title";
        public const string TAG_OFFICE = "Office";
		public const string TAG_AUDIT_OPENINGS = "AuditOpenings";
		public const string TAG_USE_ADA = "UseADA";
		public const string TAG_CALENDAR_ID = "CalendarID";
		public const string TAG_GPF_1 = "GPF1";
		public const string TAG_GPF_2 = "GPF2";
		public const string TAG_GPF_3 = "GPF3";
		public const string TAG_AUTO_ROM_CODE = "AutoKeyEdit.ROMCode";
		public const string TAG_CUR_ROM_CODE = "CurrentROMCode";
		public const string TAG_USER_ACT = "UserActivation";
		public const string TAG_USER_EXP_ENABLE = "UserExpiration.Enabled";
		public const string TAG_USER_EXP = "UserExpiration";
		public const string TAG_KEY_EXP_DIF_USER_EXP = "KeyExpirationDifferentFromUserExpiration";
		public const string TAG_KEY_REVALID = "KeyRevalidation.UpdatePeriod";
		public const string TAG_CUR_KEY_EXISTS = "CurrentKeyExists";
		public const string TAG_CUR_KEY_PERIOD = "CurrentKeyPeriod";
		public const string TAG_CUR_KEY_STATUS = "CurrentKeyStatus";
		public const string TAG_PIN_ENABLED = "PINEnabled";
		public const string TAG_PIN_CODE = "PINCode";
		public const string TAG_WIEGAND_CODE = "WiegandCode";
		public const string TAG_IS_BANNED = "IsBanned";
        internal const string TAG_USE_APB = "UseAntipassback";

        #endregion

        #region Fields

        private string _patronymic;
		private bool _userExpEnable;
		private bool _pinEnable;
		private string _pinCode;
		private string _wiegandCode;
		private bool _isLocked;
		private bool _hasAPB;

        /// <summary>
        /// Only this class can change this field and none of its code does, so AuditOpenings is
        /// always sent as true.
        /// </summary>
        private bool _auditOpenings = true;

        /// <summary>
        /// Level ids as they come from the Intellect message; UpdateLevels translates them into
        /// saltoLevels.
        /// </summary>
        private List<string> intellectLevels { get; set; }
		/// <summary>
		/// Salto group ids written out as memberships; UpdateLevels fills them or ParseXml appends
		/// to them.
		/// </summary>
		private List<string> saltoLevels { get; set; }

		private SaltoDateTime _userAct = new SaltoDateTime();
		private SaltoDateTime _userExp = new SaltoDateTime();

		#endregion

        public string FirstName { get; private set; }
		public string LastName { get; private set; }

		internal override string SaltoElementName { get { return "SaltoDBUser"; } }
		internal override string SaltoIdParamName { get { return "ExtUserID"; } }
		internal override string IntellectType { get { return "PERSON"; } }

		protected override string DoorAccessElementName { get { return "SaltoDB.AccessPermission.User_Door"; } }
		protected override string DoorAccessElementListName { get { return "SaltoDB.AccessPermissionList.User_Door"; } }
		protected override string ZoneAccessElementName { get { return "SaltoDB.AccessPermission.User_Zone"; } }
		protected override string ZoneAccessElementListName { get { return "SaltoDB.AccessPermissionList.User_Zone"; } }

		#region Init
		
		/// <summary>
		/// Starts with an empty Salto id and empty level lists, so UpdateLevels and
		/// GetSaltoParameters work before any parsing.
		/// </summary>
		public SaltoUser()
		{
			SaltoId = string.Empty;
			intellectLevels = new List<string>();
			saltoLevels = new List<string>();
		}

		public void Init(Msg msg)
		{
			ParseMessage(msg);
		}

		public void Parse(XmlNode node)
		{
			ParseXml(node);
		}

		#endregion

		/// <summary>
		/// Keeps the Salto ids of those levels whose Intellect id appears in intellectLevels,
		/// without duplicates, and replaces the previous list. Example: intellectLevels [3,5] with
		/// levels (3→A), (4→B), (5→A) gives [A].
		/// </summary>
		internal void UpdateLevels(List<AccessLevel> levels)
		{
			saltoLevels = levels.Where(l => intellectLevels.Contains(l.IntellectId)).Select(l => l.SaltoId).Distinct().ToList();
		}

		#region Parsing

		protected override void ParseMessage(Msg message)
		{
			// The person id serves as both the Intellect id and the Salto id.
			IntellectId = SaltoId = message.GetParam("person_id");
            FirstName = message.GetParam("first_name");
			LastName = message.GetParam("last_name");
			_patronymic = message.GetParam("patronymic");

            int i = 0;
			string sdt = message.GetParam("act_date");
			// Only the part before the first space is parsed, which drops a time part. Text that
			// is empty or not in dd.MM.yyyy form sets activation to the current time.
			if( (i=sdt.IndexOf(" "))>=0 )
			{
				sdt = sdt.Substring(0, i);
			}
			DateTime dt;
            if (!string.IsNullOrEmpty(sdt) && DateTime.TryParseExact(sdt, "dd.MM.yyyy", CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None, out dt))
			{
				_userAct.DateTime = dt;
			}
			else
			{
				_userAct.DateTime = DateTime.Now;
			}
			// The expiration text is not cut at a space, so only a bare dd.MM.yyyy value enables
			// expiration. Otherwise the enabled flag and the date keep their earlier values.
			sdt = message.GetParam("exp_date");
			if (!string.IsNullOrEmpty(sdt) && DateTime.TryParseExact(sdt, "dd.MM.yyyy", CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None, out dt))
			{
				_userExpEnable = true;
				_userExp.DateTime = dt;
			}
			_isLocked = BoolParser.Parse(message.GetParam("is_locked"));
			_hasAPB = BoolParser.Parse(message.GetParam("is_apb"));
			_pinCode = message.GetParam("pin_code");
			// The PIN is enabled exactly when a PIN code was given.
			_pinEnable = !string.IsNullOrEmpty(_pinCode);

			// Level ids arrive as a comma list, and empty items and repeats are dropped, so
			// "3,,5,3" gives [3,5].
			intellectLevels = message.GetParam("level_id").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Distinct().ToList();

			// Reads ext_door.0, ext_door.1 and so on, pairing each door with the ext_timezone of
			// the same index. A gap in the numbering ends the loop, and a door listed twice keeps
			// the later time zone.
			for (i = 0; message.ContainsParam(string.Format("ext_door.{0}", i)); i++)
			{
				string door = message.GetParam(string.Format("ext_door.{0}", i));
				string zone = message.GetParam(string.Format("ext_timezone.{0}", i));
				IntellectDoorAccess[door] = zone;
			}
			// Zones follow the same numbering scheme, using ext_zone and ext_zonetimezone.
			for (i = 0; message.ContainsParam(string.Format("ext_zone.{0}", i)); i++)
			{
				string door = message.GetParam(string.Format("ext_zone.{0}", i));
				string zone = message.GetParam(string.Format("ext_zonetimezone.{0}", i));
				IntellectZoneAccess[door] = zone;
			}
		}

		internal override Dictionary<string, string> GetIntellectParameters(bool useIntellectId)
		{
			return new Dictionary<string,string>();
		}

		internal override IEnumerable<XElement> GetSaltoParameters()
		{
			// GPF1 carries the Intellect id and GPF2 the patronymic. The calendar is always 0, and
			// memberships come from saltoLevels.
			List<XElement> p = new List<XElement>
            {
                new XElement(TAG_GPF_1, IntellectId),
                new XElement(TAG_FIRST_NAME, FirstName),
                new XElement(TAG_LAST_NAME, LastName),
			    new XElement(TAG_GPF_2, _patronymic),
                new XElement(TAG_AUDIT_OPENINGS, BoolParser.ToString(_auditOpenings)),
                new XElement(TAG_CALENDAR_ID, "0"),
                new XElement(TAG_USER_ACT, _userAct.ToStrDate()),
                new XElement(TAG_USER_EXP_ENABLE, BoolParser.ToString(_userExpEnable)),
                new XElement(TAG_PIN_ENABLED, BoolParser.ToString(_pinEnable)),
                new XElement(TAG_WIEGAND_CODE, _wiegandCode),
                new XElement(TAG_IS_BANNED, BoolParser.ToString(_isLocked)),
                new XElement(TAG_USE_APB, BoolParser.ToString(_hasAPB)),
                new XElement("SaltoDB.MembershipList.User_Group", saltoLevels.Select(l => new XElement("SaltoDB.Membership.User_Group", new XElement("ExtGroupID", l))))
			};
            // The base class's elements follow the fixed ones. Expiration and PIN elements are
            // appended only when enabled, so a disabled PIN never sends its code.
            p.AddRange(base.GetSaltoParameters());
            if (_userExpEnable)
			{
				p.Add(new XElement(TAG_USER_EXP, _userExp.ToStrDate()));
			}
			if (_pinEnable)
			{
				p.Add(new XElement(TAG_PIN_CODE, _pinCode));
			}
			return p;
		}

		protected override void ParseXml(XmlNode node)
		{
			// Base parsing runs first, and IntellectId is later copied from the SaltoId it leaves.
			// Every element read through SelectSingleNode must be present, because InnerText is
			// read from the result directly.
			base.ParseXml(node);
            FirstName = node.SelectSingleNode(TAG_FIRST_NAME).InnerText;
            LastName = node.SelectSingleNode(TAG_LAST_NAME).InnerText;
			_pinCode = node.SelectSingleNode(TAG_PIN_CODE).InnerText;
			_pinEnable = BoolParser.Parse(node.SelectSingleNode(TAG_PIN_ENABLED).InnerText);
			_userExpEnable = BoolParser.Parse(node.SelectSingleNode(TAG_USER_EXP_ENABLE).InnerText);
			_isLocked = BoolParser.Parse(node.SelectSingleNode(TAG_IS_BANNED).InnerText);
			_userAct = SaltoDateTime.ParseDateTime(node.SelectSingleNode(TAG_USER_ACT).InnerText);
			_userExp = SaltoDateTime.ParseDateTime(node.SelectSingleNode(TAG_USER_EXP).InnerText);
			_hasAPB = BoolParser.Parse(node.SelectSingleNode(TAG_USE_APB).InnerText);

			// Membership group ids are appended to saltoLevels without clearing it first, so
			// parsing twice repeats ids.
			XmlNodeList nodes = node.SelectNodes(Utils.GetInnerNodeName("SaltoDB.MembershipList.User_Group", "SaltoDB.Membership.User_Group"));
			for (int i = 0; i < nodes.Count; i++)
			{
				saltoLevels.Add(nodes[i].SelectSingleNode("ExtGroupID").InnerText);
			}

			IntellectId = SaltoId;
			// GPF2 and WiegandCode are optional: they are picked out of the children, so an absent
			// element leaves its field unchanged.
			foreach (XmlNode n in node.ChildNodes)
			{
				switch (n.Name)
				{
					case TAG_GPF_2:
						_patronymic = n.InnerText;
						break;
					case TAG_WIEGAND_CODE:
						_wiegandCode = n.InnerText;
						break;
				}
			}
		}

		internal bool MergeAccesses(SaltoUser user)
		{
			// The maps count as identical when every entry here has a matching key and value in
			// the other user's map and both maps have the same size. Checking both conditions
			// makes an extra entry on either side count as a change. Example: {A:z1} against
			// {A:z2} is not identical, so the result is true.
			bool identical = IntellectDoorAccess.All(d => user.IntellectDoorAccess.Any(u => d.Key == u.Key && d.Value== u.Value))
				&& IntellectDoorAccess.Count == user.IntellectDoorAccess.Count
				&& IntellectZoneAccess.All(z => user.IntellectZoneAccess.Any(u => z.Key == u.Key && z.Value == u.Value))
				&& IntellectZoneAccess.Count == user.IntellectZoneAccess.Count;
			// The other user's maps replace these whatever the comparison found; the return value
			// only reports whether anything changed.
			IntellectDoorAccess = user.IntellectDoorAccess;
			IntellectZoneAccess = user.IntellectZoneAccess;
			return !identical;
		}

		#endregion
	}
}
