/*
 * Event message: an access-granted flag, a code and a color number, plus Token and Name from
 * Details.
 */
namespace QuadeDor.WebAPI
{
    public class MessageDetails : Details
    {
        public bool AccessGranted { get; set; }
        public int Code { get; set; }
        public int Color { get; set; }
    }
}
