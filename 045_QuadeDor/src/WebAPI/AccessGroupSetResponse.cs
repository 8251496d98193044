/*
 * Set reply for an access group; the group's token arrives in ResultToken.
 */
namespace QuadeDor.WebAPI
{
    public class AccessGroupSetResponse : SetResponse
    {
        public AccessGroupSetResponse() : base() { }
    }
}
