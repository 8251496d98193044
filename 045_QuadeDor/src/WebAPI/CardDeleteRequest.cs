/*
 * Card delete request; card tokens go in the inherited Tokens list.
 */
namespace QuadeDor.WebAPI
{
    public class CardDeleteRequest : DeleteRequest
    {
        public CardDeleteRequest() : base() { }
    }
}
