// WCF message contracts of IQKEY_ServiceSoap (document/literal: <Op> in, <OpResponse><OpResult> out).
namespace lorvevia.GARROLIA {
    using MC = System.ServiceModel.MessageContractAttribute;
    using MB = System.ServiceModel.MessageBodyMemberAttribute;
    using DC = System.Runtime.Serialization.DataContractAttribute;
    using DM = System.Runtime.Serialization.DataMemberAttribute;

    /// <summary>
    /// Every body element and data member below uses this one namespace, so the service's XML must
    /// use it too for the elements to bind.
    /// </summary>
    internal static class Ns { internal const string N = "http://keyservice.example/GARROLIA_Service/"; }
    /// <summary>
    /// This is the body for calls that need only the session: ParamXML comes first, then ParamCRC.
    /// A null ParamXML is left out, but ParamCRC is a value type and is always written, even when
    /// it is 0.
    /// </summary>
    [DC(Namespace = Ns.N)] public class ParamBody { [DM(EmitDefaultValue = false, Order = 0)] public string ParamXML; [DM(Order = 1)] public uint ParamCRC; }
    /// <summary>
    /// This is the body for calls that also carry a record, in the order DataXML, ParamXML,
    /// ParamCRC. A null DataXML is left out, so the same shape works for requests with or without
    /// data.
    /// </summary>
    [DC(Namespace = Ns.N)] public class DataParamBody { [DM(EmitDefaultValue = false, Order = 0)] public string DataXML; [DM(EmitDefaultValue = false, Order = 1)] public string ParamXML; [DM(Order = 2)] public uint ParamCRC; }

    /// <summary>
    /// With IsWrapped false no wrapper element is added, so the Name of the Body member, here
    /// GetVersion, becomes the element directly inside the SOAP body.
    /// </summary>
    [MC(IsWrapped = false)] public class GetVersionRequest { [MB(Name = "GetVersion", Namespace = Ns.N)] public GetVersionRequestBody Body; }
    /// <summary>
    /// The contract is empty, so the request element has no children.
    /// </summary>
    [DC(Namespace = Ns.N)] public class GetVersionRequestBody { }
    /// <summary>
    /// Responses follow the same rule: their element is the operation name followed by Response.
    /// </summary>
    [MC(IsWrapped = false)] public class GetVersionResponse { [MB(Name = "GetVersionResponse", Namespace = Ns.N)] public GetVersionResponseBody Body; }
    /// <summary>
    /// The result string is read from the GetVersionResult child, and if that child is missing the
    /// field stays null.
    /// </summary>
    [DC(Namespace = Ns.N)] public class GetVersionResponseBody { [DM(EmitDefaultValue = false)] public string GetVersionResult; }

    /// <summary>
    /// StartSession also sends an empty body, which is how a session can be opened before any
    /// session id exists.
    /// </summary>
    [MC(IsWrapped = false)] public class StartSessionRequest { [MB(Name = "StartSession", Namespace = Ns.N)] public StartSessionRequestBody Body; }
    [DC(Namespace = Ns.N)] public class StartSessionRequestBody { }
    [MC(IsWrapped = false)] public class StartSessionResponse { [MB(Name = "StartSessionResponse", Namespace = Ns.N)] public StartSessionResponseBody Body; }
    /// <summary>
    /// The provider stores this result text as its session id and sends it back inside every later
    /// ParamXML.
    /// </summary>
    [DC(Namespace = Ns.N)] public class StartSessionResponseBody { [DM(EmitDefaultValue = false)] public string StartSessionResult; }

