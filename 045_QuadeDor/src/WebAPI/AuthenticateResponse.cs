/*
 * Authentication reply that holds only the inherited UserSID.
 */
namespace QuadeDor.WebAPI
{
    public class AuthenticateResponse : Response
    {
        public AuthenticateResponse() : base() { }
    }
}
