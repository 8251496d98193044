/*
 * Base of the set replies; ResultToken carries the token the server returns.
 */
namespace QuadeDor.WebAPI
{
    public class SetResponse : LocalizedResponse
    {
        public int ResultToken { get; set; }
    }
}
