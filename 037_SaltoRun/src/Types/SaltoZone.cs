/*
 * Represents a zone that groups doors, keeping door IDs twice: one list on the SALTO side and one
 * on the Intellect side. An Intellect message fills the Intellect list and SALTO XML fills the
 * SALTO list. UpdateDoorIds then maps each side to the other through a list of doors.
 * GetIntellectParameters writes only Intellect door IDs and GetSaltoParameters only SALTO door
 * IDs, so UpdateDoorIds must run before exporting to the side opposite the source.
 */
using ITV.Misc;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Salto.Run.Types
{
    class SaltoZone : SaltoObject
    {
        /// <summary>
        /// Filled only from XML or by UpdateDoorIds; the Intellect list beside it is filled only
        /// from messages or by UpdateDoorIds.
        /// </summary>
        List<string> doorSaltoIds;
        List<string> doorIntellectIds;

        public SaltoZone()
        {
            doorSaltoIds = new List<string>();
            doorIntellectIds = new List<string>();
        }

        internal string SaltoDescription { get; set; }

        internal override string SaltoElementName
        {
            get { return "SaltoDBZone"; }
        }

        internal override string SaltoIdParamName
        {
            get { return "ExtZoneID"; }
        }

        internal override string IntellectType
        {
            get { return SaltoObjects.ZONE; }
        }


        protected override void ParseMessage(Msg message)
        {
            IntellectName = message.GetParam("name");
            SaltoName = message.GetParam("salto_name");
            SaltoDescription = message.GetParam("salto_descr");
            // The count comes from "DOOR.type.count" and IDs are read from "DOOR.id.0" up to
            // "DOOR.id.{count-1}"; with count 2 it reads DOOR.id.0 and DOOR.id.1. The per-index
            // type entries are not checked.
            int count = message.GetParamAsInt32(string.Format("DOOR.{0}.{1}", "type", "count"));

            for (int i = 0; i < count; i++)
            {
                doorIntellectIds.Add(message.GetParam(string.Format("DOOR.{0}.{1}", "id", i)));
            }
        }

        protected override void ParseXml(System.Xml.XmlNode node)
        {
            // SelectSingleNode returns null for a missing child, so a node without ExtZoneID, Name
            // or Description throws at InnerText.
            SaltoId = node.SelectSingleNode("ExtZoneID").InnerText;
            // The XML name sets both the Intellect and SALTO names.
            IntellectName = SaltoName = node.SelectSingleNode("Name").InnerText;
            SaltoDescription = node.SelectSingleNode("Description").InnerText;
            System.Xml.XmlNodeList doorNodeList = node.SelectNodes(Utils.GetInnerNodeName("SaltoDB.MembershipList.Door_Zone", "SaltoDB.Membership.Door_Zone"));

            for (int i = 0; i < doorNodeList.Count; i++)
            {
                // Each membership node must contain ExtDoorID or this throws.
                doorSaltoIds.Add(doorNodeList[i].SelectSingleNode("ExtDoorID").InnerText);
            }
        }

        /// <summary>
        /// Keys are unique by construction, which Dictionary.Add needs. With two doors it adds
        /// DOOR.type.0 and DOOR.type.1 as SALTO_DOOR, DOOR.id.0 and DOOR.id.1, and "2" under both
        /// count keys; objid is added only when requested.
        /// </summary>
        internal override Dictionary<string, string> GetIntellectParameters(bool useIntellectId)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("salto_id", SaltoId);
            dict.Add("salto_descr", SaltoDescription);
            dict.Add("salto_name", SaltoName);
            dict.Add("name", IntellectName);

            if (useIntellectId)
            {
                dict.Add("objid", IntellectId);
            }

            for (int i = 0; i < doorIntellectIds.Count; i++)
            {
                dict.Add(string.Format("DOOR.{0}.{1}", "type", i), SaltoObjects.DOOR);
                dict.Add(string.Format("DOOR.{0}.{1}", "id", i), doorIntellectIds[i]);
            }

            dict.Add(string.Format("DOOR.{0}.{1}", "type", "count"), doorIntellectIds.Count.ToString());
            dict.Add(string.Format("DOOR.{0}.{1}", "id", "count"), doorIntellectIds.Count.ToString());

            return dict;
        }

        internal override IEnumerable<XElement> GetSaltoParameters()
        {
            // The wrapper element only groups the children; just its child elements are returned.
            return new XElement(SaltoElementName,
                                new XElement("ExtZoneID", SaltoId),
                                new XElement("Name", string.IsNullOrEmpty(SaltoName) ? IntellectName : SaltoName),
                                new XElement("Description", SaltoDescription),
                                getDoorsElement()).Elements();
        }

        XElement getDoorsElement()
        {
            XElement element = new XElement("SaltoDB.MembershipList.Door_Zone");

            foreach (string id in doorSaltoIds)
            {
                element.Add(new XElement("SaltoDB.Membership.Door_Zone", new XElement("ExtDoorID", id)));
            }

            return element;
        }

        /// <summary>
        /// Existing IDs are kept and unmatched ones stay; nothing is removed. For a SALTO ID "A"
        /// with a door having SaltoId "A" and IntellectId "5", the first pass adds "5", the second
        /// pass finds that door again and re-adds "A", and Distinct leaves one "A". With several
        /// matching doors, FirstOrDefault uses the first.
        /// </summary>
        internal void UpdateDoorIds(List<SaltoDoor> doors)
        {
            foreach (string id in doorSaltoIds)
            {
                SaltoDoor door = doors.FirstOrDefault(d => d.SaltoId == id);

                if (door != null && !string.IsNullOrEmpty(door.IntellectId))
                {
                    doorIntellectIds.Add(door.IntellectId);
                }
            }

            doorIntellectIds = doorIntellectIds.Distinct().ToList();

            foreach (string intId in doorIntellectIds)
            {
                SaltoDoor door = doors.FirstOrDefault(d => d.IntellectId == intId);

                if (door != null && !string.IsNullOrEmpty(door.SaltoId))
                {
                    doorSaltoIds.Add(door.SaltoId);
                }
            }

            doorSaltoIds = doorSaltoIds.Distinct().ToList();
        }
    }
}
