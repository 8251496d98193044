/*
 * Door set reply; the token comes back in ResultToken.
 */
namespace QuadeDor.WebAPI
{
    public class DoorSetResponse : SetResponse
    {
        public DoorSetResponse() : base() { }
    }
}
