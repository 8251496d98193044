/*
 * Asks for the rules of the one access group named by AccessGroupToken.
 */
namespace QuadeDor.WebAPI
{
    public class AccessGroupGetRulesRequest : LocalizedRequest
    {
        public int AccessGroupToken { get; set; }

        public AccessGroupGetRulesRequest() : base() { }
    }
}
