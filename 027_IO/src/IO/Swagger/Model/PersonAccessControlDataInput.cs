using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;


namespace IO.Swagger.Model
{
    /// <summary>
    /// Class represents the data to set person access control.
    /// </summary>
    [DataContract]
    public class PersonAccessControlDataInput : IEquatable<PersonAccessControlDataInput>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PersonAccessControlDataInput" /> class.
        /// </summary>
        /// <param name="accessExitDate">Access exit date.</param>
        /// <param name="isAntipassbackIgnored">If set to true suspends turnstile anti-tail gating for user (required) (default to false).</param>
        /// <param name="isDownloadEnabled">If set to true allows to download user profile to the CI (required) (default to true).</param>
        /// <param name="isFingerprintUnfeasible">If set to true user cannot be identified by fingerprints (required) (default to false).</param>
        /// <param name="isBiometricEnabled">If set to true allows user to authenticate with biometric information (required) (default to false).</param>
        /// <param name="isInOutControlIgnored">If set to true allows effective access also for incomplete entry/exit pairs (required) (default to false).</param>
        /// <param name="isInterventionMediaPermitted">If set to true allow intervention media (required) (default to false).</param>
        /// <param name="isMediaTracebackEnabled">If set to true allow media traceback (required) (default to false).</param>
        /// <param name="isMinMaxPersonInRoomIgnored">If set to true suspends minimum / maximum check (required) (default to false).</param>
        /// <param name="extendedLatchTimeActive">If set to true allows person with special needs to open doors with longer extended latch time (required) (default to false).</param>
        /// <param name="pinCode">User PIN code to access CI (default to &quot;1234&quot;).</param>
        /// <param name="securityLevel">Security clearance level of person (required) (default to 9).</param>
        /// <param name="personElevatorData">personElevatorData.</param>
        public PersonAccessControlDataInput(DateTime? accessExitDate = default(DateTime?), bool? isAntipassbackIgnored = false, bool? isDownloadEnabled = true, bool? isFingerprintUnfeasible = false, bool? isBiometricEnabled = false, bool? isInOutControlIgnored = false, bool? isInterventionMediaPermitted = false, bool? isMediaTracebackEnabled = false, bool? isMinMaxPersonInRoomIgnored = false, bool? extendedLatchTimeActive = false, string pinCode = "1234", int? securityLevel = 9, PersonElevatorDataInput personElevatorData = null)
        {
            // AccessExitDate has no default, so when omitted it stays null and, with
            // EmitDefaultValue=false, is left out of the data contract.
            this.AccessExitDate = accessExitDate;
            // to ensure "isAntipassbackIgnored" is required (not null)
            if (isAntipassbackIgnored == null)
            {
                // A null argument means "not given" and falls back to false, matching the
                // parameter default, so this property is never null straight after construction;
                // the public setter can still set it to null later.
                this.IsAntipassbackIgnored = false;
            }
            else
            {
                this.IsAntipassbackIgnored = isAntipassbackIgnored;
            }
            // to ensure "isDownloadEnabled" is required (not null)
            if (isDownloadEnabled == null)
            {
                // IsDownloadEnabled is the one flag whose fallback is true, so passing null
                // explicitly enables download rather than disabling it.
                this.IsDownloadEnabled = true;
            }
            else
            {
                this.IsDownloadEnabled = isDownloadEnabled;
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
            // to ensure "isInOutControlIgnored" is required (not null)
            if (isInOutControlIgnored == null)
            {
                this.IsInOutControlIgnored = false;
            }
            else
            {
                this.IsInOutControlIgnored = isInOutControlIgnored;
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
            // to ensure "isMediaTracebackEnabled" is required (not null)
            if (isMediaTracebackEnabled == null)
            {
                this.IsMediaTracebackEnabled = false;
            }
            else
            {
                this.IsMediaTracebackEnabled = isMediaTracebackEnabled;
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
            // to ensure "extendedLatchTimeActive" is required (not null)
            if (extendedLatchTimeActive == null)
            {
                this.ExtendedLatchTimeActive = false;
            }
            else
            {
                this.ExtendedLatchTimeActive = extendedLatchTimeActive;
            }
            // use default value if no "pinCode" provided
            if (pinCode == null)
            {
                // Unlike the required flags, PinCode is optional, yet a null argument still yields
                // "1234" rather than null. An empty string is kept as given, since only null is
                // replaced.
                this.PinCode = "1234";
            }
            else
            {
                this.PinCode = pinCode;
            }
            // to ensure "securityLevel" is required (not null)
            if (securityLevel == null)
            {
                // A null level falls back to 9, the same as the parameter default; any other int,
                // including zero or a negative, is stored as passed.
                this.SecurityLevel = 9;
            }
            else
            {
                this.SecurityLevel = securityLevel;
            }
            // The elevator data object is stored as the caller's reference, so later changes to it
            // show up in this instance, and in its hash code and equality.
            this.PersonElevatorData = personElevatorData;
        }

        /// <summary>
        /// Access exit date
        /// </summary>
        /// <value>Access exit date</value>
        [DataMember(Name="AccessExitDate", EmitDefaultValue=false)]
        public DateTime? AccessExitDate { get; set; }

        /// <summary>
        /// If set to true suspends turnstile anti-tail gating for user
        /// </summary>
        /// <value>If set to true suspends turnstile anti-tail gating for user</value>
        [DataMember(Name="IsAntipassbackIgnored", EmitDefaultValue=false)]
        public bool? IsAntipassbackIgnored { get; set; }

        /// <summary>
        /// If set to true allows to download user profile to the CI
        /// </summary>
        /// <value>If set to true allows to download user profile to the CI</value>
        [DataMember(Name="IsDownloadEnabled", EmitDefaultValue=false)]
        public bool? IsDownloadEnabled { get; set; }

        /// <summary>
        /// If set to true user cannot be identified by fingerprints
        /// </summary>
        /// <value>If set to true user cannot be identified by fingerprints</value>
        [DataMember(Name="IsFingerprintUnfeasible", EmitDefaultValue=false)]
        public bool? IsFingerprintUnfeasible { get; set; }

        /// <summary>
        /// If set to true allows user to authenticate with biometric information
        /// </summary>
        /// <value>If set to true allows user to authenticate with biometric information</value>
        [DataMember(Name="IsBiometricEnabled", EmitDefaultValue=false)]
        public bool? IsBiometricEnabled { get; set; }

        /// <summary>
        /// If set to true allows effective access also for incomplete entry/exit pairs
        /// </summary>
        /// <value>If set to true allows effective access also for incomplete entry/exit pairs</value>
        [DataMember(Name="IsInOutControlIgnored", EmitDefaultValue=false)]
        public bool? IsInOutControlIgnored { get; set; }

        /// <summary>
        /// If set to true allow intervention media
        /// </summary>
        /// <value>If set to true allow intervention media</value>
        [DataMember(Name="IsInterventionMediaPermitted", EmitDefaultValue=false)]
        public bool? IsInterventionMediaPermitted { get; set; }

        /// <summary>
        /// If set to true allow media traceback
        /// </summary>
        /// <value>If set to true allow media traceback</value>
        [DataMember(Name="IsMediaTracebackEnabled", EmitDefaultValue=false)]
        public bool? IsMediaTracebackEnabled { get; set; }

        /// <summary>
        /// If set to true suspends minimum / maximum check
        /// </summary>
        /// <value>If set to true suspends minimum / maximum check</value>
        [DataMember(Name="IsMinMaxPersonInRoomIgnored", EmitDefaultValue=false)]
        public bool? IsMinMaxPersonInRoomIgnored { get; set; }

        /// <summary>
        /// If set to true allows person with special needs to open doors with longer extended latch time
        /// </summary>
        /// <value>If set to true allows person with special needs to open doors with longer extended latch time</value>
        [DataMember(Name="ExtendedLatchTimeActive", EmitDefaultValue=false)]
        public bool? ExtendedLatchTimeActive { get; set; }

        /// <summary>
        /// User PIN code to access CI
        /// </summary>
        /// <value>User PIN code to access CI</value>
        [DataMember(Name="PinCode", EmitDefaultValue=false)]
        public string PinCode { get; set; }

        /// <summary>
        /// Security clearance level of person
        /// </summary>
        /// <value>Security clearance level of person</value>
        [DataMember(Name="SecurityLevel", EmitDefaultValue=false)]
        public int? SecurityLevel { get; set; }

        /// <summary>
        /// Gets or Sets PersonElevatorData
        /// </summary>
        [DataMember(Name="PersonElevatorData", EmitDefaultValue=false)]
        public PersonElevatorDataInput PersonElevatorData { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // The output lists every property, PinCode included, so the PIN appears in plain text
            // wherever this string is logged or displayed.
            var sb = new StringBuilder();
            sb.Append("class PersonAccessControlDataInput {\n");
            // StringBuilder.Append of a null nullable or null reference appends nothing, so a
            // missing value prints as an empty field after the colon.
            sb.Append("  AccessExitDate: ").Append(AccessExitDate).Append("\n");
            // Nullable bool values print as "True" or "False", following bool.ToString.
            sb.Append("  IsAntipassbackIgnored: ").Append(IsAntipassbackIgnored).Append("\n");
            sb.Append("  IsDownloadEnabled: ").Append(IsDownloadEnabled).Append("\n");
            sb.Append("  IsFingerprintUnfeasible: ").Append(IsFingerprintUnfeasible).Append("\n");
            sb.Append("  IsBiometricEnabled: ").Append(IsBiometricEnabled).Append("\n");
            sb.Append("  IsInOutControlIgnored: ").Append(IsInOutControlIgnored).Append("\n");
            sb.Append("  IsInterventionMediaPermitted: ").Append(IsInterventionMediaPermitted).Append("\n");
            sb.Append("  IsMediaTracebackEnabled: ").Append(IsMediaTracebackEnabled).Append("\n");
            sb.Append("  IsMinMaxPersonInRoomIgnored: ").Append(IsMinMaxPersonInRoomIgnored).Append("\n");
            sb.Append("  ExtendedLatchTimeActive: ").Append(ExtendedLatchTimeActive).Append("\n");
            sb.Append("  PinCode: ").Append(PinCode).Append("\n");
            sb.Append("  SecurityLevel: ").Append(SecurityLevel).Append("\n");
            // This relies on PersonElevatorDataInput.ToString for the nested text; the nested
            // block follows on the same line as the label.
            sb.Append("  PersonElevatorData: ").Append(PersonElevatorData).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Json.NET honours the DataContract and DataMember names here; a null property with
            // EmitDefaultValue=false is omitted from the JSON, while false and 0 are still written
            // for nullable properties that hold a value.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The "as" cast yields null for any other type, so comparing with a different class
            // returns false instead of throwing.
            return this.Equals(input as PersonAccessControlDataInput);
        }

        /// <summary>
        /// Returns true if PersonAccessControlDataInput instances are equal
        /// </summary>
        /// <param name="input">Instance of PersonAccessControlDataInput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(PersonAccessControlDataInput input)
        {
            // A null argument, or an object of another type turned into null by the cast in
            // Equals(object), is never equal to this instance.
            if (input == null)
                return false;

            // Each field matches when both sides are null or both hold equal values. Nullable ==
            // already covers both cases for value types, so the Equals branch matters only for
            // PinCode and PersonElevatorData, which are reference types.
            return 
                (
                    this.AccessExitDate == input.AccessExitDate ||
                    (this.AccessExitDate != null &&
                    this.AccessExitDate.Equals(input.AccessExitDate))
                ) && 
                (
                    this.IsAntipassbackIgnored == input.IsAntipassbackIgnored ||
                    (this.IsAntipassbackIgnored != null &&
                    this.IsAntipassbackIgnored.Equals(input.IsAntipassbackIgnored))
                ) && 
                (
                    this.IsDownloadEnabled == input.IsDownloadEnabled ||
                    (this.IsDownloadEnabled != null &&
                    this.IsDownloadEnabled.Equals(input.IsDownloadEnabled))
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
                    this.IsInOutControlIgnored == input.IsInOutControlIgnored ||
                    (this.IsInOutControlIgnored != null &&
                    this.IsInOutControlIgnored.Equals(input.IsInOutControlIgnored))
                ) && 
                (
                    this.IsInterventionMediaPermitted == input.IsInterventionMediaPermitted ||
                    (this.IsInterventionMediaPermitted != null &&
                    this.IsInterventionMediaPermitted.Equals(input.IsInterventionMediaPermitted))
                ) && 
                (
                    this.IsMediaTracebackEnabled == input.IsMediaTracebackEnabled ||
                    (this.IsMediaTracebackEnabled != null &&
                    this.IsMediaTracebackEnabled.Equals(input.IsMediaTracebackEnabled))
                ) && 
                (
                    this.IsMinMaxPersonInRoomIgnored == input.IsMinMaxPersonInRoomIgnored ||
                    (this.IsMinMaxPersonInRoomIgnored != null &&
                    this.IsMinMaxPersonInRoomIgnored.Equals(input.IsMinMaxPersonInRoomIgnored))
                ) && 
                (
                    this.ExtendedLatchTimeActive == input.ExtendedLatchTimeActive ||
                    (this.ExtendedLatchTimeActive != null &&
                    this.ExtendedLatchTimeActive.Equals(input.ExtendedLatchTimeActive))
                ) && 
                (
                    this.PinCode == input.PinCode ||
                    (this.PinCode != null &&
                    this.PinCode.Equals(input.PinCode))
                ) && 
                (
                    this.SecurityLevel == input.SecurityLevel ||
                    (this.SecurityLevel != null &&
                    this.SecurityLevel.Equals(input.SecurityLevel))
                ) && 
                (
                    this.PersonElevatorData == input.PersonElevatorData ||
                    (this.PersonElevatorData != null &&
                    this.PersonElevatorData.Equals(input.PersonElevatorData))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Multiplying by 59 on each step can pass int.MaxValue; unchecked makes it wrap
            // instead of throwing when the project builds with overflow checking on. Fields are
            // folded in a fixed order, so swapping two lines changes every hash value, though
            // equal objects still hash alike.
            unchecked // Overflow is fine, just wrap
            {
                // Example: with only SecurityLevel set to 9 the result is 41 * 59 + 9 = 2428,
                // since int.GetHashCode returns the value itself.
                int hashCode = 41;
                // A null field is skipped rather than mixed in as a zero, so an object with only
                // AccessExitDate null and one with only IsAntipassbackIgnored null can collide;
                // that is allowed because Equals still tells them apart.
                if (this.AccessExitDate != null)
                    hashCode = hashCode * 59 + this.AccessExitDate.GetHashCode();
                if (this.IsAntipassbackIgnored != null)
                    hashCode = hashCode * 59 + this.IsAntipassbackIgnored.GetHashCode();
                if (this.IsDownloadEnabled != null)
                    hashCode = hashCode * 59 + this.IsDownloadEnabled.GetHashCode();
                if (this.IsFingerprintUnfeasible != null)
                    hashCode = hashCode * 59 + this.IsFingerprintUnfeasible.GetHashCode();
                if (this.IsBiometricEnabled != null)
                    hashCode = hashCode * 59 + this.IsBiometricEnabled.GetHashCode();
                if (this.IsInOutControlIgnored != null)
                    hashCode = hashCode * 59 + this.IsInOutControlIgnored.GetHashCode();
                if (this.IsInterventionMediaPermitted != null)
                    hashCode = hashCode * 59 + this.IsInterventionMediaPermitted.GetHashCode();
                if (this.IsMediaTracebackEnabled != null)
                    hashCode = hashCode * 59 + this.IsMediaTracebackEnabled.GetHashCode();
                if (this.IsMinMaxPersonInRoomIgnored != null)
                    hashCode = hashCode * 59 + this.IsMinMaxPersonInRoomIgnored.GetHashCode();
                if (this.ExtendedLatchTimeActive != null)
                    hashCode = hashCode * 59 + this.ExtendedLatchTimeActive.GetHashCode();
                if (this.PinCode != null)
                    hashCode = hashCode * 59 + this.PinCode.GetHashCode();
                if (this.SecurityLevel != null)
                    hashCode = hashCode * 59 + this.SecurityLevel.GetHashCode();
                if (this.PersonElevatorData != null)
                    hashCode = hashCode * 59 + this.PersonElevatorData.GetHashCode();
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
            // No property is checked here, so validation always succeeds; values such as an empty
            // PinCode or any SecurityLevel pass through unchanged.
            yield break;
        }
    }
}
