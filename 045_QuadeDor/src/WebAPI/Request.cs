/*
 * Base of every request; UserSID is left out of the JSON when null.
 */
namespace QuadeDor.WebAPI
{
    public class Request
    {
        public string UserSID { get; set; }

        public bool ShouldSerializeUserSID() { return this.UserSID != null; }
    }
}
