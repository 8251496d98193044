/*
 * Adds Language, which is left out of the JSON when null.
 */
namespace QuadeDor.WebAPI
{
    public class LocalizedRequest : Request
    {
        public string Language { get; set; }

        public bool ShouldSerializeLanguage() { return Language != null; }
    }
}
