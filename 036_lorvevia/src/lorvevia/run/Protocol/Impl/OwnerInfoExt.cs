/*
 * Extended owner record for an OWNERS list, adding a deletion status that Equals does not compare.
 */
using System.Xml.Serialization;

namespace lorvevia.run.Protocol.Impl
{
    public class OwnerInfoExt : OwnerInfoExtBase
    {
        [XmlAttribute("DEL_STAT")]
        public string DelState
        {
            get;
            set;
        }
    }
}