    /// <summary>
    /// GetKeyList carries no record, so its body derives from ParamBody and adds nothing.
    /// </summary>
    [MC(IsWrapped = false)] public class GetKeyListRequest { [MB(Name = "GetKeyList", Namespace = Ns.N)] public GetKeyListRequestBody Body; }
    /// <summary>
    /// Derived contracts declare no members, so the base's ParamXML and ParamCRC make up the whole
    /// body.
    /// </summary>
    [DC(Namespace = Ns.N)] public class GetKeyListRequestBody : ParamBody { }
    [MC(IsWrapped = false)] public class GetKeyListResponse { [MB(Name = "GetKeyListResponse", Namespace = Ns.N)] public GetKeyListResponseBody Body; }
    /// <summary>
    /// The result is XML text that the provider deserializes itself; at this layer it is only a
    /// string.
    /// </summary>
    [DC(Namespace = Ns.N)] public class GetKeyListResponseBody { [DM(EmitDefaultValue = false)] public string GetKeyListResult; }

    /// <summary>
    /// SetKeyName carries its record in DataXML, so it uses the DataParamBody shape.
    /// </summary>
    [MC(IsWrapped = false)] public class SetKeyNameRequest { [MB(Name = "SetKeyName", Namespace = Ns.N)] public SetKeyNameRequestBody Body; }
    [DC(Namespace = Ns.N)] public class SetKeyNameRequestBody : DataParamBody { }
    [MC(IsWrapped = false)] public class SetKeyNameResponse { [MB(Name = "SetKeyNameResponse", Namespace = Ns.N)] public SetKeyNameResponseBody Body; }
    [DC(Namespace = Ns.N)] public class SetKeyNameResponseBody { [DM(EmitDefaultValue = false)] public string SetKeyNameResult; }

    /// <summary>
    /// The owner list is requested with the session alone.
    /// </summary>
    [MC(IsWrapped = false)] public class GetOwnerListRequest { [MB(Name = "GetOwnerList", Namespace = Ns.N)] public GetOwnerListRequestBody Body; }
    [DC(Namespace = Ns.N)] public class GetOwnerListRequestBody : ParamBody { }
    [MC(IsWrapped = false)] public class GetOwnerListResponse { [MB(Name = "GetOwnerListResponse", Namespace = Ns.N)] public GetOwnerListResponseBody Body; }
    [DC(Namespace = Ns.N)] public class GetOwnerListResponseBody { [DM(EmitDefaultValue = false)] public string GetOwnerListResult; }

    /// <summary>
    /// GetOwnerListExt has the same session-only shape as GetOwnerList; only the element names
    /// differ.
    /// </summary>
    [MC(IsWrapped = false)] public class GetOwnerListExtRequest { [MB(Name = "GetOwnerListExt", Namespace = Ns.N)] public GetOwnerListExtRequestBody Body; }
    [DC(Namespace = Ns.N)] public class GetOwnerListExtRequestBody : ParamBody { }
    [MC(IsWrapped = false)] public class GetOwnerListExtResponse { [MB(Name = "GetOwnerListExtResponse", Namespace = Ns.N)] public GetOwnerListExtResponseBody Body; }
    [DC(Namespace = Ns.N)] public class GetOwnerListExtResponseBody { [DM(EmitDefaultValue = false)] public string GetOwnerListExtResult; }

    /// <summary>
    /// The provider sends the serialized owner as DataXML and reads the result text as either a
    /// SUCCESSFUL or an ERROR root.
    /// </summary>
    [MC(IsWrapped = false)] public class AddOwnerRequest { [MB(Name = "AddOwner", Namespace = Ns.N)] public AddOwnerRequestBody Body; }
    [DC(Namespace = Ns.N)] public class AddOwnerRequestBody : DataParamBody { }
    [MC(IsWrapped = false)] public class AddOwnerResponse { [MB(Name = "AddOwnerResponse", Namespace = Ns.N)] public AddOwnerResponseBody Body; }
    [DC(Namespace = Ns.N)] public class AddOwnerResponseBody { [DM(EmitDefaultValue = false)] public string AddOwnerResult; }

