/*
 * One event as read from an event list reply, with nested references to its department, device,
 * sender and user, and a message.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace QuadeDor.WebAPI
{
    public class EventDetails
    {
        public int ModificationStatus { get; set; }
        public int Token { get; set; }
        /// <summary>
        /// NameValuePairConverter reads this dictionary from either an array of Name and Value
        /// objects or a plain JSON object.
        /// </summary>
        [JsonConverter(typeof(NameValuePairConverter))]
        public Dictionary<string, string> AdditionalFields { get; set; }
        public string CardCode { get; set; }
        public GeneralDetails Department { get; set; }
        public GeneralDetails Device { get; set; }
        public bool EventFilterPassed { get; set; }

        public int IconToken { get; set; }
        public DateTime Issued { get; set; }
        public MessageDetails Message { get; set; }
        /// <summary>
        /// Held as a string, unlike the int PhotoToken on EmployeeDetails.
        /// </summary>
        public string PhotoToken { get; set; }
        public List<bool> PhotoverificationFiltersPassed { get; set; }
        public GeneralDetails Sender { get; set; }
        public GeneralDetails User { get; set; }
    }
}
