using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Record for one person's access-control state. The constructor fills most scalar fields with
    /// defaults when given null, while dates, nested objects and lists stay null. With
    /// [DataContract] present, only members marked [DataMember] take part in serialization, under
    /// the names given there.
    /// </summary>
    [DataContract]
    public class PersonAccessControlDataOutput2 : IEquatable<PersonAccessControlDataOutput2>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PersonAccessControlDataOutput2" /> class.
        /// </summary>
        /// <param name="personIdInternal">Unique internal Person identifier (required) (default to 1).</param>
        /// <param name="isDownloadEnabled">Gets or sets a value indicating whether this is download enabled locally (required) (default to true).</param>
        /// <param name="currentNumberOfInvalidPinCodeEntries">Gets or sets the current number of invalid pin code entries. (required) (default to 0).</param>
        /// <param name="accessExitDate">Gets or sets the a person can checkout date.</param>
        /// <param name="lastAccessDate">Gets or sets the last access date.</param>
        /// <param name="lastAccessGridId">Gets or sets the last access grid identifier. (required) (default to &quot;AccessGrid 1&quot;).</param>
        /// <param name="lastAccessDomainId">Gets or sets the last access domain identifier. (required) (default to &quot;AccessDomain 1&quot;).</param>
        /// <param name="lastReaderAddress">ReaderAddress of the last reader on which the person accessed. (required) (default to &quot;E0100010001&quot;).</param>
        /// <param name="lastReaderName">Readername of the last Reader on which the person accessed. (required) (default to &quot;Treppenhaus 1.Stock&quot;).</param>
        /// <param name="isInOutControlIgnored">Person can activate a device twice without an inverse movement. (required) (default to false).</param>
        /// <param name="isAntipassbackIgnored">Antipassback violation by a Person (required) (default to false).</param>
        /// <param name="isMinMaxPersonInRoomIgnored">Ignores MinMax out of Room Error (required) (default to false).</param>
        /// <param name="securityLevel">The users SecurityLevel (required) (default to 9).</param>
        /// <param name="isBlocked">Gets or sets a value indicating whether this personidinternal is blocked. (required) (default to false).</param>
        /// <param name="isMediaTracebackEnabled">Gets or sets a value indicating whether this is media traceback enabled. (required) (default to false).</param>
        /// <param name="isInterventionMediaPermitted">Gets or sets a value indicating whether this is intervention media permitted. (required) (default to false).</param>
        /// <param name="isFingerprintUnfeasible">Gets or sets a value indicating whether this is fingerprint unfeasible. (required) (default to false).</param>
        /// <param name="isBiometricEnabled">Gets or sets a value indicating whether this is fingerprint enabled. (required) (default to false).</param>
        /// <param name="extendedLatchTimeActive">Gets or sets a value indicating whether extended latch time is used. (required) (default to false).</param>
        /// <param name="personElevatorData">Gets or sets the person elevator profile identifier.</param>
        /// <param name="personRoomData">Gets or sets the person latest registered RoomData.</param>
        /// <param name="accessRights">AccessRights of this Person (GridAccessRight) including assigned ElevatorTimeProfiles for this Person.</param>
        /// <param name="profiles">Profiles (TimeProfiles) assigned to this Person.</param>
        /// <param name="hasIndividualAccessRights">AccessRights (Grid,Elevator,Domain) assigned to this Person.</param>
        public PersonAccessControlDataOutput2(int? personIdInternal = 1, bool? isDownloadEnabled = true, int? currentNumberOfInvalidPinCodeEntries = 0, DateTime? accessExitDate = default(DateTime?), DateTime? lastAccessDate = default(DateTime?), string lastAccessGridId = "AccessGrid 1", string lastAccessDomainId = "AccessDomain 1", string lastReaderAddress = "E0100010001", string lastReaderName = "Treppenhaus 1.Stock", bool? isInOutControlIgnored = false, bool? isAntipassbackIgnored = false, bool? isMinMaxPersonInRoomIgnored = false, int? securityLevel = 9, bool? isBlocked = false, bool? isMediaTracebackEnabled = false, bool? isInterventionMediaPermitted = false, bool? isFingerprintUnfeasible = false, bool? isBiometricEnabled = false, bool? extendedLatchTimeActive = false, PersonElevatorDataOutput personElevatorData = null, PersonRoomData personRoomData = null, List<PersonAccessRights2> accessRights = null, List<PersonProfiles> profiles = null, List<PersonHasIndividualAccessRights> hasIndividualAccessRights = null)
        {
            // use default value if no "PersonIdInternal" provided
            if (personIdInternal == null)
            {
                // A missing identifier becomes 1, so a record built without one still carries a
                // usable id. Callers therefore cannot tell "not supplied" from a real id of 1.
                this.PersonIdInternal = 1;
            }
            else
            {
                // After construction this property is never null unless a caller later assigns
                // null through the public setter.
                this.PersonIdInternal = personIdInternal;
            }
            // use default value if no "IsDownloadEnabled" provided
            if (isDownloadEnabled == null)
            {
                // Download is switched on by default. Callers must pass false explicitly to turn
                // it off.
                this.IsDownloadEnabled = true;
            }
            else
            {
                this.IsDownloadEnabled = isDownloadEnabled;
            }
            // use default value if no "CurrentNumberOfInvalidPinCodeEntries" provided
            if (currentNumberOfInvalidPinCodeEntries == null)
            {
                // A missing counter starts at zero invalid PIN entries.
                this.CurrentNumberOfInvalidPinCodeEntries = 0;
            }
            else
            {
                this.CurrentNumberOfInvalidPinCodeEntries = currentNumberOfInvalidPinCodeEntries;
            }
            // No default applies to the dates. A null here stays null and means the value is
            // unknown.
            this.AccessExitDate = accessExitDate;
            this.LastAccessDate = lastAccessDate;
            // use default value if no "LastAccessGridId" provided
            if (lastAccessGridId == null)
            {
                // The default identifiers, reader address and reader name below are fixed sample
                // values. A record built from nulls reports them as if they were the real last
                // location.
                this.LastAccessGridId = "AccessGrid 1";
            }
            else
            {
                this.LastAccessGridId = lastAccessGridId;
            }
            // use default value if no "LastAccessDomainId" provided
            if (lastAccessDomainId == null)
            {
                this.LastAccessDomainId = "AccessDomain 1";
            }
            else
            {
                this.LastAccessDomainId = lastAccessDomainId;
            }
            // use default value if no "LastReaderAddress" provided
            if (lastReaderAddress == null)
            {
                // The reader address is kept as an opaque string, and its format is not checked
                // here.
                this.LastReaderAddress = "E0100010001";
            }
            else
            {
                this.LastReaderAddress = lastReaderAddress;
            }
            // use default value if no "LastReaderName" provided
            if (lastReaderName == null)
            {
                // The default reader name is free text and is used only for display.
                this.LastReaderName = "Treppenhaus 1.Stock";
            }
            else
            {
                this.LastReaderName = lastReaderName;
            }
            // use default value if no "IsInOutControlIgnored" provided
            if (isInOutControlIgnored == null)
            {
                // Each "ignored" flag defaults to false, which means the matching check stays in
                // force for this person unless the flag is set.
                this.IsInOutControlIgnored = false;
            }
            else
            {
                this.IsInOutControlIgnored = isInOutControlIgnored;
            }
            // use default value if no "IsAntipassbackIgnored" provided
            if (isAntipassbackIgnored == null)
            {
                this.IsAntipassbackIgnored = false;
            }
            else
            {
                this.IsAntipassbackIgnored = isAntipassbackIgnored;
            }
            // use default value if no "IsMinMaxPersonInRoomIgnored" provided
            if (isMinMaxPersonInRoomIgnored == null)
            {
                this.IsMinMaxPersonInRoomIgnored = false;
            }
            else
            {
                this.IsMinMaxPersonInRoomIgnored = isMinMaxPersonInRoomIgnored;
            }
            // use default value if no "SecurityLevel" provided
            if (securityLevel == null)
            {
                // A missing security level becomes 9.
                this.SecurityLevel = 9;
            }
            else
            {
                this.SecurityLevel = securityLevel;
            }
            // use default value if no "IsBlocked" provided
            if (isBlocked == null)
            {
                // A person is not blocked unless the flag is set explicitly.
                this.IsBlocked = false;
            }
            else
            {
                this.IsBlocked = isBlocked;
            }
            // use default value if no "IsMediaTracebackEnabled" provided
            if (isMediaTracebackEnabled == null)
            {
                this.IsMediaTracebackEnabled = false;
            }
            else
            {
                this.IsMediaTracebackEnabled = isMediaTracebackEnabled;
            }
            // use default value if no "IsInterventionMediaPermitted" provided
            if (isInterventionMediaPermitted == null)
            {
                this.IsInterventionMediaPermitted = false;
            }
            else
            {
                this.IsInterventionMediaPermitted = isInterventionMediaPermitted;
            }
            // use default value if no "IsFingerprintUnfeasible" provided
            if (isFingerprintUnfeasible == null)
            {
                // Both biometric flags default to false and are stored independently. Nothing here
                // keeps them consistent with each other.
                this.IsFingerprintUnfeasible = false;
            }
            else
            {
                this.IsFingerprintUnfeasible = isFingerprintUnfeasible;
            }
            // use default value if no "IsBiometricEnabled" provided
            if (isBiometricEnabled == null)
            {
                this.IsBiometricEnabled = false;
            }
            else
            {
                this.IsBiometricEnabled = isBiometricEnabled;
            }
            // use default value if no "ExtendedLatchTimeActive" provided
            if (extendedLatchTimeActive == null)
            {
                // Extended latch time is off unless requested.
                this.ExtendedLatchTimeActive = false;
            }
            else
            {
                this.ExtendedLatchTimeActive = extendedLatchTimeActive;
            }
            // Nested data objects are stored as passed, and null is kept.
            this.PersonElevatorData = personElevatorData;
            this.PersonRoomData = personRoomData;
            // The lists are stored by reference, not copied. Changes the caller makes to a passed
            // list afterwards show up in this record and affect Equals.
            this.AccessRights = accessRights;
            this.Profiles = profiles;
            this.HasIndividualAccessRights = hasIndividualAccessRights;
        }

        /// <summary>
        /// Unique internal Person identifier
        /// </summary>
        /// <value>Unique internal Person identifier</value>
        [DataMember(Name="PersonIdInternal", EmitDefaultValue=false)]
        public int? PersonIdInternal { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this is download enabled locally
        /// </summary>
        /// <value>Gets or sets a value indicating whether this is download enabled locally</value>
        [DataMember(Name="IsDownloadEnabled", EmitDefaultValue=false)]
        public bool? IsDownloadEnabled { get; set; }

        /// <summary>
        /// Gets or sets the current number of invalid pin code entries.
        /// </summary>
        /// <value>Gets or sets the current number of invalid pin code entries.</value>
        [DataMember(Name="CurrentNumberOfInvalidPinCodeEntries", EmitDefaultValue=false)]
        public int? CurrentNumberOfInvalidPinCodeEntries { get; set; }

        /// <summary>
        /// Gets or sets the a person can checkout date
        /// </summary>
        /// <value>Gets or sets the a person can checkout date</value>
        [DataMember(Name="AccessExitDate", EmitDefaultValue=false)]
        public DateTime? AccessExitDate { get; set; }

        /// <summary>
        /// Gets or sets the last access date
        /// </summary>
        /// <value>Gets or sets the last access date</value>
        [DataMember(Name="LastAccessDate", EmitDefaultValue=false)]
        public DateTime? LastAccessDate { get; set; }

        /// <summary>
        /// Gets or sets the last access grid identifier.
        /// </summary>
        /// <value>Gets or sets the last access grid identifier.</value>
        [DataMember(Name="LastAccessGridId", EmitDefaultValue=false)]
        public string LastAccessGridId { get; set; }

        /// <summary>
        /// Gets or sets the last access domain identifier.
        /// </summary>
        /// <value>Gets or sets the last access domain identifier.</value>
        [DataMember(Name="LastAccessDomainId", EmitDefaultValue=false)]
        public string LastAccessDomainId { get; set; }

        /// <summary>
        /// ReaderAddress of the last reader on which the person accessed.
        /// </summary>
        /// <value>ReaderAddress of the last reader on which the person accessed.</value>
        [DataMember(Name="LastReaderAddress", EmitDefaultValue=false)]
        public string LastReaderAddress { get; set; }

        /// <summary>
        /// Readername of the last Reader on which the person accessed.
        /// </summary>
        /// <value>Readername of the last Reader on which the person accessed.</value>
        [DataMember(Name="LastReaderName", EmitDefaultValue=false)]
        public string LastReaderName { get; set; }

        /// <summary>
        /// Person can activate a device twice without an inverse movement.
        /// </summary>
        /// <value>Person can activate a device twice without an inverse movement.</value>
        [DataMember(Name="IsInOutControlIgnored", EmitDefaultValue=false)]
        public bool? IsInOutControlIgnored { get; set; }

        /// <summary>
        /// Antipassback violation by a Person
        /// </summary>
        /// <value>Antipassback violation by a Person</value>
        [DataMember(Name="IsAntipassbackIgnored", EmitDefaultValue=false)]
        public bool? IsAntipassbackIgnored { get; set; }

        /// <summary>
        /// Ignores MinMax out of Room Error
        /// </summary>
        /// <value>Ignores MinMax out of Room Error</value>
        [DataMember(Name="IsMinMaxPersonInRoomIgnored", EmitDefaultValue=false)]
        public bool? IsMinMaxPersonInRoomIgnored { get; set; }

        /// <summary>
        /// The users SecurityLevel
        /// </summary>
        /// <value>The users SecurityLevel</value>
        [DataMember(Name="SecurityLevel", EmitDefaultValue=false)]
        public int? SecurityLevel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this personidinternal is blocked.
        /// </summary>
        /// <value>Gets or sets a value indicating whether this personidinternal is blocked.</value>
        [DataMember(Name="IsBlocked", EmitDefaultValue=false)]
        public bool? IsBlocked { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this is media traceback enabled.
        /// </summary>
        /// <value>Gets or sets a value indicating whether this is media traceback enabled.</value>
        [DataMember(Name="IsMediaTracebackEnabled", EmitDefaultValue=false)]
        public bool? IsMediaTracebackEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this is intervention media permitted.
        /// </summary>
        /// <value>Gets or sets a value indicating whether this is intervention media permitted.</value>
        [DataMember(Name="IsInterventionMediaPermitted", EmitDefaultValue=false)]
        public bool? IsInterventionMediaPermitted { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this is fingerprint unfeasible.
        /// </summary>
        /// <value>Gets or sets a value indicating whether this is fingerprint unfeasible.</value>
        [DataMember(Name="IsFingerprintUnfeasible", EmitDefaultValue=false)]
        public bool? IsFingerprintUnfeasible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this is fingerprint enabled.
        /// </summary>
        /// <value>Gets or sets a value indicating whether this is fingerprint enabled.</value>
        [DataMember(Name="IsBiometricEnabled", EmitDefaultValue=false)]
        public bool? IsBiometricEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether extended latch time is used.
        /// </summary>
        /// <value>Gets or sets a value indicating whether extended latch time is used.</value>
        [DataMember(Name="ExtendedLatchTimeActive", EmitDefaultValue=false)]
        public bool? ExtendedLatchTimeActive { get; set; }

        /// <summary>
        /// Gets or sets the person elevator profile identifier
        /// </summary>
        /// <value>Gets or sets the person elevator profile identifier</value>
        [DataMember(Name="PersonElevatorData", EmitDefaultValue=false)]
        public PersonElevatorDataOutput PersonElevatorData { get; set; }

        /// <summary>
        /// Gets or sets the person latest registered RoomData
        /// </summary>
        /// <value>Gets or sets the person latest registered RoomData</value>
        [DataMember(Name="PersonRoomData", EmitDefaultValue=false)]
        public PersonRoomData PersonRoomData { get; set; }

        /// <summary>
        /// AccessRights of this Person (GridAccessRight) including assigned ElevatorTimeProfiles for this Person
        /// </summary>
        /// <value>AccessRights of this Person (GridAccessRight) including assigned ElevatorTimeProfiles for this Person</value>
        [DataMember(Name="AccessRights", EmitDefaultValue=false)]
        public List<PersonAccessRights2> AccessRights { get; set; }

        /// <summary>
        /// Profiles (TimeProfiles) assigned to this Person
        /// </summary>
        /// <value>Profiles (TimeProfiles) assigned to this Person</value>
        [DataMember(Name="Profiles", EmitDefaultValue=false)]
        public List<PersonProfiles> Profiles { get; set; }

        /// <summary>
        /// AccessRights (Grid,Elevator,Domain) assigned to this Person
        /// </summary>
        /// <value>AccessRights (Grid,Elevator,Domain) assigned to this Person</value>
        [DataMember(Name="HasIndividualAccessRights", EmitDefaultValue=false)]
        public List<PersonHasIndividualAccessRights> HasIndividualAccessRights { get; set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Builds a multi-line debug text with one "Name: value" line per member, in
            // declaration order.
            var sb = new StringBuilder();
            sb.Append("class PersonAccessControlDataOutput2 {\n");
            // A nullable member without a value appends nothing, so the line ends directly after
            // the colon.
            sb.Append("  PersonIdInternal: ").Append(PersonIdInternal).Append("\n");
            sb.Append("  IsDownloadEnabled: ").Append(IsDownloadEnabled).Append("\n");
            sb.Append("  CurrentNumberOfInvalidPinCodeEntries: ").Append(CurrentNumberOfInvalidPinCodeEntries).Append("\n");
            // Dates are formatted with the current thread culture, so this text differs between
            // machines and should not be parsed back.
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
            // Nested objects are written through their own ToString.
            sb.Append("  PersonElevatorData: ").Append(PersonElevatorData).Append("\n");
            sb.Append("  PersonRoomData: ").Append(PersonRoomData).Append("\n");
            // A List prints its type name rather than its elements, so the list contents do not
            // appear in this text.
            sb.Append("  AccessRights: ").Append(AccessRights).Append("\n");
            sb.Append("  Profiles: ").Append(Profiles).Append("\n");
            sb.Append("  HasIndividualAccessRights: ").Append(HasIndividualAccessRights).Append("\n");
            // The closing brace line ends with a newline as well, so concatenated outputs stay on
            // separate lines.
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Serializes with Newtonsoft.Json using indented formatting. Property names follow the
            // [DataMember] names. This method is virtual so that derived models can replace the
            // serialization.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The "as" cast yields null for any other type, so comparing against an object of
            // another type returns false instead of throwing.
            return this.Equals(input as PersonAccessControlDataOutput2);
        }

        /// <summary>
        /// Returns true if PersonAccessControlDataOutput2 instances are equal
        /// </summary>
        /// <param name="input">Instance of PersonAccessControlDataOutput2 to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(PersonAccessControlDataOutput2 input)
        {
            // A null argument is never equal to an existing instance.
            if (input == null)
                return false;

            // Every member must match for the records to be equal. The first operand of each pair
            // uses ==, which already covers the case where both sides are null. The Equals branch
            // then handles non-null values, so a null on only one side makes the pair unequal.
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
            // The hash starts at 41 and, for each non-null member in declaration order, multiplies
            // by 59 and adds that member's hash. Null members are skipped and do not move the
            // value. For example, PersonIdInternal = 1 with every other member null gives 41 * 59
            // + 1 = 2420, because an int hashes to its own value.
            int hashCode = 41;
            // In the default unchecked context the multiply-and-add wraps around on overflow
            // instead of throwing, so large or negative results are expected.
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
            if (this.PersonElevatorData != null)
                hashCode = hashCode * 59 + this.PersonElevatorData.GetHashCode();
            if (this.PersonRoomData != null)
                hashCode = hashCode * 59 + this.PersonRoomData.GetHashCode();
            // List members add a hash built from their elements, in order, to match SequenceEqual.
            if (this.AccessRights != null)
                hashCode = hashCode * 59 + ListHashCode(this.AccessRights);
            if (this.Profiles != null)
                hashCode = hashCode * 59 + ListHashCode(this.Profiles);
            if (this.HasIndividualAccessRights != null)
                hashCode = hashCode * 59 + ListHashCode(this.HasIndividualAccessRights);
            return hashCode;
        }

        private static int ListHashCode<T>(List<T> list)
        {
            int hash = 41;
            foreach (var item in list)
                hash = hash * 59 + (item == null ? 0 : item.GetHashCode());
            return hash;
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // The model declares no rules of its own, so validation always reports no errors,
            // whatever the field values are.
            yield break;
        }
    }

}
