/*
 * Builds and parses the XML messages of the SHIP protocol. GetMessage wraps a command name and a
 * Params node in a RequestCall or RequestResponse root behind an iso-8859-1 declaration, and
 * ParseMessage turns such text back into CommandArgs. CreateCommand joins a list name and a verb
 * into a command name such as SaltoDBDoorList.Read and turns a dictionary into a Params node. The
 * constants hold the element and parameter names that the Types classes use when they read and
 * write SHIP XML.
 */
using System.Xml;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Text;
using Salto.Run.Types;

namespace Salto.Run
{
	/// <summary>
	/// Used only for command sending
	/// </summary>
	public static class SHIP
	{
        public const string PROTOCOL_ID = "SHIP";

		/// <summary>
		/// Element names of the message envelope: GetMessage writes a RequestCall or
		/// RequestResponse root that holds RequestName and then Params, and ParseMessage reads that
		/// same layout.
		/// </summary>
		public const string TAG_REQUEST_CALL     = "RequestCall";
		public const string TAG_REQUEST_RESPONSE = "RequestResponse";
		public const string TAG_REQUEST_NAME     = "RequestName";
		public const string TAG_REQUEST_PARAMS   = "Params";
        /// <summary>
        /// Name of the child of a Params node that IsEOFReached checks.
        /// </summary>
        internal const string TAG_EOF = "EOF";

		/// <summary>
		/// Verbs that CreateCommand appends after a list name using COMMAND_FORMAT;
		/// Utils.GetSaltoDoorCommand maps Intellect door actions to Open and the three emergency
		/// verbs.
		/// </summary>
		internal const string COMMAND_READ   = "Read";
		internal const string COMMAND_DELETE = "Delete";
		internal const string COMMAND_UPDATE = "Update";
		internal const string COMMAND_INSERT = "Insert";
		internal const string COMMAND_INSERT_UPDATE = "InsertOrUpdate";
		internal const string COMMAND_OPEN   = "Open";
        internal const string COMMAND_EMERGENCY_OPEN = "EmergencyOpen";
        internal const string COMMAND_EMERGENCY_CLOSE = "EmergencyClose";
        internal const string COMMAND_EMERGENCY_OFF = "EndOfEmergency";

        internal const string TAG_DOOR_ID_LIST = "ExtDoorIDList";

        /// <summary>
        /// A list name joined to a verb, e.g. SaltoDBDoorList and Read give SaltoDBDoorList.Read.
        /// </summary>
        internal const string COMMAND_FORMAT = "{0}.{1}";

        /// <summary>
        /// Collection names, with the entry element names below them; the SaltoElementName
        /// overrides return the entry names, e.g. SaltoDBGroup for an access level.
        /// </summary>
        internal const string LIST_USER = "SaltoDBUserList";
        internal const string LIST_ZONE = "SaltoDBZoneList";
        internal const string LIST_DOOR = "SaltoDBDoorList";
        internal const string LIST_ACCESS_LEVEL = "SaltoDBGroupList";
        internal const string LIST_ONLINE_DOOR_ACTION_RESULT = "OnlineDoorActionResultList";

        internal const string ELEMENT_ONLINE_DOOR_ACTION_RESULT = "OnlineDoorActionResult";
        internal const string ELEMENT_ZONE = "SaltoDBZone";
        internal const string ELEMENT_DOOR = "SaltoDBDoor";
        internal const string ELEMENT_ONLINE_DOOR = "OnlineDoor";
        internal const string ELEMENT_ACCESS_LEVEL = "SaltoDBGroup";
        internal const string ELEMENT_USER = "SaltoDBUser";

        /// <summary>
        /// Each pair is a list element and its repeated entry element; AccessObject joins a pair
        /// with Utils.GetInnerNodeName into a path such as
        /// SaltoDB.AccessPermissionList.Group_Door/SaltoDB.AccessPermission.Group_Door.
        /// </summary>
        internal const string MEMBERSHIPLIST_DOOR_ZONE = "SaltoDB.MembershipList.Door_Zone";
        internal const string MEMBERSHIP_DOOR_ZONE = "SaltoDB.Membership.Door_Zone";
        internal const string MEMBERSHIPLIST_USER_GROUP = "SaltoDB.MembershipList.User_Group";
        internal const string MEMBERSHIP_USER_GROUP = "SaltoDB.Membership.User_Group";
        internal const string ACCESSLIST_GROUP_DOOR = "SaltoDB.AccessPermissionList.Group_Door";
        internal const string ACCESS_GROUP_DOOR = "SaltoDB.AccessPermission.Group_Door";
        internal const string ACCESSLIST_GROUP_ZONE = "SaltoDB.AccessPermissionList.Group_Zone";
        internal const string ACCESS_GROUP_ZONE = "SaltoDB.AccessPermission.Group_Zone";
        internal const string ACCESSLIST_USER_DOOR = "SaltoDB.AccessPermissionList.User_Door";
        internal const string ACCESS_USER_DOOR = "SaltoDB.AccessPermission.User_Door";
        internal const string ACCESSLIST_USER_ZONE = "SaltoDB.AccessPermissionList.User_Zone";
        internal const string ACCESS_USER_ZONE = "SaltoDB.AccessPermission.User_Zone";

