/*
 * Owner name and Id attached to a key, with the key Id and its state text as read from XML.
 */
using System.Xml.Serialization;

namespace lorvevia.run.Protocol.Impl
{
    public class OwnerKey : OwnerInfoBase
    {
        [XmlAttribute("STATE")]
        public string State
        {
            get;
            set;
        }

        [XmlAttribute("KEY_ID")]
        public string KeyId
        {
            get;
            set;
        }
    }
}
