/*
 * Command request: Token is left out of the JSON when null, as the parameterless constructor
 * leaves it.
 */
namespace QuadeDor.WebAPI
{
    public class CommandRequest : LocalizedRequest
    {
        public int? Token { get; set; }

        public bool ShouldSerializeToken() { return Token.HasValue; }

        public CommandRequest() { }
        public CommandRequest(int token) { Token = token; }
    }
}
