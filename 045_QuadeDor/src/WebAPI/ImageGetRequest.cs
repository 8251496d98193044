/*
 * Asks for one image by ImageToken; the reply is an ImageGetResponse.
 */
namespace QuadeDor.WebAPI
{
    public class ImageGetRequest : LocalizedRequest
    {
        public int ImageToken { get; set; }
    }
}
