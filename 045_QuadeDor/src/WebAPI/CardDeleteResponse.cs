/*
 * Card delete reply; it adds nothing to DeleteResponse.
 */
namespace QuadeDor.WebAPI
{
    public class CardDeleteResponse : DeleteResponse
    {
        public CardDeleteResponse() : base() { }
    }
}
