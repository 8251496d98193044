/*
 * Zone node of a config tree; Create adds its number as zone_number and then runs the base
 * creation.
 */
namespace dsc.run.Config
{
    public class ConfigZone : ConfigTree{
        public ConfigZone(int number){
            Number = number;
            Type = "DSC_ZONE";
        }
        public override void Create(string parentId){
            Parameters.Add("zone_number", Number);
            base.Create(parentId);
        }
    }
}
