/*
 * One access rule: a door token, a schedule token and a pass counter, all plain ints.
 */
namespace QuadeDor.WebAPI
{
    public class AccessRuleDetails
    {
        public int DoorToken { get; set; }
        public int PassCounter { get; set; }
        public int ScheduleToken { get; set; }
    }
}
