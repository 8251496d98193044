/*
 * XML OWNER_PARAMETER element that carries only an owner Id.
 */
using System.Xml.Serialization;

namespace lorvevia.run.Protocol.Impl
{
    [XmlRoot("OWNER_PARAMETER", IsNullable = false)]
    public class OwnerParam : OwnerIdBase
    {
    }
}
