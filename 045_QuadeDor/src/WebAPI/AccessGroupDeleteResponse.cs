/*
 * Reply to an access group delete; it adds nothing to DeleteResponse.
 */
namespace QuadeDor.WebAPI
{
    public class AccessGroupDeleteResponse : DeleteResponse
    {
        public AccessGroupDeleteResponse() : base() { }
    }
}
