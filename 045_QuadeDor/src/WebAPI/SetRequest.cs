/*
 * Base of the set requests; ResultTokenRequired starts true, and Token is left out of the JSON
 * when it is 0, while Name has no such rule.
 */
namespace QuadeDor.WebAPI
{
    public class SetRequest : LocalizedRequest
    {
        public string Name { get; set; }
        public int Token { get; set; }
        public bool ResultTokenRequired { get; set; }

        public bool ShouldSerializeToken() { return (this.Token != 0); }

        public SetRequest() : base() { ResultTokenRequired = true; }
    }
}
