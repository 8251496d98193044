/*
 * Authentication request; it derives from Request rather than LocalizedRequest, so it sends no
 * Language field.
 */
namespace QuadeDor.WebAPI
{
    public class AuthenticateRequest : Request
    {
        public string PasswordHash { get; set; }
        public string UserName { get; set; }

        public AuthenticateRequest() : base() { }
    }
}