    /// <summary>
    /// The owner to reset is named by the record in DataXML.
    /// </summary>
    [MC(IsWrapped = false)] public class ResetOwnerLoginCountRequest { [MB(Name = "ResetOwnerLoginCount", Namespace = Ns.N)] public ResetOwnerLoginCountRequestBody Body; }
    [DC(Namespace = Ns.N)] public class ResetOwnerLoginCountRequestBody : DataParamBody { }
    [MC(IsWrapped = false)] public class ResetOwnerLoginCountResponse { [MB(Name = "ResetOwnerLoginCountResponse", Namespace = Ns.N)] public ResetOwnerLoginCountResponseBody Body; }
    [DC(Namespace = Ns.N)] public class ResetOwnerLoginCountResponseBody { [DM(EmitDefaultValue = false)] public string ResetOwnerLoginCountResult; }

    /// <summary>
    /// The provider reads the DelOwner result through the same SUCCESSFUL type as AddOwner and
    /// keeps only whether it succeeded.
    /// </summary>
    [MC(IsWrapped = false)] public class DelOwnerRequest { [MB(Name = "DelOwner", Namespace = Ns.N)] public DelOwnerRequestBody Body; }
    [DC(Namespace = Ns.N)] public class DelOwnerRequestBody : DataParamBody { }
    [MC(IsWrapped = false)] public class DelOwnerResponse { [MB(Name = "DelOwnerResponse", Namespace = Ns.N)] public DelOwnerResponseBody Body; }
    [DC(Namespace = Ns.N)] public class DelOwnerResponseBody { [DM(EmitDefaultValue = false)] public string DelOwnerResult; }

    /// <summary>
    /// The provider puts the serialized owner selection in DataXML and turns the result into an
    /// owner record, or null.
    /// </summary>
    [MC(IsWrapped = false)] public class GetOwnerInfoRequest { [MB(Name = "GetOwnerInfo", Namespace = Ns.N)] public GetOwnerInfoRequestBody Body; }
    [DC(Namespace = Ns.N)] public class GetOwnerInfoRequestBody : DataParamBody { }
    [MC(IsWrapped = false)] public class GetOwnerInfoResponse { [MB(Name = "GetOwnerInfoResponse", Namespace = Ns.N)] public GetOwnerInfoResponseBody Body; }
    [DC(Namespace = Ns.N)] public class GetOwnerInfoResponseBody { [DM(EmitDefaultValue = false)] public string GetOwnerInfoResult; }

    /// <summary>
    /// The owner whose picked-up keys are listed is selected through DataXML.
    /// </summary>
    [MC(IsWrapped = false)] public class GetOwnerPickedUpKeysRequest { [MB(Name = "GetOwnerPickedUpKeys", Namespace = Ns.N)] public GetOwnerPickedUpKeysRequestBody Body; }
    [DC(Namespace = Ns.N)] public class GetOwnerPickedUpKeysRequestBody : DataParamBody { }
    [MC(IsWrapped = false)] public class GetOwnerPickedUpKeysResponse { [MB(Name = "GetOwnerPickedUpKeysResponse", Namespace = Ns.N)] public GetOwnerPickedUpKeysResponseBody Body; }
    [DC(Namespace = Ns.N)] public class GetOwnerPickedUpKeysResponseBody { [DM(EmitDefaultValue = false)] public string GetOwnerPickedUpKeysResult; }

    /// <summary>
    /// Unlike the other list calls, GetLogList uses DataParamBody. The provider passes null data
    /// here, so DataXML is omitted and the CRC covers only the parameters and password.
    /// </summary>
    [MC(IsWrapped = false)] public class GetLogListRequest { [MB(Name = "GetLogList", Namespace = Ns.N)] public GetLogListRequestBody Body; }
    [DC(Namespace = Ns.N)] public class GetLogListRequestBody : DataParamBody { }
    [MC(IsWrapped = false)] public class GetLogListResponse { [MB(Name = "GetLogListResponse", Namespace = Ns.N)] public GetLogListResponseBody Body; }
    [DC(Namespace = Ns.N)] public class GetLogListResponseBody { [DM(EmitDefaultValue = false)] public string GetLogListResult; }

