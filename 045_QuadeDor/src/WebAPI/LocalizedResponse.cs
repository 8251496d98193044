/*
 * Reply-side Language, with no serialization rule.
 */
namespace QuadeDor.WebAPI
{
    public class LocalizedResponse : Response
    {
        public string Language { get; set; }
    }
}
