/*
 * Delete request for access groups; the tokens to delete go in the inherited Tokens list.
 */
namespace QuadeDor.WebAPI
{
    public class AccessGroupDeleteRequest : DeleteRequest
    {
        public AccessGroupDeleteRequest() : base() { }
    }
}
