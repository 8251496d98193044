/*
 * Holds the zone list read from XML and builds a tree: one root, a partition node for each number
 * from 1 to PARTITION_QUANTITY, and zone nodes under the partition each item names.
 */
using dsc.run.Notices;
using System.Collections.Generic;
using System.Xml.Serialization;
namespace dsc.run.Config
{
    [XmlRoot("DocumentElement", Namespace = "", IsNullable = false)]
    public class DSCConfiguration
    {
        [XmlElement("Zones")]
        public List<DSCItem> Items { get; set; }

        public ConfigTree CreateTree()
        {
            ConfigTree tree = new ConfigRoot();

            int number = 1;
            while (number <= Consts.PARTITION_QUANTITY)
            {
                ConfigPartition partition = new ConfigPartition(number);
                tree.Children.Add(partition);
                // Items naming partition 0, or any number above 8, are attached to no node.
                Items.FindAll(i => i.PartitionNumber == number).ForEach(i => partition.Children.Add(new ConfigZone(i.Number)));
                number++;
            }

            return tree;
        }
    }
}
