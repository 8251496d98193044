/*
 * XML OWNERS element holding extended owner records.
 */
using System.Xml.Serialization;

namespace lorvevia.run.Protocol.Impl
{
    [XmlRoot("OWNERS", IsNullable = false)]
    public class OwnersExt
    {
        [XmlElement("OWNER")]
        public OwnerInfoExt[] Infos
        {
            get;
            set;
        }
    }
}
