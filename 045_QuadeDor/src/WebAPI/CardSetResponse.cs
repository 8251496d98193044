/*
 * Card set reply; the card's token comes back in ResultToken.
 */
namespace QuadeDor.WebAPI
{
    public class CardSetResponse : SetResponse
    {
        public CardSetResponse() : base() { }
    }
}
