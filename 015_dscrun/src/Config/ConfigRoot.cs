/*
 * Top node of a config tree, typed DSC, with number 1.
 */
namespace dsc.run.Config
{
    public class ConfigRoot : ConfigTree{
        public ConfigRoot(){
            Number = 1;
            Type = "DSC";
        }
    }
}
