/*
 * Defines the XML records read from the cabinet's answers. KeyState maps the attributes of one KEY
 * element, KeyStates and Logs gather the repeated KEY and LOG children of a ROOT element, and
 * SuccessfulExtr reads a SUCCESSFUL root. KeyState compares every attribute plus its base
 * identity, and its hash uses the same values so Equals and GetHashCode stay consistent.
 */
using System.Xml.Serialization;

using lorvevia.run.Utility;

namespace lorvevia.run.Protocol.Impl
{
    /// <summary>
    /// A key's state ("PICKED UP" / "PUT BACK") and the owner who holds or last held it.
    /// </summary>
    public class KeyState : KeyIdBase
    {
        [XmlAttribute("STATE")]
        public string State { get; set; }

        [XmlAttribute("OWNER_ID")]
        public string OwnerId { get; set; }

        [XmlAttribute("FIRSTNAME")]
        public string FirstName { get; set; }

        [XmlAttribute("MIDNAME")]
        public string MidName { get; set; }

        [XmlAttribute("LASTNAME")]
        public string LastName { get; set; }

        /// <summary>
        /// Two states are equal only when the base part and every attribute match; a missing
        /// attribute is null and matches only another null.
        /// </summary>
        public override bool Equals(object obj)
        {
            var key = obj as KeyState;
            return key != null && base.Equals(key) && key.State == State && key.OwnerId == OwnerId && key.FirstName == FirstName && key.MidName == MidName && key.LastName == LastName;
        }

        public override int GetHashCode()
        {
            return HashCodeUtility.GetHashForObjects(base.GetHashCode(), State, OwnerId, FirstName, MidName, LastName);
        }
    }

    [XmlRoot("ROOT", IsNullable = false)]
    public class KeyStates
    {
        [XmlElement("KEY")]
        public KeyState[] Items { get; set; }
    }

    [XmlRoot("ROOT", IsNullable = false)]
    public class Logs
    {
        [XmlElement("LOG")]
        public Log[] Items { get; set; }
    }

    /// <summary>
    /// The cabinet's answer to an added owner.
    /// </summary>
    [XmlRoot("SUCCESSFUL", IsNullable = false)]
    public class SuccessfulExtr : OwnerIdBase
    {
    }
}
