using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// 
    /// </summary>
    [DataContract]
    public class PersonAccessControlDataOutput : IEquatable<PersonAccessControlDataOutput>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PersonAccessControlDataOutput" /> class.
        /// </summary>
        /// <param name="personIdInternal">Internal id identifying this person. .</param>
        /// <param name="isDownloadEnabled">Person has been assigned to a public component (true) or not (false). .</param>
        /// <param name="currentNumberOfInvalidPinCodeEntries">Current number of invalid PIN code entries. &lt;para&gt; If this number is equal to the access grid\&#39;s value specified at AccessGrid.MaximumNumberOfInvalidPinCodeEntries then further access will be declined. &lt;/para&gt; .</param>
        /// <param name="accessExitDate">Access exit time. This person is allowed to use the exit reader when the exit time has not expired yet, even if it\&#39;s already access expiry date. Otherwise the person must use the entry reader for getting inside the room again to make him disappear from the appropriate overview. .</param>
        /// <param name="lastAccessDate">Date of the last access. .</param>
        /// <param name="lastAccessGridId">Id of the last associated access grid. .</param>
        /// <param name="lastAccessDomainId">Id of the last associated access domain. .</param>
        /// <param name="lastReaderAddress">Address of the last reader. .</param>
        /// <param name="lastReaderName">Name of the last reader. .</param>
        /// <param name="isInOutControlIgnored">Setting whether this person should be ignored in the in/out control system. &lt;para&gt;Default: false.&lt;/para&gt; To make this person disappear from room overviews while remaining in the appropriate room. .</param>
        /// <param name="isAntipassbackIgnored">Setting whether this person should be ignored for the next anti-passback control. &lt;para&gt;Default: false.&lt;/para&gt; To let this person enter or leave the next room without the door to be barricaded for all other people. .</param>
        /// <param name="isMinMaxPersonInRoomIgnored">Setting whether this person should be ignored in the minimum/maximum person control. &lt;para&gt;Default: false.&lt;/para&gt;  To let this person enter the next room even if the minimum/maximum number of people reached the limit. .</param>
        /// <param name="securityLevel">Security level of this person. &lt;para&gt;This number specifies the minimum requiered identifier security level (IDSEC) level needed for getting access. When an PERSON uses a medium with higher IDSEC level, access is? granted - otherwise a suitable alerm message is launched. &lt;/para&gt; .</param>
        /// <param name="isBlocked">Block or unblock this person. .</param>
        /// <param name="isMediaTracebackEnabled">Setting whether this person is possibly delinquent (true) or not (false). &lt;para&gt; Its access operations are listed in traceback list for protocols. &lt;/para&gt; .</param>
        /// <param name="isInterventionMediaPermitted">Intervention media is allowed (true) or not (false) for this person. &lt;para&gt; Its identification medium and PIN can be used for allowing access in case of emergency. &lt;/para&gt; .</param>
        /// <param name="isFingerprintUnfeasible">Setting whether this person can occasionally not be identified by finger print (true) or not (false). .</param>
        /// <param name="isBiometricEnabled">Setting whether this person can be identified by his biometrical feature (true) or not (false). .</param>
        /// <param name="extendedLatchTimeActive">Setting for a magnetic lock, swing door or automatic slide whether this person is allowed to gain time when manually unlocking / opening or automatically unlocking / opening. &lt;para&gt;Default: false.&lt;/para&gt;.</param>
        /// <param name="personElevatorData">PersonElevatorData.</param>
        /// <param name="personRoomData">PersonRoomData.</param>
        /// <param name="accessRights">Access rights.</param>
        /// <param name="profiles">Profiles.</param>
        /// <param name="hasIndividualAccessRights">Has individual access rights.</param>
        public PersonAccessControlDataOutput(int? personIdInternal = 1, bool? isDownloadEnabled = true, int? currentNumberOfInvalidPinCodeEntries = 0, DateTime? accessExitDate = default(DateTime?), DateTime? lastAccessDate = default(DateTime?), string lastAccessGridId = "AccessGrid 1", string lastAccessDomainId = "AccessDomain 1", string lastReaderAddress = "E0100010001", string lastReaderName = "Treppenhaus 1.Stock", bool? isInOutControlIgnored = false, bool? isAntipassbackIgnored = false, bool? isMinMaxPersonInRoomIgnored = false, int? securityLevel = 9, bool? isBlocked = false, bool? isMediaTracebackEnabled = false, bool? isInterventionMediaPermitted = false, bool? isFingerprintUnfeasible = false, bool? isBiometricEnabled = false, bool? extendedLatchTimeActive = false, PersonElevatorDataOutput personElevatorData = default(PersonElevatorDataOutput), PersonRoomData personRoomData = default(PersonRoomData), List<PersonAccessRights> accessRights = default(List<PersonAccessRights>), List<PersonProfiles> profiles = default(List<PersonProfiles>), List<PersonHasIndividualAccessRights> hasIndividualAccessRights = default(List<PersonHasIndividualAccessRights>))
        {
            // to ensure "personIdInternal" is required (not null)
            if (personIdInternal == null)
            {
                // Passing null explicitly gives the same value as omitting the argument, 1.
                // Callers therefore cannot use this constructor to leave PersonIdInternal null,
                // although the setter still allows it.
                this.PersonIdInternal = 1;
            }
            else
            {
                this.PersonIdInternal = personIdInternal;
            }

            // to ensure "isDownloadEnabled" is required (not null)
            if (isDownloadEnabled == null)
            {
                // A null here becomes true, matching the parameter default. IsDownloadEnabled is
                // the only flag whose fallback is true.
                this.IsDownloadEnabled = true;
            }
            else
            {
                this.IsDownloadEnabled = isDownloadEnabled;
            }

            // to ensure "currentNumberOfInvalidPinCodeEntries" is required (not null)
            if (currentNumberOfInvalidPinCodeEntries == null)
            {
                // A null count becomes 0, so a new record starts with no invalid PIN entries
                // counted.
                this.CurrentNumberOfInvalidPinCodeEntries = 0;
            }
            else
            {
                this.CurrentNumberOfInvalidPinCodeEntries = currentNumberOfInvalidPinCodeEntries;
            }

            // Unlike most fields, the two dates have no fallback. A null stays null and is then
            // omitted from the JSON.
            this.AccessExitDate = accessExitDate;
            this.LastAccessDate = lastAccessDate;

            // to ensure "lastAccessGridId" is required (not null)
            if (lastAccessGridId == null)
            {
                // A null grid id becomes "AccessGrid 1", the same literal as the parameter
                // default. If either literal changes, the other should change with it, or omitted
                // and null arguments will produce different values.
                this.LastAccessGridId = "AccessGrid 1";
            }
            else
            {
                this.LastAccessGridId = lastAccessGridId;
            }

            // to ensure "lastAccessDomainId" is required (not null)
            if (lastAccessDomainId == null)
            {
                // A null domain id falls back to the same literal used as the parameter default.
                this.LastAccessDomainId = "AccessDomain 1";
            }
            else
            {
                this.LastAccessDomainId = lastAccessDomainId;
            }

            // to ensure "lastReaderAddress" is required (not null)
            if (lastReaderAddress == null)
            {
                // A null reader address falls back to the same literal used as the parameter
                // default.
                this.LastReaderAddress = "E0100010001";
            }
            else
            {
                this.LastReaderAddress = lastReaderAddress;
            }

            // to ensure "lastReaderName" is required (not null)
            if (lastReaderName == null)
            {
                // A null reader name falls back to the same literal used as the parameter default.
                this.LastReaderName = "Treppenhaus 1.Stock";
            }
            else
            {
                this.LastReaderName = lastReaderName;
            }

            // to ensure "isInOutControlIgnored" is required (not null)
            if (isInOutControlIgnored == null)
            {
                // This flag and the other boolean flags below fall back to false when null is
                // passed. That matches their parameter defaults.
                this.IsInOutControlIgnored = false;
            }
            else
            {
                this.IsInOutControlIgnored = isInOutControlIgnored;
            }

            // to ensure "isAntipassbackIgnored" is required (not null)
            if (isAntipassbackIgnored == null)
            {
                this.IsAntipassbackIgnored = false;
            }
            else
            {
                this.IsAntipassbackIgnored = isAntipassbackIgnored;
            }

            // to ensure "isMinMaxPersonInRoomIgnored" is required (not null)
            if (isMinMaxPersonInRoomIgnored == null)
            {
                this.IsMinMaxPersonInRoomIgnored = false;
            }
            else
            {
                this.IsMinMaxPersonInRoomIgnored = isMinMaxPersonInRoomIgnored;
            }

            // to ensure "securityLevel" is required (not null)
            if (securityLevel == null)
            {
                // A null security level becomes 9, matching the parameter default.
                this.SecurityLevel = 9;
            }
            else
            {
                this.SecurityLevel = securityLevel;
            }

            // to ensure "isBlocked" is required (not null)
            if (isBlocked == null)
            {
                this.IsBlocked = false;
            }
            else
            {
                this.IsBlocked = isBlocked;
            }

            // to ensure "isMediaTracebackEnabled" is required (not null)
            if (isMediaTracebackEnabled == null)
            {
                this.IsMediaTracebackEnabled = false;
            }
            else
            {
                this.IsMediaTracebackEnabled = isMediaTracebackEnabled;
            }

            // to ensure "isInterventionMediaPermitted" is required (not null)
            if (isInterventionMediaPermitted == null)
            {
                this.IsInterventionMediaPermitted = false;
            }
            else
            {
                this.IsInterventionMediaPermitted = isInterventionMediaPermitted;
            }

            // to ensure "isFingerprintUnfeasible" is required (not null)
            if (isFingerprintUnfeasible == null)
            {
                this.IsFingerprintUnfeasible = false;
            }
            else
            {
                this.IsFingerprintUnfeasible = isFingerprintUnfeasible;
            }

            // to ensure "isBiometricEnabled" is required (not null)
            if (isBiometricEnabled == null)
            {
                this.IsBiometricEnabled = false;
            }
            else
            {
                this.IsBiometricEnabled = isBiometricEnabled;
            }

            // to ensure "extendedLatchTimeActive" is required (not null)
            if (extendedLatchTimeActive == null)
            {
                this.ExtendedLatchTimeActive = false;
            }
            else
            {
                this.ExtendedLatchTimeActive = extendedLatchTimeActive;
            }
            // The nested objects and the three lists are stored as references, so the caller's
            // instances become shared with this record. They may also be null, since no fallback
            // is applied.
            this.PersonElevatorData = personElevatorData;
            this.PersonRoomData = personRoomData;
            // Changing a list after construction changes this record's Equals result, because that
            // comparison walks the elements.
            this.AccessRights = accessRights;
            this.Profiles = profiles;
            this.HasIndividualAccessRights = hasIndividualAccessRights;
        }

        /// <summary>
        /// Internal id identifying this person. 
        /// </summary>
        /// <value>Internal id identifying this person. </value>
        [DataMember(Name = "PersonIdInternal", EmitDefaultValue = false)]
        public int? PersonIdInternal { get; set; }

        /// <summary>
        /// Person has been assigned to a public component (true) or not (false). 
        /// </summary>
        /// <value>Person has been assigned to a public component (true) or not (false). </value>
        [DataMember(Name = "IsDownloadEnabled", EmitDefaultValue = false)]
        public bool? IsDownloadEnabled { get; set; }

        /// <summary>
        /// Current number of invalid PIN code entries. &lt;para&gt; If this number is equal to the access grid\&#39;s value specified at AccessGrid.MaximumNumberOfInvalidPinCodeEntries then further access will be declined. &lt;/para&gt; 
        /// </summary>
        /// <value>Current number of invalid PIN code entries. &lt;para&gt; If this number is equal to the access grid\&#39;s value specified at AccessGrid.MaximumNumberOfInvalidPinCodeEntries then further access will be declined. &lt;/para&gt; </value>
        [DataMember(Name = "CurrentNumberOfInvalidPinCodeEntries", EmitDefaultValue = false)]
        public int? CurrentNumberOfInvalidPinCodeEntries { get; set; }

        /// <summary>
        /// Access exit time. This person is allowed to use the exit reader when the exit time has not expired yet, even if it\&#39;s already access expiry date. Otherwise the person must use the entry reader for getting inside the room again to make him disappear from the appropriate overview. 
        /// </summary>
        /// <value>Access exit time. This person is allowed to use the exit reader when the exit time has not expired yet, even if it\&#39;s already access expiry date. Otherwise the person must use the entry reader for getting inside the room again to make him disappear from the appropriate overview. </value>
        [DataMember(Name = "AccessExitDate", EmitDefaultValue = false)]
        public DateTime? AccessExitDate { get; set; }

        /// <summary>
        /// Date of the last access. 
        /// </summary>
        /// <value>Date of the last access. </value>
        [DataMember(Name = "LastAccessDate", EmitDefaultValue = false)]
        public DateTime? LastAccessDate { get; set; }

        /// <summary>
        /// Id of the last associated access grid. 
        /// </summary>
        /// <value>Id of the last associated access grid. </value>
        [DataMember(Name = "LastAccessGridId", EmitDefaultValue = false)]
        public string LastAccessGridId { get; set; }

        /// <summary>
        /// Id of the last associated access domain. 
        /// </summary>
        /// <value>Id of the last associated access domain. </value>
        [DataMember(Name = "LastAccessDomainId", EmitDefaultValue = false)]
        public string LastAccessDomainId { get; set; }

        /// <summary>
        /// Address of the last reader. 
        /// </summary>
        /// <value>Address of the last reader. </value>
        [DataMember(Name = "LastReaderAddress", EmitDefaultValue = false)]
        public string LastReaderAddress { get; set; }

        /// <summary>
        /// Name of the last reader. 
        /// </summary>
        /// <value>Name of the last reader. </value>
        [DataMember(Name = "LastReaderName", EmitDefaultValue = false)]
        public string LastReaderName { get; set; }

        /// <summary>
        /// Setting whether this person should be ignored in the in/out control system. &lt;para&gt;Default: false.&lt;/para&gt; To make this person disappear from room overviews while remaining in the appropriate room. 
        /// </summary>
        /// <value>Setting whether this person should be ignored in the in/out control system. &lt;para&gt;Default: false.&lt;/para&gt; To make this person disappear from room overviews while remaining in the appropriate room. </value>
        [DataMember(Name = "IsInOutControlIgnored", EmitDefaultValue = false)]
        public bool? IsInOutControlIgnored { get; set; }

        /// <summary>
        /// Setting whether this person should be ignored for the next anti-passback control. &lt;para&gt;Default: false.&lt;/para&gt; To let this person enter or leave the next room without the door to be barricaded for all other people. 
        /// </summary>
        /// <value>Setting whether this person should be ignored for the next anti-passback control. &lt;para&gt;Default: false.&lt;/para&gt; To let this person enter or leave the next room without the door to be barricaded for all other people. </value>
        [DataMember(Name = "IsAntipassbackIgnored", EmitDefaultValue = false)]
        public bool? IsAntipassbackIgnored { get; set; }

        /// <summary>
        /// Setting whether this person should be ignored in the minimum/maximum person control. &lt;para&gt;Default: false.&lt;/para&gt;  To let this person enter the next room even if the minimum/maximum number of people reached the limit. 
        /// </summary>
        /// <value>Setting whether this person should be ignored in the minimum/maximum person control. &lt;para&gt;Default: false.&lt;/para&gt;  To let this person enter the next room even if the minimum/maximum number of people reached the limit. </value>
        [DataMember(Name = "IsMinMaxPersonInRoomIgnored", EmitDefaultValue = false)]
        public bool? IsMinMaxPersonInRoomIgnored { get; set; }

        /// <summary>
        /// Security level of this person. &lt;para&gt;This number specifies the minimum requiered identifier security level (IDSEC) level needed for getting access. When an PERSON uses a medium with higher IDSEC level, access is? granted - otherwise a suitable alerm message is launched. &lt;/para&gt; 
        /// </summary>
        /// <value>Security level of this person. &lt;para&gt;This number specifies the minimum requiered identifier security level (IDSEC) level needed for getting access. When an PERSON uses a medium with higher IDSEC level, access is? granted - otherwise a suitable alerm message is launched. &lt;/para&gt; </value>
        [DataMember(Name = "SecurityLevel", EmitDefaultValue = false)]
        public int? SecurityLevel { get; set; }

        /// <summary>
        /// Block or unblock this person. 
        /// </summary>
        /// <value>Block or unblock this person. </value>
        [DataMember(Name = "IsBlocked", EmitDefaultValue = false)]
        public bool? IsBlocked { get; set; }

        /// <summary>
        /// Setting whether this person is possibly delinquent (true) or not (false). &lt;para&gt; Its access operations are listed in traceback list for protocols. &lt;/para&gt; 
        /// </summary>
        /// <value>Setting whether this person is possibly delinquent (true) or not (false). &lt;para&gt; Its access operations are listed in traceback list for protocols. &lt;/para&gt; </value>
        [DataMember(Name = "IsMediaTracebackEnabled", EmitDefaultValue = false)]
        public bool? IsMediaTracebackEnabled { get; set; }

        /// <summary>
        /// Intervention media is allowed (true) or not (false) for this person. &lt;para&gt; Its identification medium and PIN can be used for allowing access in case of emergency. &lt;/para&gt; 
        /// </summary>
        /// <value>Intervention media is allowed (true) or not (false) for this person. &lt;para&gt; Its identification medium and PIN can be used for allowing access in case of emergency. &lt;/para&gt; </value>
        [DataMember(Name = "IsInterventionMediaPermitted", EmitDefaultValue = false)]
        public bool? IsInterventionMediaPermitted { get; set; }

        /// <summary>
        /// Setting whether this person can occasionally not be identified by finger print (true) or not (false). 
        /// </summary>
        /// <value>Setting whether this person can occasionally not be identified by finger print (true) or not (false). </value>
        [DataMember(Name = "IsFingerprintUnfeasible", EmitDefaultValue = false)]
        public bool? IsFingerprintUnfeasible { get; set; }

        /// <summary>
        /// Setting whether this person can be identified by his biometrical feature (true) or not (false). 
        /// </summary>
        /// <value>Setting whether this person can be identified by his biometrical feature (true) or not (false). </value>
        [DataMember(Name = "IsBiometricEnabled", EmitDefaultValue = false)]
        public bool? IsBiometricEnabled { get; set; }

        /// <summary>
        /// Setting for a magnetic lock, swing door or automatic slide whether this person is allowed to gain time when manually unlocking / opening or automatically unlocking / opening. &lt;para&gt;Default: false.&lt;/para&gt;
        /// </summary>
        /// <value>Setting for a magnetic lock, swing door or automatic slide whether this person is allowed to gain time when manually unlocking / opening or automatically unlocking / opening. &lt;para&gt;Default: false.&lt;/para&gt;</value>
        [DataMember(Name = "ExtendedLatchTimeActive", EmitDefaultValue = false)]
        public bool? ExtendedLatchTimeActive { get; set; }

        /// <summary>
        /// Gets or Sets PersonElevatorData
        /// </summary>
        [DataMember(Name = "PersonElevatorData", EmitDefaultValue = false)]
        public PersonElevatorDataOutput PersonElevatorData { get; set; }

        /// <summary>
        /// Gets or Sets PersonRoomData
        /// </summary>
        [DataMember(Name = "PersonRoomData", EmitDefaultValue = false)]
        public PersonRoomData PersonRoomData { get; set; }

        /// <summary>
        /// Gets or Sets AccessRights
        /// </summary>
        [DataMember(Name = "AccessRights", EmitDefaultValue = false)]
        public List<PersonAccessRights> AccessRights { get; set; }

        /// <summary>
        /// Gets or Sets Profiles
        /// </summary>
        [DataMember(Name = "Profiles", EmitDefaultValue = false)]
        public List<PersonProfiles> Profiles { get; set; }

        /// <summary>
        /// Gets or Sets HasIndividualAccessRights
        /// </summary>
        [DataMember(Name = "HasIndividualAccessRights", EmitDefaultValue = false)]
        public List<PersonHasIndividualAccessRights> HasIndividualAccessRights { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // The lines are separated with "\n" rather than Environment.NewLine, so the text is
            // the same on every platform.
            var sb = new StringBuilder();
            sb.Append("class PersonAccessControlDataOutput {\n");
            // A null nullable value appends nothing, which leaves only the label on that line.
            sb.Append("  PersonIdInternal: ").Append(PersonIdInternal).Append("\n");
            sb.Append("  IsDownloadEnabled: ").Append(IsDownloadEnabled).Append("\n");
            sb.Append("  CurrentNumberOfInvalidPinCodeEntries: ").Append(CurrentNumberOfInvalidPinCodeEntries).Append("\n");
            // The dates are formatted with DateTime.ToString under the current culture. This text
            // therefore varies between machines and is not meant to be parsed back.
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
            // The nested objects print through their own ToString overrides, which insert
            // multi-line text here.
            sb.Append("  PersonElevatorData: ").Append(PersonElevatorData).Append("\n");
            sb.Append("  PersonRoomData: ").Append(PersonRoomData).Append("\n");
            // List<T> does not override ToString, so each list prints its type name rather than
            // its elements.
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
            // Newtonsoft.Json honours the DataMember names, so the JSON keys match the property
            // names exactly. Because every member has EmitDefaultValue set to false, null
            // properties are left out of the output rather than written as null. This method is
            // virtual, so derived types can change the format.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any object that is not a PersonAccessControlDataOutput, including null, becomes null
            // through the as cast. The typed overload then returns false for it.
            return this.Equals(input as PersonAccessControlDataOutput);
        }

        /// <summary>
        /// Returns true if PersonAccessControlDataOutput instances are equal
        /// </summary>
        /// <param name="input">Instance of PersonAccessControlDataOutput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(PersonAccessControlDataOutput input)
        {
            // A null argument is unequal to any instance, so the typed overload never throws on
            // null input.
            if (input == null)
                return false;

            // Each clause accepts two cases: both sides equal by the == operator, or this side
            // non-null and equal by Equals. For the nullable value types, == already treats two
            // nulls as equal and a null against a value as unequal. All clauses are joined with
            // &&, so the first differing field ends the comparison.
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
            // Overflow during the multiply-and-add steps is expected and wraps around. Under a
            // checked build setting it would throw instead, which is why the block is explicitly
            // unchecked.
            unchecked // Overflow is fine, just wrap
            {
                // The hash starts at 41, and each non-null field multiplies the running value by
                // 59 before adding that field's own hash. With PersonIdInternal equal to 1 as the
                // first field, the value becomes 41 * 59 + 1 = 2420. The result therefore depends
                // on field order, so this order should stay in step with the fields compared in
                // Equals.
                int hashCode = 41;
                // A null field is skipped entirely rather than mixed in as zero. The running value
                // is then not multiplied for that field.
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
                // The three lists contribute a hash of their elements in order, matching the
                // element-wise comparison in Equals.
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
            // Validation yields no results, so every instance passes IValidatableObject validation
            // whatever its field values.
            yield break;
        }
    }
}
