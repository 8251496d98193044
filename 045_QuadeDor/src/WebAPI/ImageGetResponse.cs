/*
 * Image reply that carries the image as a Base64 string.
 */
namespace QuadeDor.WebAPI
{
    public class ImageGetResponse : LocalizedResponse
    {
        public string ImageBase64 { get; set; }

        public ImageGetResponse() : base() { }
    }
}
