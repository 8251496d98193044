/*
 * Card list filter: UserTokenUsed is true for any nonzero UserToken, and Json.NET serializes that
 * public getter too.
 */
using System.Collections.Generic;

namespace QuadeDor.WebAPI
{
    public class CardGetListRequest : GetListRequest
    {
        public List<string> CardCodes { get; set; }
        public int UserToken { get; set; }
        public bool UserTokenUsed { get { return this.UserToken != 0; } }
        public List<int> UserTypes { get; set; }

        public CardGetListRequest() : base() { }
    }
}
