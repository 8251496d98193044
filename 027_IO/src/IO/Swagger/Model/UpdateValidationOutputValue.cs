using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Defines UpdateValidationOutputValue
    /// </summary>
    [DataContract]
    public class UpdateValidationOutputValue : IEquatable<UpdateValidationOutputValue>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateValidationOutputValue" /> class.
        /// </summary>
        /// <param name="numberOfTotalCardLinkPersonsAffected">numberOfTotalCardLinkPersonsAffected (default to 0).</param>
        /// <param name="numberOfCardLinkPersonsNew">numberOfCardLinkPersonsNew (default to 0).</param>
        /// <param name="numberOfCardLinkPersonsModified">numberOfCardLinkPersonsModified (default to 0).</param>
        /// <param name="numberOfCardLinkPersonsRemoved">numberOfCardLinkPersonsRemoved (default to 0).</param>
        /// <param name="numberOfCardLinkPersonsExpired">numberOfCardLinkPersonsExpired (default to 0).</param>
        /// <param name="cardLinkStates">Gets or Sets CardLinkStates.</param>
        public UpdateValidationOutputValue(int? numberOfTotalCardLinkPersonsAffected = 0, int? numberOfCardLinkPersonsNew = 0, int? numberOfCardLinkPersonsModified = 0, int? numberOfCardLinkPersonsRemoved = 0, int? numberOfCardLinkPersonsExpired = 0, List<CardLinkStates> cardLinkStates = null)
        {
            // to ensure "numberOfTotalCardLinkPersonsAffected" is required (not null)
            if (numberOfTotalCardLinkPersonsAffected == null)
            {
                // InvalidDataException comes from System.IO. A null count is rejected here, but
                // the property setters below still accept null afterwards.
                throw new InvalidDataException("numberOfTotalCardLinkPersonsAffected is a required property for UpdateValidationOutputValue and cannot be null");
            }
            else
            {
                // No range check is made, so negative counts are stored as given. No check ties
                // the total to the sum of the other counts.
                this.NumberOfTotalCardLinkPersonsAffected = numberOfTotalCardLinkPersonsAffected;
            }

            // to ensure "numberOfCardLinkPersonsNew" is required (not null)
            if (numberOfCardLinkPersonsNew == null)
            {
                throw new InvalidDataException("numberOfCardLinkPersonsNew is a required property for UpdateValidationOutputValue and cannot be null");
            }
            else
            {
                this.NumberOfCardLinkPersonsNew = numberOfCardLinkPersonsNew;
            }

            // to ensure "numberOfCardLinkPersonsModified" is required (not null)
            if (numberOfCardLinkPersonsModified == null)
            {
                throw new InvalidDataException("numberOfCardLinkPersonsModified is a required property for UpdateValidationOutputValue and cannot be null");
            }
            else
            {
                this.NumberOfCardLinkPersonsModified = numberOfCardLinkPersonsModified;
            }

            // to ensure "numberOfCardLinkPersonsRemoved" is required (not null)
            if (numberOfCardLinkPersonsRemoved == null)
            {
                throw new InvalidDataException("numberOfCardLinkPersonsRemoved is a required property for UpdateValidationOutputValue and cannot be null");
            }
            else
            {
                this.NumberOfCardLinkPersonsRemoved = numberOfCardLinkPersonsRemoved;
            }

            // to ensure "numberOfCardLinkPersonsExpired" is required (not null)
            if (numberOfCardLinkPersonsExpired == null)
            {
                throw new InvalidDataException("numberOfCardLinkPersonsExpired is a required property for UpdateValidationOutputValue and cannot be null");
            }
            else
            {
                this.NumberOfCardLinkPersonsExpired = numberOfCardLinkPersonsExpired;
            }

            // to ensure "cardLinkStates" is required (not null)
            if (cardLinkStates == null)
            {
                // The parameter defaults to null, so a caller that omits cardLinkStates always
                // reaches this throw. Only the five counts can be left out, since they default to
                // 0.
                throw new InvalidDataException("cardLinkStates is a required property for UpdateValidationOutputValue and cannot be null");
            }
            else
            {
                // The caller's list is stored by reference, so later changes to it show through
                // this object and through Equals.
                this.CardLinkStates = cardLinkStates;
            }
        }

        /// <summary>
        /// Gets or Sets NumberOfTotalCardLinkPersonsAffected
        /// </summary>
        [DataMember(Name="NumberOfTotalCardLinkPersonsAffected", EmitDefaultValue=false)]
        public int? NumberOfTotalCardLinkPersonsAffected { get; set; }

        /// <summary>
        /// Gets or Sets NumberOfCardLinkPersonsNew
        /// </summary>
        [DataMember(Name="NumberOfCardLinkPersonsNew", EmitDefaultValue=false)]
        public int? NumberOfCardLinkPersonsNew { get; set; }

        /// <summary>
        /// Gets or Sets NumberOfCardLinkPersonsModified
        /// </summary>
        [DataMember(Name="NumberOfCardLinkPersonsModified", EmitDefaultValue=false)]
        public int? NumberOfCardLinkPersonsModified { get; set; }

        /// <summary>
        /// Gets or Sets NumberOfCardLinkPersonsRemoved
        /// </summary>
        [DataMember(Name="NumberOfCardLinkPersonsRemoved", EmitDefaultValue=false)]
        public int? NumberOfCardLinkPersonsRemoved { get; set; }

        /// <summary>
        /// Gets or Sets NumberOfCardLinkPersonsExpired
        /// </summary>
        [DataMember(Name="NumberOfCardLinkPersonsExpired", EmitDefaultValue=false)]
        public int? NumberOfCardLinkPersonsExpired { get; set; }

        /// <summary>
        /// Gets or Sets CardLinkStates
        /// </summary>
        [DataMember(Name="CardLinkStates", EmitDefaultValue=false)]
        public List<CardLinkStates> CardLinkStates { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class UpdateValidationOutputValue {\n");
            sb.Append("  NumberOfTotalCardLinkPersonsAffected: ").Append(NumberOfTotalCardLinkPersonsAffected).Append("\n");
            sb.Append("  NumberOfCardLinkPersonsNew: ").Append(NumberOfCardLinkPersonsNew).Append("\n");
            sb.Append("  NumberOfCardLinkPersonsModified: ").Append(NumberOfCardLinkPersonsModified).Append("\n");
            sb.Append("  NumberOfCardLinkPersonsRemoved: ").Append(NumberOfCardLinkPersonsRemoved).Append("\n");
            sb.Append("  NumberOfCardLinkPersonsExpired: ").Append(NumberOfCardLinkPersonsExpired).Append("\n");
            // Appending a List<T> writes the result of its ToString(), which is the type name, not
            // the elements. Use ToJson to see the contents.
            sb.Append("  CardLinkStates: ").Append(CardLinkStates).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Newtonsoft honours the DataMember names and EmitDefaultValue=false, so members that
            // are null are left out of the JSON. A count of 0 is still written, because the
            // default of int? is null, not 0.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A null argument or one of another type becomes null through "as", so the result is
            // false.
            return this.Equals(input as UpdateValidationOutputValue);
        }

        /// <summary>
        /// Returns true if UpdateValidationOutputValue instances are equal
        /// </summary>
        /// <param name="input">Instance of UpdateValidationOutputValue to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(UpdateValidationOutputValue input)
        {
            // Comparing with null is false, never an exception.
            if (input == null)
                return false;

            // Each count is equal when both sides are null or both hold the same value. For int?,
            // the == operator already covers both cases. The list is equal when both sides are the
            // same reference or both are non-null with the same elements in the same order.
            // Element equality is whatever CardLinkStates.Equals defines.
            return 
                (
                    this.NumberOfTotalCardLinkPersonsAffected == input.NumberOfTotalCardLinkPersonsAffected ||
                    (this.NumberOfTotalCardLinkPersonsAffected != null &&
                    this.NumberOfTotalCardLinkPersonsAffected.Equals(input.NumberOfTotalCardLinkPersonsAffected))
                ) && 
                (
                    this.NumberOfCardLinkPersonsNew == input.NumberOfCardLinkPersonsNew ||
                    (this.NumberOfCardLinkPersonsNew != null &&
                    this.NumberOfCardLinkPersonsNew.Equals(input.NumberOfCardLinkPersonsNew))
                ) && 
                (
                    this.NumberOfCardLinkPersonsModified == input.NumberOfCardLinkPersonsModified ||
                    (this.NumberOfCardLinkPersonsModified != null &&
                    this.NumberOfCardLinkPersonsModified.Equals(input.NumberOfCardLinkPersonsModified))
                ) && 
                (
                    this.NumberOfCardLinkPersonsRemoved == input.NumberOfCardLinkPersonsRemoved ||
                    (this.NumberOfCardLinkPersonsRemoved != null &&
                    this.NumberOfCardLinkPersonsRemoved.Equals(input.NumberOfCardLinkPersonsRemoved))
                ) && 
                (
                    this.NumberOfCardLinkPersonsExpired == input.NumberOfCardLinkPersonsExpired ||
                    (this.NumberOfCardLinkPersonsExpired != null &&
                    this.NumberOfCardLinkPersonsExpired.Equals(input.NumberOfCardLinkPersonsExpired))
                ) && 
                (
                    this.CardLinkStates == input.CardLinkStates ||
                    this.CardLinkStates != null &&
                    input.CardLinkStates != null &&
                    this.CardLinkStates.SequenceEqual(input.CardLinkStates)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Multiplying in unchecked context lets large hashes wrap around instead of throwing
            // OverflowException.
            unchecked // Overflow is fine, just wrap
            {
                // Start at 41 and, for each non-null member in declaration order, multiply by 59
                // and add that member's hash. With only NumberOfTotalCardLinkPersonsAffected = 3
                // set, the result is 41 * 59 + 3 = 2422. A null member is skipped rather than
                // mixed in as zero.
                int hashCode = 41;
                if (this.NumberOfTotalCardLinkPersonsAffected != null)
                    hashCode = hashCode * 59 + this.NumberOfTotalCardLinkPersonsAffected.GetHashCode();
                if (this.NumberOfCardLinkPersonsNew != null)
                    hashCode = hashCode * 59 + this.NumberOfCardLinkPersonsNew.GetHashCode();
                if (this.NumberOfCardLinkPersonsModified != null)
                    hashCode = hashCode * 59 + this.NumberOfCardLinkPersonsModified.GetHashCode();
                if (this.NumberOfCardLinkPersonsRemoved != null)
                    hashCode = hashCode * 59 + this.NumberOfCardLinkPersonsRemoved.GetHashCode();
                if (this.NumberOfCardLinkPersonsExpired != null)
                    hashCode = hashCode * 59 + this.NumberOfCardLinkPersonsExpired.GetHashCode();
                // The list contributes a hash of its elements in order, matching the element by
                // element comparison of SequenceEqual in Equals.
                if (this.CardLinkStates != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.CardLinkStates);
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(System.ComponentModel.DataAnnotations.ValidationContext validationContext)
        {
            // No property rules are checked, so validation always passes. Required members are
            // enforced only by the constructor throws.
            yield break;
        }
    }
}
