// The data half of the AeosWebServiceType service reference: the schema types the driver fills or reads carry
// those members; the others the client wrappers name are left without members.
using System;
namespace JalmeMex.run {
/// <summary>
/// OnLine is the only member. TemplateInfo holds this enum, while EntranceGroupInfo keeps its
/// UnitOfAuthType as a plain string.
/// </summary>
public enum UnitOfAuthType { OnLine }
/// <summary>
/// Entrance is the only member, and it is used as TemplateItem.AuthorisationType.
/// </summary>
public enum AuthSubject { Entrance }
/// <summary>
/// EntranceId ties an access point to the EntranceInfo with that Id.
/// </summary>
public class AccessPointInfo { public long Id; public string Name; public string Type; public long EntranceId; }
public class AccessPointSearchInfo { public AccessPointSearchInfoAccessPointInfo AccessPointInfo; }
/// <summary>
/// Has no members, so an AccessPointSearchInfo carries no filter values.
/// </summary>
public class AccessPointSearchInfoAccessPointInfo { }
public class UnconfirmedAccessPointSearchInfo { public UnconfirmedAccessPointSearchInfoAccessPointInfo AccessPointInfo; }
/// <summary>
/// An unconfirmed access point is searched by Name and Type only.
/// </summary>
public class UnconfirmedAccessPointSearchInfoAccessPointInfo { public string Name; public string Type; }
public class EntranceInfo { public long Id; public string Name; public string Description; }
public class EntranceSearchInfo { public EntranceInfo EntranceInfo; }
/// <summary>
/// EntranceIdList holds the Id values of the EntranceInfo records in the group.
/// </summary>
public class EntranceGroupInfo { public long Id; public string Name; public string Description; public string UnitOfAuthType; public long[] EntranceIdList; }
public class EntranceGroupSearchInfo { public EntranceGroupInfo EntranceGroupInfo; }
/// <summary>
/// Under the XmlSerializer Specified convention, Id is written only when IdSpecified is true.
/// Leaving it false sends an employee with no Id.
/// </summary>
public class EmployeeInfo { public long Id; public bool IdSpecified; public string LastName; public string PersonnelNo; }
/// <summary>
/// FirstPhoto gives only the image Id, not the picture bytes.
/// </summary>
public class EmployeeInfoComplete { public EmployeeInfo EmployeeInfo; public CarrierImageInfo FirstPhoto; }
public class EmployeeSearchInfo { public EmployeeInfo EmployeeInfo; }
public class CarrierImageInfo { public long Id; }
/// <summary>
/// Attaches one picture, as Type plus raw Picture bytes in CarrierImageAddImage, to the carrier
/// named by CarrierId.
/// </summary>
public class CarrierImageAdd { public long CarrierId; public CarrierImageAddImage Image; }
public class CarrierImageAddImage { public string Type; public byte[] Picture; }
/// <summary>
/// Removing an image needs both the carrier id and the image id.
/// </summary>
public class CarrierImageRemove { public long CarrierId; public long ImageId; }
/// <summary>
/// IdentifierType holds the Id of an IdentifierTypeInfo, and BadgeNumber is text.
/// </summary>
public class CarrierIdentifierData { public long CarrierId; public long IdentifierType; public string BadgeNumber; }
public class IdentifierTypeInfo { public long Id; }
/// <summary>
/// A template is an array of TemplateItem, each pairing a subject id with a schedule id.
/// </summary>
public class TemplateInfo { public long Id; public string Name; public string Description; public UnitOfAuthType UnitOfAuthType; public TemplateItem[] TemplateItem; }
/// <summary>
/// Each of the three values has its own Specified flag, and a value with its flag left false is not
/// serialized.
/// </summary>
public class TemplateItem { public long SubjectId; public bool SubjectIdSpecified; public long ScheduleId; public bool ScheduleIdSpecified; public AuthSubject AuthorisationType; public bool AuthorisationTypeSpecified; }
public class TemplateSearchInfo { public TemplateInfo TemplateInfo; }
/// <summary>
/// Chain of online grants: ProfileInfo holds AuthorisationOnline, which holds an array of
/// TemplateAuthorisationOnline, each enabling one template for CarrierId.
/// </summary>
public class ProfileInfo { public long CarrierId; public AuthorisationOnline AuthorisationOnline; }
public class AuthorisationOnline { public TemplateAuthorisationOnline[] TemplateAuthorisation; }
/// <summary>
/// DateFrom has no Specified flag, so it is always written. DateUntil is written only when
/// DateUntilSpecified is true.
/// </summary>
public class TemplateAuthorisationOnline { public bool Enabled; public long TemplateId; public DateTime DateFrom; public DateTime DateUntil; public bool DateUntilSpecified; }
/// <summary>
/// A schedule is an array of DayPeriodInfo, and Type is a free string.
/// </summary>
public class DayTimeScheduleInfo { public long Id; public string Name; public string Description; public string Type; public DayPeriodInfo[] DayPeriod; }
/// <summary>
/// Each period runs from StartDay/StartHour/StartMinute to EndDay/EndHour/EndMinute. These are
/// plain ints with no range check in this type.
/// </summary>
public class DayPeriodInfo { public int StartDay; public int StartHour; public int StartMinute; public int EndDay; public int EndHour; public int EndMinute; }
public class ErrorInfo { }
public class AccessPointChange { }
public class ApbZoneInfo { }
public class ApbZoneSearchInfo { }
public class AreaInfo { }
public class AssignedIdentifierSearchInfo { }
public class BlockReasonInfo { }
public class BlockReasonSearch { }
public class CarInfo { }
public class CarInfoComplete { }
public class CarSearchInfo { }
public class CarrierAttachmentAdd { }
public class CarrierAttachmentChange { }
public class CarrierAttachmentInfo { }
public class CarrierAttachmentRemove { }
public class CarrierBlockData { }
public class CarrierGroupIdResult { }
public class CarrierGroupInfo { }
public class CarrierGroupSearchInfo { }
public class CarrierIdAddCountGroup { }
public class CarrierIdListSetCarrierGroup { }
public class CarrierIdRemoveCountGroup { }
public class CarrierInfo { }
public class CarrierPresenceInfo { }
public class CarrierPresenceSearchinfo { }
public class CarrierStateChange { }
public class CarrierStateInfo { }
public class ContactPersonInfo { }
public class ContractorInfo { }
public class ContractorInfoComplete { }
public class ContractorSearchInfo { }
public class CountGroupInfo { }
public class CountGroupSearchInfo { }
public class CountZoneCountGroupAmountInfo { }
public class CountZoneCountGroupConfigurationInfo { }
public class CountZoneInfo { }
public class CountZoneManagerInfo { }
public class CountZoneManagerSearchInfo { }
public class CountZoneSearchInfo { }
public class CountryInfo { }
public class CountrySearchInfo { }
public class DepartmentInfo { }
public class DepartmentSearchInfo { }
public class EntranceZoneInfo { }
public class EntranceZoneSearchInfo { }
public class EventInfo { }
public class EventSearchInfo { }
public class EventTypeInfo { }
public class EventTypeSearchInfo { }
public class FreeFieldCategoryInfo { }
public class FreeFieldCategorySearchInfo { }
public class FreeFieldDefinitionInfo { }
public class FreeFieldDefinitionSearchInfo { }
public class GuideInfo { }
public class HolidayInfo { }
public class HolidaySearchInfo { }
public class IdentifierAndCarrierIdListIdentifierAndCarrierId { }
public class IdentifierAuthenticationKeyReset { }
public class IdentifierBlockData { }
public class IdentifierData { }
public class IdentifierIdAuthenticationKeySet { }
public class IdentifierInfo { }
public class IdentifierReplaceData { }
public class IdentifierSearchInfo { }
public class IdentifierWithAuthenticationKey { }
public class IdentifierWithAuthenticationKeyAdd { }
public class IdentifierWithdraw { }
public class LoXSLockerInfo { }
public class LoXSLockerSearchInfo { }
public class LoXSTerminalInfo { }
public class LoXSTerminalSearchInfo { }
public class LogInfo { }
public class LogSearchInfo { }
public class LogTypeInfo { }
public class LogTypeSearchInfo { }
public class OrganizationInfo { }
public class PermitInfo { }
public class PermitSearchInfo { }
public class PermitWithdraw { }
public class PersonIdInfo { }
public class PersonIdSearchInfo { }
public class PersonInfo { }
public class PersonSearchInfo { }
public class ProfileInfoBase { }
public class RegionInfo { }
public class SecurityLevelScenarioInfo { }
public class SecurityLevelScenarioSearchInfo { }
public class SecurityLevelTemplateInfo { }
public class SecurityLevelTemplateSearchInfo { }
public class SecurityLevelTypeInfo { }
public class SecurityLevelTypeSearchInfo { }
public class UnconfirmedAccessPointInfo { }
public class UnitInfo { }
public class VendorInfo { }
public class VendorSearchInfo { }
public class VerificationInfo { }
public class VersionInfo { }
public class VisitInfo { }
public class VisitSearchInfo { }
public class VisitorInfo { }
public class VisitorInfoComplete { }
public class VisitorSearchInfo { }
}
