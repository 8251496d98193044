// Generated Swagger model types of the access system's Open API that the part's models and API interfaces
// name but whose files are absent: the ones the driver reads carry the members it uses, the rest are bare.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using RestSharp;

namespace IO.Swagger.Model
{
    /// <summary>
    /// An enum with no members still holds any int by cast; its default is 0.
    /// </summary>
    public enum AccessDomainType { }
    public enum AccessRightType { }
    /// <summary>
    /// AllProfileTypes is the only named value, so the default 0 has no name.
    /// </summary>
    public enum AccessRightType1 { AllProfileTypes = 1 }
    public enum CardLinkStates { }

    public class ErrorMessage
    {
        /// <summary>
        /// Newtonsoft ignores unknown JSON members, so a body without these fields leaves ErrorCode
        /// at 0 and Message null.
        /// </summary>
        public int ErrorCode { get; set; }
        public string Message { get; set; }
        /// <summary>The error body of a failed call; an empty or non-JSON body gives an empty message.</summary>
        public static ErrorMessage Deserialize(IRestResponse response)
        {
            // A null response becomes "", which deserializes to null and so to a new ErrorMessage;
            // text such as a plain error page, or a JSON array, throws a JsonException and lands
            // whole in Message.
            try { return JsonConvert.DeserializeObject<ErrorMessage>(response?.Content ?? "") ?? new ErrorMessage(); }
            catch (JsonException) { return new ErrorMessage { Message = response.Content }; }
        }
    }
    /// <summary>
    /// The nesting mirrors the JSON shape {"Value":{"Devices":[{"Id":...,"DeviceAddress":...}]}}; a
    /// missing level leaves that property null.
    /// </summary>
    public class Device { public DeviceValue Value { get; set; } }
    public class DeviceValue { public List<DeviceValueDevices> Devices { get; set; } }
    public class DeviceValueDevices
    {
        public string Id { get; set; }
        public string DeviceAddress { get; set; }
    }
    /// <summary>
    /// A body without a Value array leaves the list null, not empty.
    /// </summary>
    public class GetPersonsOutput { public List<GetPersonOutput2> Value { get; set; } }
    public class PersonBaseDataOutput2
    {
        public string PersonId { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string PersonalNumber { get; set; }
    }
    /// <summary>
    /// Newtonsoft reads a base64 string into this byte array and writes it back as base64.
    /// </summary>
    public class PersonImageDataOutput2 { public byte[] Image { get; set; } }
    public class PersonTenantFreeFieldsOutput
    {
        public string Text11 { get; set; }
        public string Text12 { get; set; }
        public string Text13 { get; set; }
    }
    /// <summary>
    /// Bare types from here down have no members: any JSON object read into one yields an empty
    /// instance with every field dropped, and writing one gives {}.
    /// </summary>
    public class AssignTransitionalBadgeInput { }
    public class AssignTransitionalBadgeOutputWithTime { }
    public class BadgeParameters { }
    public class BlockHierarchyInput { }
    public class BlockPersonInput { }
    public class CreateFieldConfigurationOutput { }
    public class CreateLocationInput { }
    public class CreateLocationOutput { }
    public class CreateLoginInput { }
    public class CreateLoginOutput { }
    public class CreateUpdatePlannedProfilesInput { }
    public class CreateViewInput { }
    public class CreateViewOutputWithTime { }
    public class CreateViewResource { }
    public class CreateWorkstationInput { }
    public class CreateWorkstationOutput { }
    public class CurrentUserInfoOutputWithTime { }
    public class Detail { }
    public class ExecuteCommandOutputWithTime { }
    public class GenericResponseOfGetClientApplicationOutput { }
    public class GenericResponseOfGetInformationOutput { }
    public class GetAccessDomainsOutputWithTime { }
    public class GetAccessRightsOutputWithTime { }
    public class GetAlarmZoneSwitchOutput { }
    public class GetAuthorisedViewsWithTime { }
    public class GetBadgeOutput2 { }
    public class GetCommandsOutputWithTime { }
    public class GetHierarchyOutputWithTime { }
    public class GetHomeFloorOutputWithTime { }
    /// <summary>
    /// The numbered variants are distinct types, so a value of one cannot stand for another.
    /// </summary>
    public class GetKeyOutput { }
    public class GetKeyOutput1 { }
    public class GetKeyOutput2 { }
    public class GetKeyRingOutput { }
    public class GetKeyRingsOutputWithTime { }
    public class GetKeysOutputWithTime { }
    public class GetLanguageOutputWithTime { }
    public class GetLocationAuthorisationsOutputWithTime { }
    public class GetLocationsOutputWithTime { }
    public class GetLoginsOutput { }
    public class GetOdataLocationAuthorisationsOutputWithTime { }
    public class GetParameterOutputWithTime { }
    public class GetPlannedProfilesOutputWithTime { }
    public class GetSystemTimeZonesOutputWithTime { }
    public class GetTenantsOutputWithTime { }
    public class GetTimeZoneOutputWithTime { }
    public class GetVisitorEntryOutput1 { }
    public class MediaApplicationDefinitionSortOrderOutput { }
    public class MediaApplicationOutput { }
    public class MediaApplicationOutput1 { }
    public class NodeValueNodes { }
    public class PersonAccessRights { }
    public class PersonAccessRights1 { }
    public class PersonAccessRights2 { }
    /// <summary>
    /// Unlike PersonBaseDataOutput2, these two keep none of a person's fields when read.
    /// </summary>
    public class PersonBaseDataOutput { }
    public class PersonBaseDataOutput1 { }
    public class PersonCategoryOutput { }
    public class PersonDoorGroupBasics { }
    public class PersonElevatorDataInput { }
    public class PersonElevatorDataOutput { }
    public class PersonHasIndividualAccessRights { }
    /// <summary>
    /// Only PersonImageDataOutput2 carries the picture bytes; these two drop them.
    /// </summary>
    public class PersonImageDataOutput { }
    public class PersonImageDataOutput1 { }
    public class PersonOfficeFlowDataOutput { }
    public class PersonOfficeFlowDataOutput1 { }
    public class PersonTimeAndAttendanceDataOutput { }
    public class PledgeDataOutput { }
    public class ProductionDataOutput { }
    public class SendMailInput { }
    public class SetAlarmZoneSwitchInput { }
    public class SetBooleanParameterInputWithDefaultFalse { }
    public class SetPasswordInput { }
    public class SetPasswordOutput { }
    public class StandaloneComponentsOutputValue { }
    public class TenantOutput { }
    public class TenantsOfSsoLoginOutputWithTime { }
    public class UnblockHierarchyInput { }
    public class UpdateFieldConfigurationOutput { }
    public class UpdateLocationAuthorisationInput { }
    public class UpdateLocationInput { }
    public class UpdateLocationOutput { }
    public class UpdateLoginInput { }
    public class UpdateLoginOutput { }
    public class UpdatePlannedProfilesInput { }
    public class UpdateWorkstationInput { }
    public class UpdateWorkstationOutput { }
    /// <summary>
    /// A JSON null body reads as null, while any object body, including {}, gives an empty
    /// instance.
    /// </summary>
    public class VoidResponseOutput { }
}
