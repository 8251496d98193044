/*
 * Door set request; all its field names appear on DoorDetails, Token is left out when it is 0, and
 * ResultTokenRequired defaults to true through SetRequest. GroupName is sent as a name, with no
 * group token.
 */
namespace QuadeDor.WebAPI
{
    public class DoorSetRequest : SetRequest
    {
        public int AntipassbackMasterToken { get; set; }
        public int AntipassbackMode { get; set; }
        public int DeviceToken { get; set; }
        public bool DoorForcedAlarmEnabled { get; set; }
        public bool DoorLeftOpenAlarmEnabled { get; set; }
        public int DoorTime { get; set; }
        public string GroupName { get; set; }
        public bool InvertedDirection { get; set; }
        public int PINTime { get; set; }
        public int TemplateToken { get; set; }
        public int UnknownCardsAlarm { get; set; }
    }
}
