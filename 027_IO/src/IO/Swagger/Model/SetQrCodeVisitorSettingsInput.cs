/*
 * A data model of fourteen nullable settings. The constructor refuses to build it without four of
 * them and copies the other ten unchecked. The DataContract and DataMember attributes fix the
 * serialized shape and leave out null values. ToString, ToJson, Equals and GetHashCode each walk
 * the same properties in declaration order, so a new property must be added to every one of them
 * to keep equality, hashing and output in step.
 */
using System;
using System.Linq;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace IO.Swagger.Model
{ 
    /// <summary>
    /// Json.NET and DataContractSerializer both honour this attribute on an opt-in basis, so only
    /// the members marked DataMember are written or read. Because of EmitDefaultValue=false, a
    /// property holding null is omitted from the output instead of being written as null.
    /// </summary>
    [DataContract]
    public class SetQrCodeVisitorSettingsInput :  IEquatable<SetQrCodeVisitorSettingsInput>, IValidatableObject
    { 

        /// <summary>
        /// Initializes a new instance of the <see cref="SetQrCodeVisitorSettingsInput" /> class.
        /// </summary>
        /// <param name="sendingQrCodeEnabled">sendingQrCodeEnabled (required).</param>
        /// <param name="initialValue">initialValue (required).</param>
        /// <param name="mailSubject">mailSubject.</param>
        /// <param name="mailTemplate">mailTemplate.</param>
        /// <param name="validityBefore">validityBefore (required).</param>
        /// <param name="validityAfter">validityAfter (required).</param>
        /// <param name="mediaDefinitionId">mediaDefinitionId.</param>
        /// <param name="profileQrReaders">profileQrReaders.</param>
        /// <param name="sendEmailToHost">sendEmailToHost.</param>
        /// <param name="sendEmailToDeputy">sendEmailToDeputy.</param>
        /// <param name="sendEmailToVisitor">sendEmailToVisitor.</param>
        /// <param name="sendAdditionalMail">sendAdditionalMail.</param>
        /// <param name="fromMail">fromMail.</param>
        /// <param name="toMail">toMail.</param>
        public SetQrCodeVisitorSettingsInput(bool? sendingQrCodeEnabled = default, bool? initialValue = default, string mailSubject = null, string mailTemplate = null, int? validityBefore = default, int? validityAfter = default, string mediaDefinitionId = null, string profileQrReaders = null, bool? sendEmailToHost = default, bool? sendEmailToDeputy = default, bool? sendEmailToVisitor = default, bool? sendAdditionalMail = default, string fromMail = null, string toMail = null)
        {
            // The four required values are checked in this order, and the first missing one throws
            // before any property is assigned. So a constructed instance starts with all four set,
            // although the public setters can still clear them later.
            if (!sendingQrCodeEnabled.HasValue)
            {
                // InvalidDataException comes from System.IO. A caller that relies on the default
                // arguments and omits a required value gets this exception instead of a
                // half-filled object.
                throw new InvalidDataException("sendingQrCodeEnabled is a required property for SetQrCodeVisitorSettingsInput and cannot be null");
            }
            else
            {
                this.SendingQrCodeEnabled = sendingQrCodeEnabled;
            }

            // This works the same way as the check above. A false InitialValue is accepted because
            // HasValue tests for presence, not truth.
            if (!initialValue.HasValue)
            {
                throw new InvalidDataException("initialValue is a required property for SetQrCodeVisitorSettingsInput and cannot be null");
            }
            else
            {
                this.InitialValue = initialValue;
            }

            // Only presence is enforced. Zero and negative counts pass unchanged, because neither
            // here nor in Validate is any range applied to ValidityBefore.
            if (!validityBefore.HasValue)
            {
                throw new InvalidDataException("validityBefore is a required property for SetQrCodeVisitorSettingsInput and cannot be null");
            }
            else
            {
                this.ValidityBefore = validityBefore;
            }

            // This is the last required check. Reaching the optional assignments below means all
            // four required values are present.
            if (!validityAfter.HasValue)
            {
                throw new InvalidDataException("validityAfter is a required property for SetQrCodeVisitorSettingsInput and cannot be null");
            }
            else
            {
                this.ValidityAfter = validityAfter;
            }

            // The optional values are stored as given, with no defaults substituted. A null here
            // stays null and is left out when the object is serialized.
            this.MailSubject = mailSubject;
            this.MailTemplate = mailTemplate;
            this.MediaDefinitionId = mediaDefinitionId;
            this.ProfileQrReaders = profileQrReaders;
            this.SendEmailToHost = sendEmailToHost;
            this.SendEmailToDeputy = sendEmailToDeputy;
            this.SendEmailToVisitor = sendEmailToVisitor;
            this.SendAdditionalMail = sendAdditionalMail;
            this.FromMail = fromMail;
            this.ToMail = toMail;
        }
        
        /// <summary>
        /// Gets or Sets SendingQrCodeEnabled
        /// </summary>
        [DataMember(Name="SendingQrCodeEnabled", EmitDefaultValue=false)]
        public bool? SendingQrCodeEnabled { get; set; }

        /// <summary>
        /// Gets or Sets InitialValue
        /// </summary>
        [DataMember(Name="InitialValue", EmitDefaultValue=false)]
        public bool? InitialValue { get; set; }

        /// <summary>
        /// Gets or Sets MailSubject
        /// </summary>
        [DataMember(Name="MailSubject", EmitDefaultValue=false)]
        public string MailSubject { get; set; }

        /// <summary>
        /// Gets or Sets MailTemplate
        /// </summary>
        [DataMember(Name="MailTemplate", EmitDefaultValue=false)]
        public string MailTemplate { get; set; }

        /// <summary>
        /// Gets or Sets ValidityBefore
        /// </summary>
        [DataMember(Name="ValidityBefore", EmitDefaultValue=false)]
        public int? ValidityBefore { get; set; }

        /// <summary>
        /// Gets or Sets ValidityAfter
        /// </summary>
        [DataMember(Name="ValidityAfter", EmitDefaultValue=false)]
        public int? ValidityAfter { get; set; }

        /// <summary>
        /// Gets or Sets MediaDefinitionId
        /// </summary>
        [DataMember(Name="MediaDefinitionId", EmitDefaultValue=false)]
        public string MediaDefinitionId { get; set; }

        /// <summary>
        /// Gets or Sets ProfileQrReaders
        /// </summary>
        [DataMember(Name="ProfileQrReaders", EmitDefaultValue=false)]
        public string ProfileQrReaders { get; set; }

        /// <summary>
        /// Gets or Sets SendEmailToHost
        /// </summary>
        [DataMember(Name="SendEmailToHost", EmitDefaultValue=false)]
        public bool? SendEmailToHost { get; set; }

        /// <summary>
        /// Gets or Sets SendEmailToDeputy
        /// </summary>
        [DataMember(Name="SendEmailToDeputy", EmitDefaultValue=false)]
        public bool? SendEmailToDeputy { get; set; }

        /// <summary>
        /// Gets or Sets SendEmailToVisitor
        /// </summary>
        [DataMember(Name="SendEmailToVisitor", EmitDefaultValue=false)]
        public bool? SendEmailToVisitor { get; set; }

        /// <summary>
        /// Gets or Sets SendAdditionalMail
        /// </summary>
        [DataMember(Name="SendAdditionalMail", EmitDefaultValue=false)]
        public bool? SendAdditionalMail { get; set; }

        /// <summary>
        /// Gets or Sets FromMail
        /// </summary>
        [DataMember(Name="FromMail", EmitDefaultValue=false)]
        public string FromMail { get; set; }

        /// <summary>
        /// Gets or Sets ToMail
        /// </summary>
        [DataMember(Name="ToMail", EmitDefaultValue=false)]
        public string ToMail { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Each line has the form "  Name: value". A null property appends nothing, so an unset
            // MailSubject prints as "  MailSubject: " followed by the newline, and a bool? prints
            // as True or False.
            var sb = new StringBuilder();
            // The header and the closing brace bracket the property lines so the output reads like
            // a class literal. It is meant for logs, not for parsing.
            sb.Append("class SetQrCodeVisitorSettingsInput {\n");
            sb.Append("  SendingQrCodeEnabled: ").Append(SendingQrCodeEnabled).Append("\n");
            sb.Append("  InitialValue: ").Append(InitialValue).Append("\n");
            sb.Append("  MailSubject: ").Append(MailSubject).Append("\n");
            sb.Append("  MailTemplate: ").Append(MailTemplate).Append("\n");
            sb.Append("  ValidityBefore: ").Append(ValidityBefore).Append("\n");
            sb.Append("  ValidityAfter: ").Append(ValidityAfter).Append("\n");
            sb.Append("  MediaDefinitionId: ").Append(MediaDefinitionId).Append("\n");
            sb.Append("  ProfileQrReaders: ").Append(ProfileQrReaders).Append("\n");
            sb.Append("  SendEmailToHost: ").Append(SendEmailToHost).Append("\n");
            sb.Append("  SendEmailToDeputy: ").Append(SendEmailToDeputy).Append("\n");
            sb.Append("  SendEmailToVisitor: ").Append(SendEmailToVisitor).Append("\n");
            sb.Append("  SendAdditionalMail: ").Append(SendAdditionalMail).Append("\n");
            // The two mail addresses are printed last, matching their position in the constructor
            // and in Equals.
            sb.Append("  FromMail: ").Append(FromMail).Append("\n");
            sb.Append("  ToMail: ").Append(ToMail).Append("\n");
            // The text ends with a newline after the closing brace, so several dumps concatenated
            // stay on separate lines.
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Json.NET is used with indentation. Key names come from the DataMember Name values,
            // and null properties are dropped because of EmitDefaultValue=false.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast yields null for any other type, so comparing with a different class or
            // with null reaches the typed overload and returns false there.
            return this.Equals(input as SetQrCodeVisitorSettingsInput);
        }

        /// <summary>
        /// Returns true if SetQrCodeVisitorSettingsInput instances are equal
        /// </summary>
        /// <param name="input">Instance of SetQrCodeVisitorSettingsInput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(SetQrCodeVisitorSettingsInput input)
        {
            // This guard keeps the property comparisons below from dereferencing a null argument.
            if (input == null)
                return false;

            // Each clause first tries ==, which is true when both sides are null, when two
            // nullable values match, or when two strings have the same characters. Otherwise it
            // falls back to Equals on this side. For example, this.MailSubject null with
            // input.MailSubject "x" fails both tests, so the whole result is false. String
            // comparison is ordinal and case-sensitive.
            return 
                (
                    this.SendingQrCodeEnabled == input.SendingQrCodeEnabled ||
                    (this.SendingQrCodeEnabled != null &&
                    this.SendingQrCodeEnabled.Equals(input.SendingQrCodeEnabled))
                ) && 
                (
                    this.InitialValue == input.InitialValue ||
                    (this.InitialValue != null &&
                    this.InitialValue.Equals(input.InitialValue))
                ) && 
                (
                    this.MailSubject == input.MailSubject ||
                    (this.MailSubject != null &&
                    this.MailSubject.Equals(input.MailSubject))
                ) && 
                (
                    this.MailTemplate == input.MailTemplate ||
                    (this.MailTemplate != null &&
                    this.MailTemplate.Equals(input.MailTemplate))
                ) && 
                (
                    this.ValidityBefore == input.ValidityBefore ||
                    (this.ValidityBefore != null &&
                    this.ValidityBefore.Equals(input.ValidityBefore))
                ) && 
                (
                    this.ValidityAfter == input.ValidityAfter ||
                    (this.ValidityAfter != null &&
                    this.ValidityAfter.Equals(input.ValidityAfter))
                ) && 
                (
                    this.MediaDefinitionId == input.MediaDefinitionId ||
                    (this.MediaDefinitionId != null &&
                    this.MediaDefinitionId.Equals(input.MediaDefinitionId))
                ) && 
                (
                    this.ProfileQrReaders == input.ProfileQrReaders ||
                    (this.ProfileQrReaders != null &&
                    this.ProfileQrReaders.Equals(input.ProfileQrReaders))
                ) && 
                (
                    this.SendEmailToHost == input.SendEmailToHost ||
                    (this.SendEmailToHost != null &&
                    this.SendEmailToHost.Equals(input.SendEmailToHost))
                ) && 
                (
                    this.SendEmailToDeputy == input.SendEmailToDeputy ||
                    (this.SendEmailToDeputy != null &&
                    this.SendEmailToDeputy.Equals(input.SendEmailToDeputy))
                ) && 
                (
                    this.SendEmailToVisitor == input.SendEmailToVisitor ||
                    (this.SendEmailToVisitor != null &&
                    this.SendEmailToVisitor.Equals(input.SendEmailToVisitor))
                ) && 
                (
                    this.SendAdditionalMail == input.SendAdditionalMail ||
                    (this.SendAdditionalMail != null &&
                    this.SendAdditionalMail.Equals(input.SendAdditionalMail))
                ) && 
                (
                    this.FromMail == input.FromMail ||
                    (this.FromMail != null &&
                    this.FromMail.Equals(input.FromMail))
                ) && 
                (
                    this.ToMail == input.ToMail ||
                    (this.ToMail != null &&
                    this.ToMail.Equals(input.ToMail))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Multiplying by 59 across up to fourteen fields soon exceeds int range. The unchecked
            // block lets it wrap silently instead of throwing.
            unchecked // Overflow is fine, just wrap
            {
                // The seed is 41, and each non-null field multiplies the running value by 59 and
                // then adds its own hash. For example, SendingQrCodeEnabled true gives 41*59+1 =
                // 2420, then InitialValue false gives 2420*59+0 = 142780.
                int hashCode = 41;
                // A null field is skipped rather than mixed in as zero. Objects that Equals treats
                // as equal have the same nulls, so they still hash alike.
                if (this.SendingQrCodeEnabled != null)
                    hashCode = hashCode * 59 + this.SendingQrCodeEnabled.GetHashCode();
                if (this.InitialValue != null)
                    hashCode = hashCode * 59 + this.InitialValue.GetHashCode();
                if (this.MailSubject != null)
                    hashCode = hashCode * 59 + this.MailSubject.GetHashCode();
                if (this.MailTemplate != null)
                    hashCode = hashCode * 59 + this.MailTemplate.GetHashCode();
                // ValidityBefore comes fifth in the sequence. Reordering these steps changes every
                // hash value, while Equals stays the same.
                if (this.ValidityBefore != null)
                    hashCode = hashCode * 59 + this.ValidityBefore.GetHashCode();
                if (this.ValidityAfter != null)
                    hashCode = hashCode * 59 + this.ValidityAfter.GetHashCode();
                // The string hashes used for this and the other text fields are computed from the
                // characters, so two separately built equal strings contribute the same amount.
                if (this.MediaDefinitionId != null)
                    hashCode = hashCode * 59 + this.MediaDefinitionId.GetHashCode();
                if (this.ProfileQrReaders != null)
                    hashCode = hashCode * 59 + this.ProfileQrReaders.GetHashCode();
                if (this.SendEmailToHost != null)
                    hashCode = hashCode * 59 + this.SendEmailToHost.GetHashCode();
                if (this.SendEmailToDeputy != null)
                    hashCode = hashCode * 59 + this.SendEmailToDeputy.GetHashCode();
                if (this.SendEmailToVisitor != null)
                    hashCode = hashCode * 59 + this.SendEmailToVisitor.GetHashCode();
                if (this.SendAdditionalMail != null)
                    hashCode = hashCode * 59 + this.SendAdditionalMail.GetHashCode();
                if (this.FromMail != null)
                    hashCode = hashCode * 59 + this.FromMail.GetHashCode();
                // ToMail is folded in last. Because the multiply happens before the add, two
                // fields holding swapped values usually give different hashes.
                if (this.ToMail != null)
                    hashCode = hashCode * 59 + this.ToMail.GetHashCode();
                // The result depends on mutable properties. Changing a field on an instance
                // already stored as a dictionary key or in a set moves its hash, and the stored
                // entry can no longer be found.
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
            // No results are yielded, so DataAnnotations validation of this object always
            // succeeds. The only enforcement of the required fields is the constructor's null
            // checks.
            yield break;
        }
    }
}