    /// <summary>
    /// Statuses of all key places are requested with the session alone.
    /// </summary>
    [MC(IsWrapped = false)] public class GetKeyPlaceStatusListRequest { [MB(Name = "GetKeyPlaceStatusList", Namespace = Ns.N)] public GetKeyPlaceStatusListRequestBody Body; }
    [DC(Namespace = Ns.N)] public class GetKeyPlaceStatusListRequestBody : ParamBody { }
    [MC(IsWrapped = false)] public class GetKeyPlaceStatusListResponse { [MB(Name = "GetKeyPlaceStatusListResponse", Namespace = Ns.N)] public GetKeyPlaceStatusListResponseBody Body; }
    [DC(Namespace = Ns.N)] public class GetKeyPlaceStatusListResponseBody { [DM(EmitDefaultValue = false)] public string GetKeyPlaceStatusListResult; }

    /// <summary>
    /// A single place status needs a selection in DataXML, hence DataParamBody.
    /// </summary>
    [MC(IsWrapped = false)] public class GetKeyPlaceStatusRequest { [MB(Name = "GetKeyPlaceStatus", Namespace = Ns.N)] public GetKeyPlaceStatusRequestBody Body; }
    [DC(Namespace = Ns.N)] public class GetKeyPlaceStatusRequestBody : DataParamBody { }
    [MC(IsWrapped = false)] public class GetKeyPlaceStatusResponse { [MB(Name = "GetKeyPlaceStatusResponse", Namespace = Ns.N)] public GetKeyPlaceStatusResponseBody Body; }
    [DC(Namespace = Ns.N)] public class GetKeyPlaceStatusResponseBody { [DM(EmitDefaultValue = false)] public string GetKeyPlaceStatusResult; }

    /// <summary>
    /// Statuses of all keys are requested with the session alone.
    /// </summary>
    [MC(IsWrapped = false)] public class GetKeyStatusListRequest { [MB(Name = "GetKeyStatusList", Namespace = Ns.N)] public GetKeyStatusListRequestBody Body; }
    [DC(Namespace = Ns.N)] public class GetKeyStatusListRequestBody : ParamBody { }
    [MC(IsWrapped = false)] public class GetKeyStatusListResponse { [MB(Name = "GetKeyStatusListResponse", Namespace = Ns.N)] public GetKeyStatusListResponseBody Body; }
    [DC(Namespace = Ns.N)] public class GetKeyStatusListResponseBody { [DM(EmitDefaultValue = false)] public string GetKeyStatusListResult; }

    /// <summary>
    /// A single key status is selected through DataXML.
    /// </summary>
    [MC(IsWrapped = false)] public class GetKeyStatusRequest { [MB(Name = "GetKeyStatus", Namespace = Ns.N)] public GetKeyStatusRequestBody Body; }
    [DC(Namespace = Ns.N)] public class GetKeyStatusRequestBody : DataParamBody { }
    [MC(IsWrapped = false)] public class GetKeyStatusResponse { [MB(Name = "GetKeyStatusResponse", Namespace = Ns.N)] public GetKeyStatusResponseBody Body; }
    [DC(Namespace = Ns.N)] public class GetKeyStatusResponseBody { [DM(EmitDefaultValue = false)] public string GetKeyStatusResult; }

    /// <summary>
    /// GetKeyHistrory is the element name used on the wire, so changing its spelling here would
    /// change the XML sent and received.
    /// </summary>
    [MC(IsWrapped = false)] public class GetKeyHistroryRequest { [MB(Name = "GetKeyHistrory", Namespace = Ns.N)] public GetKeyHistroryRequestBody Body; }
    [DC(Namespace = Ns.N)] public class GetKeyHistroryRequestBody : DataParamBody { }
    [MC(IsWrapped = false)] public class GetKeyHistroryResponse { [MB(Name = "GetKeyHistroryResponse", Namespace = Ns.N)] public GetKeyHistroryResponseBody Body; }
    [DC(Namespace = Ns.N)] public class GetKeyHistroryResponseBody { [DM(EmitDefaultValue = false)] public string GetKeyHistroryResult; }

