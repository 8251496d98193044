/*
 * Card list reply; the Card list holds the returned CardDetails.
 */
using System.Collections.Generic;

namespace QuadeDor.WebAPI
{
    public class CardGetListResponse : GetListResponse
    {
        public List<CardDetails> Card { get; set; }

        public CardGetListResponse() : base() { }
    }
}
