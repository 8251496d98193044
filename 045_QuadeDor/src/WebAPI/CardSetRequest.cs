/*
 * Set request for one card, tied to a user through UserToken; ResultTokenRequired defaults to true
 * through SetRequest.
 */
using System;

namespace QuadeDor.WebAPI
{
    public class CardSetRequest : SetRequest
    {
        public bool AntipassbackDisabled { get; set; }
        public string Code { get; set; }
        public string ConfirmationUrl { get; set; }
        public bool Disalarm { get; set; }
        public string Email { get; set; }
        public string EmailRequestCode { get; set; }
        public IdType IdentifierType { get; set; }
        public string PIN { get; set; }
        public bool Security { get; set; }
        public IdStatus Status { get; set; }
        public bool VIP { get; set; }
        public DateTime ValidFrom { get; set; }
        /// <summary>
        /// Derived flag that is true unless ValidFrom is still default(DateTime), so an unset date
        /// reads as not used; Json.NET writes it along with the date.
        /// </summary>
        public bool ValidFromUsed { get { return this.ValidFrom != (default(DateTime)); } }
        public DateTime ValidTo { get; set; }
        /// <summary>
        /// The same rule for ValidTo: default(DateTime) makes the flag false.
        /// </summary>
        public bool ValidToUsed { get { return this.ValidTo != (default(DateTime)); } }
        public int UserToken { get; set; }

        public CardSetRequest() : base() { }
    }
}