    /// <summary>
    /// Unlike the key and owner lists, the booking list is selected by a record in DataXML.
    /// </summary>
    [MC(IsWrapped = false)] public class GetBookingListRequest { [MB(Name = "GetBookingList", Namespace = Ns.N)] public GetBookingListRequestBody Body; }
    [DC(Namespace = Ns.N)] public class GetBookingListRequestBody : DataParamBody { }
    [MC(IsWrapped = false)] public class GetBookingListResponse { [MB(Name = "GetBookingListResponse", Namespace = Ns.N)] public GetBookingListResponseBody Body; }
    [DC(Namespace = Ns.N)] public class GetBookingListResponseBody { [DM(EmitDefaultValue = false)] public string GetBookingListResult; }

    /// <summary>
    /// The booking to delete is given in DataXML.
    /// </summary>
    [MC(IsWrapped = false)] public class DelBookingRequest { [MB(Name = "DelBooking", Namespace = Ns.N)] public DelBookingRequestBody Body; }
    [DC(Namespace = Ns.N)] public class DelBookingRequestBody : DataParamBody { }
    [MC(IsWrapped = false)] public class DelBookingResponse { [MB(Name = "DelBookingResponse", Namespace = Ns.N)] public DelBookingResponseBody Body; }
    [DC(Namespace = Ns.N)] public class DelBookingResponseBody { [DM(EmitDefaultValue = false)] public string DelBookingResult; }

    /// <summary>
    /// The new booking is given in DataXML.
    /// </summary>
    [MC(IsWrapped = false)] public class AddBookingRequest { [MB(Name = "AddBooking", Namespace = Ns.N)] public AddBookingRequestBody Body; }
    [DC(Namespace = Ns.N)] public class AddBookingRequestBody : DataParamBody { }
    [MC(IsWrapped = false)] public class AddBookingResponse { [MB(Name = "AddBookingResponse", Namespace = Ns.N)] public AddBookingResponseBody Body; }
    [DC(Namespace = Ns.N)] public class AddBookingResponseBody { [DM(EmitDefaultValue = false)] public string AddBookingResult; }

    /// <summary>
    /// The group list is requested with the session alone.
    /// </summary>
    [MC(IsWrapped = false)] public class GetGroupListRequest { [MB(Name = "GetGroupList", Namespace = Ns.N)] public GetGroupListRequestBody Body; }
    [DC(Namespace = Ns.N)] public class GetGroupListRequestBody : ParamBody { }
    [MC(IsWrapped = false)] public class GetGroupListResponse { [MB(Name = "GetGroupListResponse", Namespace = Ns.N)] public GetGroupListResponseBody Body; }
    [DC(Namespace = Ns.N)] public class GetGroupListResponseBody { [DM(EmitDefaultValue = false)] public string GetGroupListResult; }

    /// <summary>
    /// The new group is given in DataXML.
    /// </summary>
    [MC(IsWrapped = false)] public class AddGroupRequest { [MB(Name = "AddGroup", Namespace = Ns.N)] public AddGroupRequestBody Body; }
    [DC(Namespace = Ns.N)] public class AddGroupRequestBody : DataParamBody { }
    [MC(IsWrapped = false)] public class AddGroupResponse { [MB(Name = "AddGroupResponse", Namespace = Ns.N)] public AddGroupResponseBody Body; }
    [DC(Namespace = Ns.N)] public class AddGroupResponseBody { [DM(EmitDefaultValue = false)] public string AddGroupResult; }

    /// <summary>
    /// The group to describe is selected through DataXML.
    /// </summary>
    [MC(IsWrapped = false)] public class GetGroupInfoRequest { [MB(Name = "GetGroupInfo", Namespace = Ns.N)] public GetGroupInfoRequestBody Body; }
    [DC(Namespace = Ns.N)] public class GetGroupInfoRequestBody : DataParamBody { }
    [MC(IsWrapped = false)] public class GetGroupInfoResponse { [MB(Name = "GetGroupInfoResponse", Namespace = Ns.N)] public GetGroupInfoResponseBody Body; }
    [DC(Namespace = Ns.N)] public class GetGroupInfoResponseBody { [DM(EmitDefaultValue = false)] public string GetGroupInfoResult; }

