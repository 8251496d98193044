/*
 * XML OWNERS element holding basic owner records.
 */
using System.Xml.Serialization;

namespace lorvevia.run.Protocol.Impl
{
    [XmlRoot("OWNERS", IsNullable = false)]
    public class Owners
    {
        [XmlElement("OWNER")]
        public OwnerInfo[] Items
        {
            get;
            set;
        }
    }
}
