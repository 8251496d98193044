/*
 * XML ROOT element that holds a list of owner-key records.
 */
using System.Xml.Serialization;

namespace lorvevia.run.Protocol.Impl
{
    [XmlRoot("ROOT", IsNullable = false)]
    public class OwnerKeys
    {
        [XmlElement("OWNER")]
        public OwnerKey[] Owners
        {
            get;
            set;
        }
    }
}