    /// <summary>
    /// The group to delete is given in DataXML.
    /// </summary>
    [MC(IsWrapped = false)] public class DelGroupRequest { [MB(Name = "DelGroup", Namespace = Ns.N)] public DelGroupRequestBody Body; }
    [DC(Namespace = Ns.N)] public class DelGroupRequestBody : DataParamBody { }
    [MC(IsWrapped = false)] public class DelGroupResponse { [MB(Name = "DelGroupResponse", Namespace = Ns.N)] public DelGroupResponseBody Body; }
    [DC(Namespace = Ns.N)] public class DelGroupResponseBody { [DM(EmitDefaultValue = false)] public string DelGroupResult; }

    /// <summary>
    /// The group and the member to add are given together in one DataXML record.
    /// </summary>
    [MC(IsWrapped = false)] public class AddMemberToGroupRequest { [MB(Name = "AddMemberToGroup", Namespace = Ns.N)] public AddMemberToGroupRequestBody Body; }
    [DC(Namespace = Ns.N)] public class AddMemberToGroupRequestBody : DataParamBody { }
    [MC(IsWrapped = false)] public class AddMemberToGroupResponse { [MB(Name = "AddMemberToGroupResponse", Namespace = Ns.N)] public AddMemberToGroupResponseBody Body; }
    [DC(Namespace = Ns.N)] public class AddMemberToGroupResponseBody { [DM(EmitDefaultValue = false)] public string AddMemberToGroupResult; }

    /// <summary>
    /// The group and the member to remove are given in DataXML.
    /// </summary>
    [MC(IsWrapped = false)] public class DelMemberFromGroupRequest { [MB(Name = "DelMemberFromGroup", Namespace = Ns.N)] public DelMemberFromGroupRequestBody Body; }
    [DC(Namespace = Ns.N)] public class DelMemberFromGroupRequestBody : DataParamBody { }
    [MC(IsWrapped = false)] public class DelMemberFromGroupResponse { [MB(Name = "DelMemberFromGroupResponse", Namespace = Ns.N)] public DelMemberFromGroupResponseBody Body; }
    [DC(Namespace = Ns.N)] public class DelMemberFromGroupResponseBody { [DM(EmitDefaultValue = false)] public string DelMemberFromGroupResult; }

    /// <summary>
    /// The group and the key to add are given in DataXML.
    /// </summary>
    [MC(IsWrapped = false)] public class AddKeyToGroupRequest { [MB(Name = "AddKeyToGroup", Namespace = Ns.N)] public AddKeyToGroupRequestBody Body; }
    [DC(Namespace = Ns.N)] public class AddKeyToGroupRequestBody : DataParamBody { }
    [MC(IsWrapped = false)] public class AddKeyToGroupResponse { [MB(Name = "AddKeyToGroupResponse", Namespace = Ns.N)] public AddKeyToGroupResponseBody Body; }
    [DC(Namespace = Ns.N)] public class AddKeyToGroupResponseBody { [DM(EmitDefaultValue = false)] public string AddKeyToGroupResult; }

    /// <summary>
    /// The group and the key to remove are given in DataXML; like every response here, the answer
    /// is one result string.
    /// </summary>
    [MC(IsWrapped = false)] public class DelKeyFromGroupRequest { [MB(Name = "DelKeyFromGroup", Namespace = Ns.N)] public DelKeyFromGroupRequestBody Body; }
    [DC(Namespace = Ns.N)] public class DelKeyFromGroupRequestBody : DataParamBody { }
    [MC(IsWrapped = false)] public class DelKeyFromGroupResponse { [MB(Name = "DelKeyFromGroupResponse", Namespace = Ns.N)] public DelKeyFromGroupResponseBody Body; }
    [DC(Namespace = Ns.N)] public class DelKeyFromGroupResponseBody { [DM(EmitDefaultValue = false)] public string DelKeyFromGroupResult; }
}
