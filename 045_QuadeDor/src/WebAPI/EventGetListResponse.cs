/*
 * Event list reply holding events, device and door lists, and column data; it has the same members
 * as EventResponse, and NextToken comes from GetListResponse.
 */
using System.Collections.Generic;

namespace QuadeDor.WebAPI
{
    public class EventGetListResponse : GetListResponse
    {
        public List<EventDetails> Event { get; set; }
        public List<DeviceDetails> Device { get; set; }
        public List<DoorDetails> Door { get; set; }
        public List<string> EventColumns { get; set; }
        public int PhotoverificationColumnCount { get; set; }
        public List<string> PhotoverificationColumns { get; set; }
        public int PhotoverificationRowCount { get; set; }
    }
}
