/*
 * Base of the list requests; Limit and StartToken are left out of the JSON when 0, while
 * SubscriptionEnabled has no such rule.
 */
namespace QuadeDor.WebAPI
{
    public class GetListRequest : LocalizedRequest
    {
        public int Limit { get; set; }
        public int StartToken { get; set; }
        public bool SubscriptionEnabled { get; set; }

        public bool ShouldSerializeLimit() { return (this.Limit != 0); }
        public bool ShouldSerializeStartToken() { return (this.StartToken != 0); }
    }
}
