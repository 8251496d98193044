/*
 * Schedule set reply; the token comes back in ResultToken.
 */
namespace QuadeDor.WebAPI
{
    public class ScheduleSetResponse : SetResponse
    {
        public ScheduleSetResponse() : base() { }
    }
}
