/*
 * Web API card record. UserCardExtensions read Code as ten uppercase hex digits and skip cards
 * whose code is not in that form.
 */
namespace QuadeDor.WebAPI
{
    using System;
    public class CardDetails : Details
    {
        public bool AntipassbackDisabled { get; set; }
        public string Code { get; set; }
        public string ConfirmationUrl { get; set; }
        public bool Disalarm { get; set; }
        public string Email { get; set; }
        public string EmailRequestCode { get; set; }
        public IdType IdentifierType { get; set; }
        public string UserName { get; set; }
        public string PIN { get; set; }
        public bool Security { get; set; }
        public IdStatus Status { get; set; }
        public int UserToken { get; set; }
        public int UserType { get; set; }
        public bool VIP { get; set; }
        public DateTime ValidTo { get; set; }
        public bool ValidToUsed
        {
            get
            {
                // False only while ValidTo equals default(DateTime), whether never set or set to
                // exactly that value.
                return !Equals(this.ValidTo, default(DateTime));
            }
        }
    }
}