        /// <summary>
        /// ExtDoorID, ExtZoneID and TimezoneTableID name the fields of each access entry that
        /// AccessObject reads and writes; ExtGroupID is the access level's own id field.
        /// </summary>
        internal const string DOOR_ID = "ExtDoorID";
        internal const string ZONE_ID = "ExtZoneID";
        internal const string ACCESS_LEVEL_ID = "ExtGroupID";
        internal const string TIMEZONE_ID = "TimezoneTableID";
        internal const string USER_ID = "ExtUserID";
        internal const string NAME = "Name";
        internal const string ERROR_CODE = "ErrorCode";
        internal const string DESCRIPTION = "Description";
        internal const string MAX_COUNT = "MaxCount";
        internal const string RETURN_MEMBERSHIP_DOOR_ZONE = "ReturnMembership_Door_Zone";
        internal const string RETURN_MEMBERSHIP_USER_GROUP = "ReturnMembership_User_Group";
        internal const string RETURN_ACCESS_GROUP_DOOR = "ReturnAccessPermissions_Group_Door";
        internal const string RETURN_ACCESS_GROUP_ZONE = "ReturnAccessPermissions_Group_Zone";
        internal const string RETURN_ACCESS_USER_DOOR = "ReturnAccessPermissions_User_Door";
        internal const string RETURN_ACCESS_USER_ZONE = "ReturnAccessPermissions_User_Zone";
        internal const string START_FROM_ZONE_ID = "StartingFromExtZoneID";
        internal const string START_FROM_DOOR_ID = "StartingFromExtDoorID";
        internal const string START_FROM_ACCESS_LEVEL_ID = "StartingFromExtGroupID";
        internal const string START_FROM_USER_ID = "StartingFromExtUserID";

        /// <summary>
        /// The same values that Utils.GetSaltoTimezone returns for Intellect's - or empty value and
        /// for * respectively.
        /// </summary>
        internal const string TIMEZONE_NEVER = "-1";
        internal const string TIMEZONE_ALWAYS = "0";

        /// <summary>
        /// GetMessage puts this in front of every message; its iso-8859-1 encoding matches the
        /// encoding STP uses to turn the text into bytes.
        /// </summary>
        public const string TAG_DECLARATION    = "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>";

        // create XML-message
		public static string GetMessage(bool isRequestCall, string cmdName, XmlNode cmdParam)
		{
			// The root element is RequestCall for an outgoing call and RequestResponse otherwise.
			string tagCall = TAG_REQUEST_CALL;
			if (!isRequestCall)
				tagCall = TAG_REQUEST_RESPONSE;

			StringBuilder header = new StringBuilder(TAG_DECLARATION);
			// The name is inserted as text and the params node's inner XML as raw markup, so the
			// node's own element is replaced by a fresh Params wrapper. Example: name
			// SaltoDBDoorList.Read with inner MaxCount 10 gives the declaration, then RequestCall
			// holding RequestName SaltoDBDoorList.Read and Params holding MaxCount 10.
			header.AppendFormat("<{0}><{1}>{3}</{1}><{2}>{4}</{2}></{0}>",
                tagCall, TAG_REQUEST_NAME, TAG_REQUEST_PARAMS, cmdName, cmdParam.InnerXml);

			return header.ToString();
		}

        public static string GetMessage(bool isRequestCall, CommandArgs cmd)
        {
            // Takes the name and params from a CommandArgs.
            return GetMessage(isRequestCall, cmd.CmdName, cmd.CmdParam);
        }

        // parse command
        public static CommandArgs ParseMessage(string msg)
        {
			
            XmlDocument doc = new XmlDocument();
            // With the resolver cleared, the parser fetches no external DTDs or entities that the
            // incoming text names.
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(msg);
                // Children are read by position, not by name: the root's first child must be
                // RequestName and its second Params, and the Params node stays owned by this
                // document.
                return new CommandArgs(doc.DocumentElement.ChildNodes[0].InnerText, doc.DocumentElement.ChildNodes[1]);
            }
            catch (XmlException)
            {
                // Malformed XML gives an empty command name and an empty Params element instead of
                // an exception.
                return new CommandArgs();
            }
           
        }

        public static XmlNode CreateNewParamNode()
        {
            XmlDocument doc = new XmlDocument();
            // The element is created by a new document but not appended to it; callers fill it
            // through InnerXml or by adding child nodes.
            return doc.CreateElement(TAG_REQUEST_PARAMS);
        }

        public static XmlNode CreateNewParamNode(string innerXml)
        {
            XmlNode result = CreateNewParamNode();
            // The string must be well-formed XML content, or setting InnerXml throws XmlException.
            result.InnerXml = innerXml;
            return result;
        }

        internal static bool IsEOFReached(XmlNode xmlNode)
        {
            XmlNode eofNode = xmlNode.SelectSingleNode(TAG_EOF);
            // True only when an EOF child exists and its trimmed text is anything other than 0: a
            // value of 1 gives true, and a missing EOF gives false.
            return eofNode != null && global::Salto.Run.Types.BoolParser.Parse(eofNode.InnerText);
        }

        internal static CommandArgs CreateCommand(string listName, string command, Dictionary<string, object> requestParams)
        {
            // Example: list SaltoDBZoneList, verb Read and MaxCount 10 in the dictionary give the
            // command SaltoDBZoneList.Read with a Params node holding MaxCount.
            return new CommandArgs(string.Format(COMMAND_FORMAT, listName, command), createNewParamNode(requestParams));
        }

        private static XmlNode createNewParamNode(Dictionary<string, object> requestParams)
        {
            // Each entry becomes a child element named by its key, so keys must be valid XML
            // names; each value is added as XElement content.
            XElement paramNode = new XElement(TAG_REQUEST_PARAMS);
            foreach (var element in requestParams)
            {
                paramNode.Add(new XElement(element.Key, element.Value));
            }
            // The LINQ element is reloaded into an XmlDocument because CommandArgs carries an
            // XmlNode; XElement.ToString writes no declaration, so the document's first child is
            // the Params element.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(paramNode.ToString());
            return doc.FirstChild;
        }
    }
}
