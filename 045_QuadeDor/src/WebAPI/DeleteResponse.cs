/*
 * Base of the delete replies, with only Language and UserSID.
 */
namespace QuadeDor.WebAPI
{
    public class DeleteResponse : LocalizedResponse
    {
        public DeleteResponse() : base() { }
    }
}
