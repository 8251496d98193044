using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Person backoffice access control data for a dedicated person person.
    /// </summary>
    [DataContract]
    public class PersonAccessControlDataOutput1 : IEquatable<PersonAccessControlDataOutput1>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PersonAccessControlDataOutput1" /> class.
        /// </summary>
        /// <param name="personIdInternal">The database ID of the person (not unique to the system).</param>
        /// <param name="isDownloadEnabled">Indicates if all assigned access maps this person can be added to the block list preventing the download to the hardware units. If true the person can be added to the block list manually by an operator.</param>
        /// <param name="currentNumberOfInvalidPinCodeEntries">The current number of invalid PIN codes.</param>
        /// <param name="accessExitDate">AccessExitDate.</param>
        /// <param name="lastAccessDate">The timestamp of the last valid access event detected in the system..</param>
        /// <param name="lastAccessGridId">LastAccessGridId indicates the access grid id of last access event. It is not guaranteed that the last access event can be sent to management client. Also the last access event can be ignored by day schedule.If no last access event is known empty string is retured..</param>
        /// <param name="lastAccessDomainId">LastAccessDomainId indicates the domain id of the last access event. It is not guaranteed that the last access event can be sent to managemnet client. Also the last access event can be ignored by domain schedule.If no last access event is known empty string is returned..</param>
        /// <param name="lastReaderAddress">The hardware address of the RS485 communication unit the last valid access event is assigned to. It is not guaranteed that the last access event can be sent to the managemnet client..</param>
        /// <param name="lastReaderName">Configured display name of the reader unit..</param>
        /// <param name="isInOutControlIgnored">A gateway/access point supporting inout control checks at each reader for consistency between consecutive access events. If this person is a fire brigade person the consecutive access event check can be ignored. The access event will be granted anyway if the person is authorized..</param>
        /// <param name="isAntipassbackIgnored">A gateway/access point supporting antipassback checks access rights at each reader consistency of consecutive access events. If this value is set to true, the anti-passback check will be ignored. The access event will be granted anyway if the person is authorized. Can only be changed by usage of the person constructor or builder.</param>
        /// <param name="isMinMaxPersonInRoomIgnored">Default value for min. max count of persons per rooms can be set in the preferences of an access domain. If the person is flagged to ignore min. max exceedings an access event can be granted anyway if the person is authorized. Can only be changed by usage of the person constructor or builder..</param>
        /// <param name="securityLevel">The configured integer security level defining the highest allowed security value.</param>
        /// <param name="isBlocked">Flag indicating if a person is blocked..</param>
        /// <param name="isMediaTracebackEnabled">Indicates if a person is in judicial custody. A gateway/access point supporting media  traceback checks access rights at each read. If the person is flagged as in judicial custody at least a message will be appended to the log message of access events..</param>
        /// <param name="isInterventionMediaPermitted">If a media traceback violation occurs at a gateway/access point it counts the number of permitted caused intervention media traceback violation. The permission flag can only be assigned within an AccessGMSPerson. An operator in charge with AccessGMSAdmin role can change the flag. Each permission will be logged. It is recommended to renew this permission for people for regular intervals. Goal: To prevent from an unintended exposure of a person in risky areas of the media artworks..</param>
        /// <param name="isFingerprintUnfeasible">Indicates if the fingerprints of this person are considered permanently unsuitable for identification. This property is only valid if the property is set in conjunction with \&quot;BiometricIdentification.Enabled&#x3D;true\&quot;. The flag will be ignored for all other property combinations. The biometric sensor of an access gateway will ignore fingerprints of this person in future..</param>
        /// <param name="isBiometricEnabled">Allows an access unit with an integrated biometric sensor (like PersonalID) to store biometric fingerprint templates of this person for direct finger identification at the unit..</param>
        /// <param name="extendedLatchTimeActive">A gateway/access point can activate an extended latch time period for this person. If this property is queried persons whose access rights can only be determined dynamically in their validity  will return false..</param>
        /// <param name="personElevatorData">PersonElevatorData.</param>
        /// <param name="personRoomData">PersonRoomData.</param>
        /// <param name="accessRights">Transponder assignments listed by AccessGMSDomainId.</param>
        /// <param name="profiles">The list of applicable profiles for this person..</param>
        /// <param name="hasIndividualAccessRights">List of configured individual access permissions for this person.</param>
        public PersonAccessControlDataOutput1(int? personIdInternal = 1, bool? isDownloadEnabled = true, int? currentNumberOfInvalidPinCodeEntries = 0, DateTime? accessExitDate = null, DateTime? lastAccessDate = null, string lastAccessGridId = "AccessGrid 1", string lastAccessDomainId = "AccessDomain 1", string lastReaderAddress = "E0100010001", string lastReaderName = "Treppenhaus 1.Stock", bool? isInOutControlIgnored = false, bool? isAntipassbackIgnored = false, bool? isMinMaxPersonInRoomIgnored = false, int? securityLevel = 9, bool? isBlocked = false, bool? isMediaTracebackEnabled = false, bool? isInterventionMediaPermitted = false, bool? isFingerprintUnfeasible = false, bool? isBiometricEnabled = false, bool? extendedLatchTimeActive = false, PersonElevatorDataOutput personElevatorData = null, PersonRoomData personRoomData = null, List<PersonAccessRights1> accessRights = null, List<PersonProfiles> profiles = null, List<PersonHasIndividualAccessRights> hasIndividualAccessRights = null)
        {
            // to ensure "PersonIdInternal" is required (not null)
            if (personIdInternal == null)
            {
                // An explicit null gets the same value as the parameter default, so leaving the
                // argument out and passing null both give 1. The property is never null straight
                // after construction.
                this.PersonIdInternal = 1;
            }
            else
            {
                // A caller-supplied value is kept as is. The constructor does no range check, so
                // zero or negative IDs pass through.
                this.PersonIdInternal = personIdInternal;
            }
            // to ensure "IsDownloadEnabled" is required (not null)
            if (isDownloadEnabled == null)
            {
                // Null becomes true here, not false. The null fallback for this flag is the
                // opposite of the one used by every other flag in this constructor.
                this.IsDownloadEnabled = true;
            }
            else
            {
                this.IsDownloadEnabled = isDownloadEnabled;
            }
            // to ensure "CurrentNumberOfInvalidPinCodeEntries" is required (not null)
            if (currentNumberOfInvalidPinCodeEntries == null)
            {
                // A null count is treated as zero invalid entries. A supplied count is kept
                // without any upper or lower bound.
                this.CurrentNumberOfInvalidPinCodeEntries = 0;
            }
            else
            {
                this.CurrentNumberOfInvalidPinCodeEntries = currentNumberOfInvalidPinCodeEntries;
            }
            // The dates have no fallback, so a null argument leaves the property null. During JSON
            // serialization a null date is omitted because of EmitDefaultValue=false.
            this.AccessExitDate = accessExitDate;
            // A null here is stored as null, just as for AccessExitDate.
            this.LastAccessDate = lastAccessDate;
            // to ensure "LastAccessGridId" is required (not null)
            if (lastAccessGridId == null)
            {
                // The fallback applies only to null. An empty string is kept as an empty string,
                // so the documented "empty string when no event is known" can still be passed
                // through.
                this.LastAccessGridId = "AccessGrid 1";
            }
            else
            {
                this.LastAccessGridId = lastAccessGridId;
            }
            // to ensure "LastAccessDomainId" is required (not null)
            if (lastAccessDomainId == null)
            {
                // Only null is replaced. An empty string passes through unchanged.
                this.LastAccessDomainId = "AccessDomain 1";
            }
            else
            {
                this.LastAccessDomainId = lastAccessDomainId;
            }
            // to ensure "LastReaderAddress" is required (not null)
            if (lastReaderAddress == null)
            {
                // The fallback is a fixed literal, the same as the parameter default. The format
                // of the supplied address is not checked.
                this.LastReaderAddress = "E0100010001";
            }
            else
            {
                this.LastReaderAddress = lastReaderAddress;
            }
            // to ensure "LastReaderName" is required (not null)
            if (lastReaderName == null)
            {
                // Only null falls back to the literal name. Empty or whitespace names are stored
                // as given.
                this.LastReaderName = "Treppenhaus 1.Stock";
            }
            else
            {
                this.LastReaderName = lastReaderName;
            }
            // to ensure "IsInOutControlIgnored" is required (not null)
            if (isInOutControlIgnored == null)
            {
                // Null becomes false. The property is then non-null, so JSON output always carries
                // it, even when its value is false.
                this.IsInOutControlIgnored = false;
            }
            else
            {
                this.IsInOutControlIgnored = isInOutControlIgnored;
            }
            // to ensure "IsAntipassbackIgnored" is required (not null)
            if (isAntipassbackIgnored == null)
            {
                // Null becomes false, the same as the parameter default.
                this.IsAntipassbackIgnored = false;
            }
            else
            {
                this.IsAntipassbackIgnored = isAntipassbackIgnored;
            }
            // to ensure "IsMinMaxPersonInRoomIgnored" is required (not null)
            if (isMinMaxPersonInRoomIgnored == null)
            {
                // Null becomes false, the same as the parameter default.
                this.IsMinMaxPersonInRoomIgnored = false;
            }
            else
            {
                this.IsMinMaxPersonInRoomIgnored = isMinMaxPersonInRoomIgnored;
            }
            // to ensure "SecurityLevel" is required (not null)
            if (securityLevel == null)
            {
                // Null becomes 9, the same as the parameter default. Supplied levels are not
                // range-checked.
                this.SecurityLevel = 9;
            }
            else
            {
                this.SecurityLevel = securityLevel;
            }
            // to ensure "IsBlocked" is required (not null)
            if (isBlocked == null)
            {
                // A null blocked flag is stored as false, so the person is not blocked.
                this.IsBlocked = false;
            }
            else
            {
                this.IsBlocked = isBlocked;
            }
            // to ensure "IsMediaTracebackEnabled" is required (not null)
            if (isMediaTracebackEnabled == null)
            {
                // Null becomes false, the same as the parameter default.
                this.IsMediaTracebackEnabled = false;
            }
            else
            {
                this.IsMediaTracebackEnabled = isMediaTracebackEnabled;
            }
            // to ensure "IsInterventionMediaPermitted" is required (not null)
            if (isInterventionMediaPermitted == null)
            {
                // Null becomes false, the same as the parameter default.
                this.IsInterventionMediaPermitted = false;
            }
            else
            {
                this.IsInterventionMediaPermitted = isInterventionMediaPermitted;
            }
            // to ensure "IsFingerprintUnfeasible" is required (not null)
            if (isFingerprintUnfeasible == null)
            {
                // Null becomes false. The constructor does not relate this flag to
                // IsBiometricEnabled.
                this.IsFingerprintUnfeasible = false;
            }
            else
            {
                this.IsFingerprintUnfeasible = isFingerprintUnfeasible;
            }
            // to ensure "IsBiometricEnabled" is required (not null)
            if (isBiometricEnabled == null)
            {
                // Null becomes false, the same as the parameter default.
                this.IsBiometricEnabled = false;
            }
            else
            {
                this.IsBiometricEnabled = isBiometricEnabled;
            }
            // to ensure "ExtendedLatchTimeActive" is required (not null)
            if (extendedLatchTimeActive == null)
            {
                // Null becomes false, the same as the parameter default.
                this.ExtendedLatchTimeActive = false;
            }
            else
            {
                this.ExtendedLatchTimeActive = extendedLatchTimeActive;
            }
            // The nested objects and lists are stored by reference, not copied. Later changes the
            // caller makes to these lists or objects show up in this instance, and changes made
            // here show up for the caller.
            this.PersonElevatorData = personElevatorData;
            // Null stays null and is omitted from JSON.
            this.PersonRoomData = personRoomData;
            // A null list stays null. It is not replaced by an empty list, and Equals treats null
            // and empty as different.
            this.AccessRights = accessRights;
            // This is the same reference as the caller's list, or null.
            this.Profiles = profiles;
            // This is the same reference as the caller's list, or null.
            this.HasIndividualAccessRights = hasIndividualAccessRights;
        }
        
        /// <summary>
        /// The database ID of the person (not unique to the system)
        /// </summary>
        /// <value>The database ID of the person (not unique to the system)</value>
        [DataMember(Name="PersonIdInternal", EmitDefaultValue=false)]
        public int? PersonIdInternal { get; set; }

        /// <summary>
        /// Indicates if all assigned access maps this person can be added to the block list preventing the download to the hardware units. If true the person can be added to the block list manually by an operator
        /// </summary>
        /// <value>Indicates if all assigned access maps this person can be added to the block list preventing the download to the hardware units. If true the person can be added to the block list manually by an operator</value>
        [DataMember(Name="IsDownloadEnabled", EmitDefaultValue=false)]
        public bool? IsDownloadEnabled { get; set; }

        /// <summary>
        /// The current number of invalid PIN codes
        /// </summary>
        /// <value>The current number of invalid PIN codes</value>
        [DataMember(Name="CurrentNumberOfInvalidPinCodeEntries", EmitDefaultValue=false)]
        public int? CurrentNumberOfInvalidPinCodeEntries { get; set; }

        /// <summary>
        /// Gets or Sets AccessExitDate
        /// </summary>
        [DataMember(Name="AccessExitDate", EmitDefaultValue=false)]
        public DateTime? AccessExitDate { get; set; }

        /// <summary>
        /// The timestamp of the last valid access event detected in the system.
        /// </summary>
        /// <value>The timestamp of the last valid access event detected in the system.</value>
        [DataMember(Name="LastAccessDate", EmitDefaultValue=false)]
        public DateTime? LastAccessDate { get; set; }

        /// <summary>
        /// LastAccessGridId indicates the access grid id of last access event. It is not guaranteed that the last access event can be sent to management client. Also the last access event can be ignored by day schedule.If no last access event is known empty string is retured.
        /// </summary>
        /// <value>LastAccessGridId indicates the access grid id of last access event. It is not guaranteed that the last access event can be sent to management client. Also the last access event can be ignored by day schedule.If no last access event is known empty string is retured.</value>
        [DataMember(Name="LastAccessGridId", EmitDefaultValue=false)]
        public string LastAccessGridId { get; set; }

        /// <summary>
        /// LastAccessDomainId indicates the domain id of the last access event. It is not guaranteed that the last access event can be sent to managemnet client. Also the last access event can be ignored by domain schedule.If no last access event is known empty string is returned.
        /// </summary>
        /// <value>LastAccessDomainId indicates the domain id of the last access event. It is not guaranteed that the last access event can be sent to managemnet client. Also the last access event can be ignored by domain schedule.If no last access event is known empty string is returned.</value>
        [DataMember(Name="LastAccessDomainId", EmitDefaultValue=false)]
        public string LastAccessDomainId { get; set; }

        /// <summary>
        /// The hardware address of the RS485 communication unit the last valid access event is assigned to. It is not guaranteed that the last access event can be sent to the managemnet client.
        /// </summary>
        /// <value>The hardware address of the RS485 communication unit the last valid access event is assigned to. It is not guaranteed that the last access event can be sent to the managemnet client.</value>
        [DataMember(Name="LastReaderAddress", EmitDefaultValue=false)]
        public string LastReaderAddress { get; set; }

        /// <summary>
        /// Configured display name of the reader unit.
        /// </summary>
        /// <value>Configured display name of the reader unit.</value>
        [DataMember(Name="LastReaderName", EmitDefaultValue=false)]
        public string LastReaderName { get; set; }

        /// <summary>
        /// A gateway/access point supporting inout control checks at each reader for consistency between consecutive access events. If this person is a fire brigade person the consecutive access event check can be ignored. The access event will be granted anyway if the person is authorized.
        /// </summary>
        /// <value>A gateway/access point supporting inout control checks at each reader for consistency between consecutive access events. If this person is a fire brigade person the consecutive access event check can be ignored. The access event will be granted anyway if the person is authorized.</value>
        [DataMember(Name="IsInOutControlIgnored", EmitDefaultValue=false)]
        public bool? IsInOutControlIgnored { get; set; }

        /// <summary>
        /// A gateway/access point supporting antipassback checks access rights at each reader consistency of consecutive access events. If this value is set to true, the anti-passback check will be ignored. The access event will be granted anyway if the person is authorized. Can only be changed by usage of the person constructor or builder.
        /// </summary>
        /// <value>A gateway/access point supporting antipassback checks access rights at each reader consistency of consecutive access events. If this value is set to true, the anti-passback check will be ignored. The access event will be granted anyway if the person is authorized. Can only be changed by usage of the person constructor or builder.</value>
        [DataMember(Name="IsAntipassbackIgnored", EmitDefaultValue=false)]
        public bool? IsAntipassbackIgnored { get; set; }

        /// <summary>
        /// Default value for min. max count of persons per rooms can be set in the preferences of an access domain. If the person is flagged to ignore min. max exceedings an access event can be granted anyway if the person is authorized. Can only be changed by usage of the person constructor or builder.
        /// </summary>
        /// <value>Default value for min. max count of persons per rooms can be set in the preferences of an access domain. If the person is flagged to ignore min. max exceedings an access event can be granted anyway if the person is authorized. Can only be changed by usage of the person constructor or builder.</value>
        [DataMember(Name="IsMinMaxPersonInRoomIgnored", EmitDefaultValue=false)]
        public bool? IsMinMaxPersonInRoomIgnored { get; set; }

        /// <summary>
        /// The configured integer security level defining the highest allowed security value
        /// </summary>
        /// <value>The configured integer security level defining the highest allowed security value</value>
        [DataMember(Name="SecurityLevel", EmitDefaultValue=false)]
        public int? SecurityLevel { get; set; }

        /// <summary>
        /// Flag indicating if a person is blocked.
        /// </summary>
        /// <value>Flag indicating if a person is blocked.</value>
        [DataMember(Name="IsBlocked", EmitDefaultValue=false)]
        public bool? IsBlocked { get; set; }

        /// <summary>
        /// Indicates if a person is in judicial custody. A gateway/access point supporting media  traceback checks access rights at each read. If the person is flagged as in judicial custody at least a message will be appended to the log message of access events.
        /// </summary>
        /// <value>Indicates if a person is in judicial custody. A gateway/access point supporting media  traceback checks access rights at each read. If the person is flagged as in judicial custody at least a message will be appended to the log message of access events.</value>
        [DataMember(Name="IsMediaTracebackEnabled", EmitDefaultValue=false)]
        public bool? IsMediaTracebackEnabled { get; set; }

        /// <summary>
        /// If a media traceback violation occurs at a gateway/access point it counts the number of permitted caused intervention media traceback violation. The permission flag can only be assigned within an AccessGMSPerson. An operator in charge with AccessGMSAdmin role can change the flag. Each permission will be logged. It is recommended to renew this permission for people for regular intervals. Goal: To prevent from an unintended exposure of a person in risky areas of the media artworks.
        /// </summary>
        /// <value>If a media traceback violation occurs at a gateway/access point it counts the number of permitted caused intervention media traceback violation. The permission flag can only be assigned within an AccessGMSPerson. An operator in charge with AccessGMSAdmin role can change the flag. Each permission will be logged. It is recommended to renew this permission for people for regular intervals. Goal: To prevent from an unintended exposure of a person in risky areas of the media artworks.</value>
        [DataMember(Name="IsInterventionMediaPermitted", EmitDefaultValue=false)]
        public bool? IsInterventionMediaPermitted { get; set; }

        /// <summary>
        /// Indicates if the fingerprints of this person are considered permanently unsuitable for identification. This property is only valid if the property is set in conjunction with \&quot;BiometricIdentification.Enabled&#x3D;true\&quot;. The flag will be ignored for all other property combinations. The biometric sensor of an access gateway will ignore fingerprints of this person in future.
        /// </summary>
        /// <value>Indicates if the fingerprints of this person are considered permanently unsuitable for identification. This property is only valid if the property is set in conjunction with \&quot;BiometricIdentification.Enabled&#x3D;true\&quot;. The flag will be ignored for all other property combinations. The biometric sensor of an access gateway will ignore fingerprints of this person in future.</value>
        [DataMember(Name="IsFingerprintUnfeasible", EmitDefaultValue=false)]
        public bool? IsFingerprintUnfeasible { get; set; }

        /// <summary>
        /// Allows an access unit with an integrated biometric sensor (like PersonalID) to store biometric fingerprint templates of this person for direct finger identification at the unit.
        /// </summary>
        /// <value>Allows an access unit with an integrated biometric sensor (like PersonalID) to store biometric fingerprint templates of this person for direct finger identification at the unit.</value>
        [DataMember(Name="IsBiometricEnabled", EmitDefaultValue=false)]
        public bool? IsBiometricEnabled { get; set; }

        /// <summary>
        /// A gateway/access point can activate an extended latch time period for this person. If this property is queried persons whose access rights can only be determined dynamically in their validity  will return false.
        /// </summary>
        /// <value>A gateway/access point can activate an extended latch time period for this person. If this property is queried persons whose access rights can only be determined dynamically in their validity  will return false.</value>
        [DataMember(Name="ExtendedLatchTimeActive", EmitDefaultValue=false)]
        public bool? ExtendedLatchTimeActive { get; set; }

        /// <summary>
        /// Gets or Sets PersonElevatorData
        /// </summary>
        [DataMember(Name="PersonElevatorData", EmitDefaultValue=false)]
        public PersonElevatorDataOutput PersonElevatorData { get; set; }

        /// <summary>
        /// Gets or Sets PersonRoomData
        /// </summary>
        [DataMember(Name="PersonRoomData", EmitDefaultValue=false)]
        public PersonRoomData PersonRoomData { get; set; }

        /// <summary>
        /// Transponder assignments listed by AccessGMSDomainId
        /// </summary>
        /// <value>Transponder assignments listed by AccessGMSDomainId</value>
        [DataMember(Name="AccessRights", EmitDefaultValue=false)]
        public List<PersonAccessRights1> AccessRights { get; set; }

        /// <summary>
        /// The list of applicable profiles for this person.
        /// </summary>
        /// <value>The list of applicable profiles for this person.</value>
        [DataMember(Name="Profiles", EmitDefaultValue=false)]
        public List<PersonProfiles> Profiles { get; set; }

        /// <summary>
        /// List of configured individual access permissions for this person
        /// </summary>
        /// <value>List of configured individual access permissions for this person</value>
        [DataMember(Name="HasIndividualAccessRights", EmitDefaultValue=false)]
        public List<PersonHasIndividualAccessRights> HasIndividualAccessRights { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // This gives a readable dump with one field per line. Null nullable values and null
            // references append nothing, so they appear as an empty value after the colon.
            var sb = new StringBuilder();
            sb.Append("class PersonAccessControlDataOutput1 {\n");
            // StringBuilder.Append on a null int? appends nothing. A null ID and a missing ID look
            // identical here.
            sb.Append("  PersonIdInternal: ").Append(PersonIdInternal).Append("\n");
            sb.Append("  IsDownloadEnabled: ").Append(IsDownloadEnabled).Append("\n");
            sb.Append("  CurrentNumberOfInvalidPinCodeEntries: ").Append(CurrentNumberOfInvalidPinCodeEntries).Append("\n");
            sb.Append("  AccessExitDate: ").Append(AccessExitDate).Append("\n");
            sb.Append("  LastAccessDate: ").Append(LastAccessDate).Append("\n");
            sb.Append("  LastAccessGridId: ").Append(LastAccessGridId).Append("\n");
            sb.Append("  LastAccessDomainId: ").Append(LastAccessDomainId).Append("\n");
            sb.Append("  LastReaderAddress: ").Append(LastReaderAddress).Append("\n");
            sb.Append("  LastReaderName: ").Append(LastReaderName).Append("\n");
            sb.Append("  IsInOutControlIgnored: ").Append(IsInOutControlIgnored).Append("\n");
            sb.Append("  IsAntipassbackIgnored: ").Append(IsAntipassbackIgnored).Append("\n");
            sb.Append("  IsMinMaxPersonInRoomIgnored: ").Append(IsMinMaxPersonInRoomIgnored).Append("\n");
            sb.Append("  SecurityLevel: ").Append(SecurityLevel).Append("\n");
            sb.Append("  IsBlocked: ").Append(IsBlocked).Append("\n");
            sb.Append("  IsMediaTracebackEnabled: ").Append(IsMediaTracebackEnabled).Append("\n");
            sb.Append("  IsInterventionMediaPermitted: ").Append(IsInterventionMediaPermitted).Append("\n");
            sb.Append("  IsFingerprintUnfeasible: ").Append(IsFingerprintUnfeasible).Append("\n");
            sb.Append("  IsBiometricEnabled: ").Append(IsBiometricEnabled).Append("\n");
            sb.Append("  ExtendedLatchTimeActive: ").Append(ExtendedLatchTimeActive).Append("\n");
            // Nested objects are rendered through their own ToString.
            sb.Append("  PersonElevatorData: ").Append(PersonElevatorData).Append("\n");
            sb.Append("  PersonRoomData: ").Append(PersonRoomData).Append("\n");
            // Lists go through Append(object), which uses the list's own ToString rather than
            // listing each element.
            sb.Append("  AccessRights: ").Append(AccessRights).Append("\n");
            sb.Append("  Profiles: ").Append(Profiles).Append("\n");
            sb.Append("  HasIndividualAccessRights: ").Append(HasIndividualAccessRights).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Json.NET honours the DataContract and DataMember attributes, so the JSON names come
            // from DataMember.Name. Members with a null value are left out because of
            // EmitDefaultValue=false. A false bool? is still written, because the default of bool?
            // is null, not false.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The "as" cast yields null for any other type or for null. The typed overload then
            // returns false, so a different type never compares equal.
            return this.Equals(input as PersonAccessControlDataOutput1);
        }

        /// <summary>
        /// Returns true if PersonAccessControlDataOutput1 instances are equal
        /// </summary>
        /// <param name="input">Instance of PersonAccessControlDataOutput1 to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(PersonAccessControlDataOutput1 input)
        {
            // A null argument is never equal to an existing instance.
            if (input == null)
                return false;

            // Every field must match; the first mismatch short-circuits. For the nullable value
            // types and strings, == already covers both-null and equal values. The Equals call is
            // only reached when the values differ. Nested objects compare by reference first, then
            // by their own Equals. For the lists, two nulls are equal, one null is never equal,
            // and otherwise SequenceEqual compares element by element in order. So [a, b] and [b,
            // a] are not equal.
            return 
                (
                    this.PersonIdInternal == input.PersonIdInternal ||
                    (this.PersonIdInternal != null &&
                    this.PersonIdInternal.Equals(input.PersonIdInternal))
                ) && 
                (
                    this.IsDownloadEnabled == input.IsDownloadEnabled ||
                    (this.IsDownloadEnabled != null &&
                    this.IsDownloadEnabled.Equals(input.IsDownloadEnabled))
                ) && 
                (
                    this.CurrentNumberOfInvalidPinCodeEntries == input.CurrentNumberOfInvalidPinCodeEntries ||
                    (this.CurrentNumberOfInvalidPinCodeEntries != null &&
                    this.CurrentNumberOfInvalidPinCodeEntries.Equals(input.CurrentNumberOfInvalidPinCodeEntries))
                ) && 
                (
                    this.AccessExitDate == input.AccessExitDate ||
                    (this.AccessExitDate != null &&
                    this.AccessExitDate.Equals(input.AccessExitDate))
                ) && 
                (
                    this.LastAccessDate == input.LastAccessDate ||
                    (this.LastAccessDate != null &&
                    this.LastAccessDate.Equals(input.LastAccessDate))
                ) && 
                (
                    this.LastAccessGridId == input.LastAccessGridId ||
                    (this.LastAccessGridId != null &&
                    this.LastAccessGridId.Equals(input.LastAccessGridId))
                ) && 
                (
                    this.LastAccessDomainId == input.LastAccessDomainId ||
                    (this.LastAccessDomainId != null &&
                    this.LastAccessDomainId.Equals(input.LastAccessDomainId))
                ) && 
                (
                    this.LastReaderAddress == input.LastReaderAddress ||
                    (this.LastReaderAddress != null &&
                    this.LastReaderAddress.Equals(input.LastReaderAddress))
                ) && 
                (
                    this.LastReaderName == input.LastReaderName ||
                    (this.LastReaderName != null &&
                    this.LastReaderName.Equals(input.LastReaderName))
                ) && 
                (
                    this.IsInOutControlIgnored == input.IsInOutControlIgnored ||
                    (this.IsInOutControlIgnored != null &&
                    this.IsInOutControlIgnored.Equals(input.IsInOutControlIgnored))
                ) && 
                (
                    this.IsAntipassbackIgnored == input.IsAntipassbackIgnored ||
                    (this.IsAntipassbackIgnored != null &&
                    this.IsAntipassbackIgnored.Equals(input.IsAntipassbackIgnored))
                ) && 
                (
                    this.IsMinMaxPersonInRoomIgnored == input.IsMinMaxPersonInRoomIgnored ||
                    (this.IsMinMaxPersonInRoomIgnored != null &&
                    this.IsMinMaxPersonInRoomIgnored.Equals(input.IsMinMaxPersonInRoomIgnored))
                ) && 
                (
                    this.SecurityLevel == input.SecurityLevel ||
                    (this.SecurityLevel != null &&
                    this.SecurityLevel.Equals(input.SecurityLevel))
                ) && 
                (
                    this.IsBlocked == input.IsBlocked ||
                    (this.IsBlocked != null &&
                    this.IsBlocked.Equals(input.IsBlocked))
                ) && 
                (
                    this.IsMediaTracebackEnabled == input.IsMediaTracebackEnabled ||
                    (this.IsMediaTracebackEnabled != null &&
                    this.IsMediaTracebackEnabled.Equals(input.IsMediaTracebackEnabled))
                ) && 
                (
                    this.IsInterventionMediaPermitted == input.IsInterventionMediaPermitted ||
                    (this.IsInterventionMediaPermitted != null &&
                    this.IsInterventionMediaPermitted.Equals(input.IsInterventionMediaPermitted))
                ) && 
                (
                    this.IsFingerprintUnfeasible == input.IsFingerprintUnfeasible ||
                    (this.IsFingerprintUnfeasible != null &&
                    this.IsFingerprintUnfeasible.Equals(input.IsFingerprintUnfeasible))
                ) && 
                (
                    this.IsBiometricEnabled == input.IsBiometricEnabled ||
                    (this.IsBiometricEnabled != null &&
                    this.IsBiometricEnabled.Equals(input.IsBiometricEnabled))
                ) && 
                (
                    this.ExtendedLatchTimeActive == input.ExtendedLatchTimeActive ||
                    (this.ExtendedLatchTimeActive != null &&
                    this.ExtendedLatchTimeActive.Equals(input.ExtendedLatchTimeActive))
                ) && 
                (
                    this.PersonElevatorData == input.PersonElevatorData ||
                    (this.PersonElevatorData != null &&
                    this.PersonElevatorData.Equals(input.PersonElevatorData))
                ) && 
                (
                    this.PersonRoomData == input.PersonRoomData ||
                    (this.PersonRoomData != null &&
                    this.PersonRoomData.Equals(input.PersonRoomData))
                ) && 
                (
                    this.AccessRights == input.AccessRights ||
                    this.AccessRights != null &&
                    input.AccessRights != null &&
                    this.AccessRights.SequenceEqual(input.AccessRights)
                ) && 
                (
                    this.Profiles == input.Profiles ||
                    this.Profiles != null &&
                    input.Profiles != null &&
                    this.Profiles.SequenceEqual(input.Profiles)
                ) && 
                (
                    this.HasIndividualAccessRights == input.HasIndividualAccessRights ||
                    this.HasIndividualAccessRights != null &&
                    input.HasIndividualAccessRights != null &&
                    this.HasIndividualAccessRights.SequenceEqual(input.HasIndividualAccessRights)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Multiplying by 59 across 24 fields overflows int quickly. In an unchecked context
            // the result wraps instead of throwing, even if the project enables overflow checking.
            unchecked // Overflow is fine, just wrap
            {
                // The seed is 41 and each non-null field folds in as hash * 59 + fieldHash. Null
                // fields are skipped entirely. For example, with only PersonIdInternal = 1 set,
                // the result is 41 * 59 + 1 = 2420. Because nulls add nothing, the fields' order
                // matters, and reordering these steps changes every hash.
                int hashCode = 41;
                // The int? value's hash is the int itself, so an ID of 1 adds 1.
                if (this.PersonIdInternal != null)
                    hashCode = hashCode * 59 + this.PersonIdInternal.GetHashCode();
                if (this.IsDownloadEnabled != null)
                    hashCode = hashCode * 59 + this.IsDownloadEnabled.GetHashCode();
                if (this.CurrentNumberOfInvalidPinCodeEntries != null)
                    hashCode = hashCode * 59 + this.CurrentNumberOfInvalidPinCodeEntries.GetHashCode();
                if (this.AccessExitDate != null)
                    hashCode = hashCode * 59 + this.AccessExitDate.GetHashCode();
                if (this.LastAccessDate != null)
                    hashCode = hashCode * 59 + this.LastAccessDate.GetHashCode();
                // String hashes are content-based. In .NET Framework they are stable within one
                // process but should not be persisted.
                if (this.LastAccessGridId != null)
                    hashCode = hashCode * 59 + this.LastAccessGridId.GetHashCode();
                if (this.LastAccessDomainId != null)
                    hashCode = hashCode * 59 + this.LastAccessDomainId.GetHashCode();
                if (this.LastReaderAddress != null)
                    hashCode = hashCode * 59 + this.LastReaderAddress.GetHashCode();
                if (this.LastReaderName != null)
                    hashCode = hashCode * 59 + this.LastReaderName.GetHashCode();
                if (this.IsInOutControlIgnored != null)
                    hashCode = hashCode * 59 + this.IsInOutControlIgnored.GetHashCode();
                if (this.IsAntipassbackIgnored != null)
                    hashCode = hashCode * 59 + this.IsAntipassbackIgnored.GetHashCode();
                if (this.IsMinMaxPersonInRoomIgnored != null)
                    hashCode = hashCode * 59 + this.IsMinMaxPersonInRoomIgnored.GetHashCode();
                if (this.SecurityLevel != null)
                    hashCode = hashCode * 59 + this.SecurityLevel.GetHashCode();
                if (this.IsBlocked != null)
                    hashCode = hashCode * 59 + this.IsBlocked.GetHashCode();
                if (this.IsMediaTracebackEnabled != null)
                    hashCode = hashCode * 59 + this.IsMediaTracebackEnabled.GetHashCode();
                if (this.IsInterventionMediaPermitted != null)
                    hashCode = hashCode * 59 + this.IsInterventionMediaPermitted.GetHashCode();
                if (this.IsFingerprintUnfeasible != null)
                    hashCode = hashCode * 59 + this.IsFingerprintUnfeasible.GetHashCode();
                if (this.IsBiometricEnabled != null)
                    hashCode = hashCode * 59 + this.IsBiometricEnabled.GetHashCode();
                if (this.ExtendedLatchTimeActive != null)
                    hashCode = hashCode * 59 + this.ExtendedLatchTimeActive.GetHashCode();
                // The nested hash comes from that type's own GetHashCode.
                if (this.PersonElevatorData != null)
                    hashCode = hashCode * 59 + this.PersonElevatorData.GetHashCode();
                if (this.PersonRoomData != null)
                    hashCode = hashCode * 59 + this.PersonRoomData.GetHashCode();
                // The list hashes are built from their elements in order, matching SequenceEqual.
                if (this.AccessRights != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.AccessRights);
                if (this.Profiles != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.Profiles);
                if (this.HasIndividualAccessRights != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.HasIndividualAccessRights);
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No rules are checked. Every instance passes DataAnnotations validation, including
            // one whose properties were set to null after construction.
            yield break;
        }
    }
}
