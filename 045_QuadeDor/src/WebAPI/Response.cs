/*
 * Base of every reply; it carries UserSID with no serialization rule.
 */
namespace QuadeDor.WebAPI
{
    public class Response
    {
        public string UserSID { get; set; }
    }
}
