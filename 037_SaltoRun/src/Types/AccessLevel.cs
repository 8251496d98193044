/*
 * Maps an access level between the Intellect LEVEL object type and the SaltoDBGroup element. It
 * supplies AccessObject with the group id name and with the group-to-door and group-to-zone list
 * names. It also adds the group Name when it reads and writes Salto XML.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using ITV.Misc;

namespace Salto.Run.Types
{
    internal class AccessLevel : AccessObject
    {
        internal override string SaltoElementName
        {
            get
            {
                return SHIP.ELEMENT_ACCESS_LEVEL;
            }
        }

        internal override string SaltoIdParamName
        {
            get
            {
                return SHIP.ACCESS_LEVEL_ID;
            }
        }

        internal override string IntellectType
        {
            get
            {
                return "LEVEL";
            }
        }

        protected override string DoorAccessElementName
        {
            get
            {
                return SHIP.ACCESS_GROUP_DOOR;
            }
        }

        protected override string DoorAccessElementListName
        {
            get
            {
                return SHIP.ACCESSLIST_GROUP_DOOR;
            }
        }

        protected override string ZoneAccessElementName
        {
            get
            {
                return SHIP.ACCESS_GROUP_ZONE;
            }
        }

        protected override string ZoneAccessElementListName
        {
            get
            {
                return SHIP.ACCESSLIST_GROUP_ZONE;
            }
        }

        /// <summary>
        /// Nothing is read here, so from an Intellect message a level gets only the ids that
        /// SaltoObject.TryParse sets.
        /// </summary>
        protected override void ParseMessage(Msg message)
        {
        }

        protected override void ParseXml(XmlNode node)
        {
            base.ParseXml(node);
            // Runs after the base has read the id and the door and zone access lists.
            SaltoName = node.SelectSingleNode(SHIP.NAME).InnerText;
        }

        internal override IEnumerable<XElement> GetSaltoParameters()
        {
            var result = base.GetSaltoParameters().ToList();
            // Falls back to the Intellect name when the Salto name is null or empty, e.g. a null
            // SaltoName with IntellectName Lobby sends Name Lobby.
            result.Add(new XElement(SHIP.NAME, string.IsNullOrEmpty(SaltoName) ? IntellectName : SaltoName));
            return result;
        }

        internal override Dictionary<string, string> GetIntellectParameters(bool useIntellectId)
        {
            // A level contributes no Intellect parameters, so the dictionary is empty.
            return new Dictionary<string, string>();
        }
    }
}
