/*
 * Base for Salto objects that hold access rights to doors and zones, where each right is an id
 * paired with a timezone. ParseXml fills the Salto dictionaries from SHIP XML, and
 * GetSaltoParameters writes them back. UpdateDoorIds and UpdateZoneIds match these rights against
 * the Intellect dictionaries, using lists of known doors or zones whose objects carry both ids.
 * Subclasses supply the element and list names that select group or user permissions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using ITV.Misc;

namespace Salto.Run.Types
{
    internal abstract class AccessObject : SaltoObject
    {
        /// <summary>
        /// Each dictionary maps an object id to a timezone. The Intellect maps use Intellect ids
        /// and Intellect timezone values such as * or empty; the Salto maps use Salto ids and
        /// values such as 0 or -1.
        /// </summary>
        internal Dictionary<string, string> IntellectZoneAccess;
        internal Dictionary<string, string> SaltoZoneAccess;
        internal Dictionary<string, string> IntellectDoorAccess;
        internal Dictionary<string, string> SaltoDoorAccess;

        internal abstract override string SaltoElementName
        {
            get;
        }

        internal abstract override string SaltoIdParamName
        {
            get;
        }

        internal abstract override string IntellectType
        {
            get;
        }

        protected abstract string DoorAccessElementName
        {
            get;
        }

        protected abstract string DoorAccessElementListName
        {
            get;
        }

        protected abstract string ZoneAccessElementName
        {
            get;
        }

        protected abstract string ZoneAccessElementListName
        {
            get;
        }

        protected abstract override void ParseMessage(Msg message);

        internal abstract override Dictionary<string, string> GetIntellectParameters(bool useIntellectId);

        public AccessObject()
        {
            // All four maps start empty, so ParseXml and UpdateObjectIds can write into them at
            // once.
            IntellectZoneAccess = new Dictionary<string, string>();
            IntellectDoorAccess = new Dictionary<string, string>();
            SaltoDoorAccess = new Dictionary<string, string>();
            SaltoZoneAccess = new Dictionary<string, string>();
        }

        protected override void ParseXml(XmlNode node)
        {
            // The object's own Salto id is read first; the access entries are then read from the
            // list/entry paths that Utils.GetInnerNodeName builds.
            SaltoId = node.SelectSingleNode(SaltoIdParamName).InnerText;

            var doorNodes = node.SelectNodes(Utils.GetInnerNodeName(DoorAccessElementListName, DoorAccessElementName));
            for (int i = 0; i < doorNodes.Count; i++)
            {
                // Entries are keyed by door id, so a door listed twice keeps the last timezone
                // read; the same holds for zones below.
                SaltoDoorAccess[doorNodes[i].SelectSingleNode(SHIP.DOOR_ID).InnerText] = doorNodes[i].SelectSingleNode(SHIP.TIMEZONE_ID).InnerText;        
            }

            var zoneNodes = node.SelectNodes(Utils.GetInnerNodeName(ZoneAccessElementListName, ZoneAccessElementName));
            for (int i = 0; i < zoneNodes.Count; i++)
            {
                SaltoZoneAccess[zoneNodes[i].SelectSingleNode(SHIP.ZONE_ID).InnerText] = zoneNodes[i].SelectSingleNode(SHIP.TIMEZONE_ID).InnerText;
            }
        }

        internal override IEnumerable<XElement> GetSaltoParameters()
        {
            // The element built here only carries the content: the caller gets its children,
            // namely the id and the door and zone lists, to place inside its own element. Empty
            // maps still produce empty list elements.
            XElement xml = new XElement(
                    SaltoElementName,
                    new XElement(SaltoIdParamName, SaltoId),
                    GetAccessElement(DoorAccessElementListName, DoorAccessElementName, SHIP.DOOR_ID, SaltoDoorAccess),
                    GetAccessElement(ZoneAccessElementListName, ZoneAccessElementName, SHIP.ZONE_ID, SaltoZoneAccess)
            );
            return xml.Elements();
        }

        internal void UpdateDoorIds(List<SaltoDoor> doors)
        {
            UpdateObjectIds(doors, IntellectDoorAccess, SaltoDoorAccess);
        }

        internal void UpdateZoneIds(List<SaltoZone> zones)
        {
            UpdateObjectIds(zones, IntellectZoneAccess, SaltoZoneAccess);
        }

        /// <summary>
        /// Works in two passes, each writing to the map it is not enumerating. The first copies
        /// every Intellect right to the matching object's Salto id and converts the timezone; the
        /// second copies every Salto right back. An object is matched by the first list entry with
        /// that id, and one that lacks the other id is skipped. Because of this order, the
        /// Intellect value wins when both sides hold a right: Intellect {3:*} and Salto {17:5}, for
        /// a door with ids 3 and 17, end as Salto 0 and Intellect *.
        /// </summary>
        protected void UpdateObjectIds<T>(List<T> doors, Dictionary<string, string> intellectIds, Dictionary<string, string> saltoIds) where T : SaltoObject
        {
            foreach (var intellectId in intellectIds.Keys)
            {
                var door = doors.FirstOrDefault(d => d.IntellectId == intellectId);
                if (door!= null && !string.IsNullOrEmpty(door.SaltoId))
                {
                    saltoIds[door.SaltoId] = Utils.GetSaltoTimezone(intellectIds[intellectId]);
                }
            }
            foreach (var saltoId in saltoIds.Keys)
            {
                var door = doors.FirstOrDefault(d => d.SaltoId == saltoId);
                if (door != null && !string.IsNullOrEmpty(door.IntellectId))
                {
                    intellectIds[door.IntellectId] = Utils.GetIntellectTimezone(saltoIds[saltoId]);
                }
            }
        }

        protected static XElement GetAccessElement(string listName, string elementName, string elementIdName, Dictionary<string, string> values)
        {
            // Example: values {17:0} with the door names give a list element holding one entry
            // with ExtDoorID 17 and TimezoneTableID 0.
            var element = new XElement(listName);
            foreach (var accessValue in values)
            {
                element.Add(new XElement(
                    elementName,
                    new XElement(elementIdName, accessValue.Key),
                    new XElement(SHIP.TIMEZONE_ID, accessValue.Value)));
            }
            return element;
        }
    }
}
