/*
 * Partition node of a config tree; Create adds its number as partition_number and then runs the
 * base creation.
 */
namespace dsc.run.Config
{
    public class ConfigPartition : ConfigTree{
        public ConfigPartition(int number){
            Number = number;
            Type = "DSC_PARTITION";
        }
        public override void Create(string parentId){
            Parameters.Add("partition_number", Number);
            base.Create(parentId);
        }
    }
}
