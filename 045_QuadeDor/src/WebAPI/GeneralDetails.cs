/*
 * Reference used for an event's department, device, sender and user; AdditionalFields goes through
 * NameValuePairConverter, so it accepts array or object JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace QuadeDor.WebAPI
{
    public class GeneralDetails : Details
    {
        public string EmployeeNumber { get; set; }
        public string Post { get; set; }
        [JsonConverter(typeof(NameValuePairConverter))]
        public Dictionary<string, string> AdditionalFields { get; set; }
    }
}
