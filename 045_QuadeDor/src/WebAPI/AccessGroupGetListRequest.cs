/*
 * List request for access groups, using only the Limit, StartToken and SubscriptionEnabled fields
 * it inherits.
 */
namespace QuadeDor.WebAPI
{
    public class AccessGroupGetListRequest : GetListRequest
    {
        public AccessGroupGetListRequest() : base() { }
    }
}
