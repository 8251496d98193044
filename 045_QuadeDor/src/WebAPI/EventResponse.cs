/*
 * Event reply with the same members as EventGetListResponse: events, devices, doors and column
 * data, plus the inherited NextToken.
 */
using System.Collections.Generic;

namespace QuadeDor.WebAPI
{
    public class EventResponse : GetListResponse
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
