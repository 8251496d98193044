/*
 * One XML record that pairs a zone number with its partition number; both default to 0.
 */
using System.Xml.Serialization;
using dsc.run.Notices;
using System.ComponentModel;

namespace dsc.run.Config
{
    public class DSCItem
    {
        [XmlElement("Zone"), DefaultValue(0)]
        public int Number { get; set; }

        [XmlElement("Partitions"), DefaultValue(0)]
        public int PartitionNumber { get; set; }
    }
}
