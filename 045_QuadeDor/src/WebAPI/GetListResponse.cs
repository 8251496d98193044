/*
 * Base of the list replies; NextToken is the only field it adds.
 */
namespace QuadeDor.WebAPI
{
    public class GetListResponse : LocalizedResponse
    {
        public int NextToken { get; set; }
    }
}
