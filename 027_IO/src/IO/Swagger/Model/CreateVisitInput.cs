/*
 * Holds the data for creating a visit as a data-contract model. A constructor enforces three
 * required values and fills in defaults, and settable properties are mapped to JSON names. The
 * class also provides value-based equality, hashing, and text and JSON rendering. Construction
 * fails with an exception if StartTime, EndTime or LocationId is null; otherwise null strings
 * become "", null numbers become 0 and null flags become false. The properties stay public and
 * settable, so those guarantees hold only right after construction. ToString, Equals and
 * GetHashCode each walk the same thirty-six properties and must be kept in step when a property is
 * added or removed.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace IO.Swagger.Model
{ 
    /// <summary>
    /// Because of [DataContract], serializers that honour it write only the [DataMember] properties
    /// and use each member's Name as the key. That includes Newtonsoft.Json as used by ToJson.
    /// </summary>
    [DataContract]
    public class CreateVisitInput :  IEquatable<CreateVisitInput>, IValidatableObject
    { 
        /// <summary>
        /// Checks the required arguments in the order startTime, endTime, locationId, and the first
        /// null one aborts construction. locationId defaults to "", so leaving it out passes the
        /// check; only an explicit null throws. Example: new CreateVisitInput(startTime: s,
        /// endTime: e) yields LocationId "", VisitId "", Number1 0, Bool1 false and Date1 null.
        /// </summary>
        public CreateVisitInput(string visitId = "", DateTime? startTime = null, DateTime? endTime = null, string subject = "", string info = "", int? anonymousMembers = null, string kabacardLayout = "", string hostId = "", string deputyId = "", string locationId = "", string workstationId = "", string text1 = "", string text2 = "", string text3 = "", string text4 = "", string text5 = "", string text6 = "", string text7 = "", string text8 = "", string text9 = "", string text10 = "", int? number1 = 0, int? number2 = 0, int? number3 = 0, int? number4 = 0, int? number5 = 0, bool? bool1 = false, bool? bool2 = false, bool? bool3 = false, bool? bool4 = false, bool? bool5 = false, DateTime? date1 = null, DateTime? date2 = null, DateTime? date3 = null, DateTime? date4 = null, DateTime? date5 = null)
        {
            // to ensure "startTime" is required (not null)
            if (startTime == null)
            {
                // InvalidDataException comes from System.IO and does not derive from
                // ArgumentException, so callers catching argument exceptions will not catch it.
                throw new InvalidDataException("startTime is a required property for CreateVisitInput and cannot be null");
            }
            else
            {
                this.StartTime = startTime;
            }
            // to ensure "endTime" is required (not null)
            if (endTime == null)
            {
                throw new InvalidDataException("endTime is a required property for CreateVisitInput and cannot be null");
            }
            else
            {
                this.EndTime = endTime;
            }
            // to ensure "locationId" is required (not null)
            if (locationId == null)
            {
                throw new InvalidDataException("locationId is a required property for CreateVisitInput and cannot be null");
            }
            else
            {
                // Only null is rejected, so an empty LocationId is accepted here as a valid value.
                this.LocationId = locationId;
            }
            // Null optional strings become "" instead of staying null. Since
            // EmitDefaultValue=false drops only members equal to their type default, which is null
            // for strings, these properties still appear in serialized output with an empty value.
            this.VisitId = visitId != null ? visitId : "";
            this.Subject = subject != null ? subject : "";
            this.Info = info != null ? info : "";
            // AnonymousMembers is the one number copied without a fallback, so it may stay null
            // and is then left out of serialized output.
            this.AnonymousMembers = anonymousMembers;
            this.KabacardLayout = kabacardLayout != null ? kabacardLayout : "";
            this.HostId = hostId != null ? hostId : "";
            this.DeputyId = deputyId != null ? deputyId : "";
            this.WorkstationId = workstationId != null ? workstationId : "";
            this.Text1 = text1 != null ? text1 : "";
            this.Text2 = text2 != null ? text2 : "";
            this.Text3 = text3 != null ? text3 : "";
            this.Text4 = text4 != null ? text4 : "";
            this.Text5 = text5 != null ? text5 : "";
            this.Text6 = text6 != null ? text6 : "";
            this.Text7 = text7 != null ? text7 : "";
            this.Text8 = text8 != null ? text8 : "";
            this.Text9 = text9 != null ? text9 : "";
            this.Text10 = text10 != null ? text10 : "";
            // Null numbers become 0. The default of int? is null, not 0, so EmitDefaultValue=false
            // still writes a 0 out.
            this.Number1 = number1 != null ? number1 : 0;
            this.Number2 = number2 != null ? number2 : 0;
            this.Number3 = number3 != null ? number3 : 0;
            this.Number4 = number4 != null ? number4 : 0;
            this.Number5 = number5 != null ? number5 : 0;
            // Null flags become false, and as with the numbers a false value is still serialized,
            // because only null counts as the default for bool?.
            this.Bool1 = bool1 != null ? bool1 : false;
            this.Bool2 = bool2 != null ? bool2 : false;
            this.Bool3 = bool3 != null ? bool3 : false;
            this.Bool4 = bool4 != null ? bool4 : false;
            this.Bool5 = bool5 != null ? bool5 : false;
            // The five extra dates have no fallback, so unlike the required StartTime and EndTime
            // a null here stays null and is omitted from JSON.
            this.Date1 = date1;
            this.Date2 = date2;
            this.Date3 = date3;
            this.Date4 = date4;
            this.Date5 = date5;
        }
        
        /// <summary>
        /// Like every property in this class, the setter has no checks, so null can be assigned
        /// after construction, and EmitDefaultValue=false then leaves the member out of the output.
        /// </summary>
        [DataMember(Name="VisitId", EmitDefaultValue=false)]
        public string VisitId { get; set; }
        
        /// <summary>
        /// Required by the constructor, yet typed DateTime? and settable, so it can still become
        /// null later and then disappears from JSON output.
        /// </summary>
        [DataMember(Name="StartTime", EmitDefaultValue=false)]
        public DateTime? StartTime { get; set; }
        
        [DataMember(Name="EndTime", EmitDefaultValue=false)]
        public DateTime? EndTime { get; set; }
        
        [DataMember(Name="Subject", EmitDefaultValue=false)]
        public string Subject { get; set; }
        
        [DataMember(Name="Info", EmitDefaultValue=false)]
        public string Info { get; set; }
        
        [DataMember(Name="AnonymousMembers", EmitDefaultValue=false)]
        public int? AnonymousMembers { get; set; }
        
        [DataMember(Name="KabacardLayout", EmitDefaultValue=false)]
        public string KabacardLayout { get; set; }
        
        [DataMember(Name="HostId", EmitDefaultValue=false)]
        public string HostId { get; set; }
        
        [DataMember(Name="DeputyId", EmitDefaultValue=false)]
        public string DeputyId { get; set; }
        
        /// <summary>
        /// Checked against null only at construction; an empty string passes.
        /// </summary>
        [DataMember(Name="LocationId", EmitDefaultValue=false)]
        public string LocationId { get; set; }
        
        [DataMember(Name="WorkstationId", EmitDefaultValue=false)]
        public string WorkstationId { get; set; }
        
        [DataMember(Name="Text1", EmitDefaultValue=false)]
        public string Text1 { get; set; }
        
        [DataMember(Name="Text2", EmitDefaultValue=false)]
        public string Text2 { get; set; }
        
        [DataMember(Name="Text3", EmitDefaultValue=false)]
        public string Text3 { get; set; }
        
        [DataMember(Name="Text4", EmitDefaultValue=false)]
        public string Text4 { get; set; }
        
        [DataMember(Name="Text5", EmitDefaultValue=false)]
        public string Text5 { get; set; }
        
        [DataMember(Name="Text6", EmitDefaultValue=false)]
        public string Text6 { get; set; }
        
        [DataMember(Name="Text7", EmitDefaultValue=false)]
        public string Text7 { get; set; }
        
        [DataMember(Name="Text8", EmitDefaultValue=false)]
        public string Text8 { get; set; }
        
        [DataMember(Name="Text9", EmitDefaultValue=false)]
        public string Text9 { get; set; }
        
        [DataMember(Name="Text10", EmitDefaultValue=false)]
        public string Text10 { get; set; }
        
        [DataMember(Name="Number1", EmitDefaultValue=false)]
        public int? Number1 { get; set; }
        
        [DataMember(Name="Number2", EmitDefaultValue=false)]
        public int? Number2 { get; set; }
        
        [DataMember(Name="Number3", EmitDefaultValue=false)]
        public int? Number3 { get; set; }
        
        [DataMember(Name="Number4", EmitDefaultValue=false)]
        public int? Number4 { get; set; }
        
        [DataMember(Name="Number5", EmitDefaultValue=false)]
        public int? Number5 { get; set; }
        
        [DataMember(Name="Bool1", EmitDefaultValue=false)]
        public bool? Bool1 { get; set; }
        
        [DataMember(Name="Bool2", EmitDefaultValue=false)]
        public bool? Bool2 { get; set; }
        
        [DataMember(Name="Bool3", EmitDefaultValue=false)]
        public bool? Bool3 { get; set; }
        
        [DataMember(Name="Bool4", EmitDefaultValue=false)]
        public bool? Bool4 { get; set; }
        
        [DataMember(Name="Bool5", EmitDefaultValue=false)]
        public bool? Bool5 { get; set; }

        [DataMember(Name="Date1", EmitDefaultValue=false)]
        public DateTime? Date1 { get; set; }
        
        [DataMember(Name="Date2", EmitDefaultValue=false)]
        public DateTime? Date2 { get; set; }
        
        [DataMember(Name="Date3", EmitDefaultValue=false)]
        public DateTime? Date3 { get; set; }
        
        [DataMember(Name="Date4", EmitDefaultValue=false)]
        public DateTime? Date4 { get; set; }
        
        [DataMember(Name="Date5", EmitDefaultValue=false)]
        public DateTime? Date5 { get; set; }
        
        /// <summary>
        /// Builds a multi-line debug listing with one "Name: value" line per property in
        /// declaration order. A null property appends nothing, leaving just the label on its line.
        /// Dates and numbers are formatted with the current culture, so the text can differ between
        /// machines and should not be parsed.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            // Lines end with a literal "\n", so the listing uses LF endings on every platform
            // rather than Environment.NewLine.
            sb.Append("class CreateVisitInput {\n");
            sb.Append("  VisitId: ").Append(VisitId).Append("\n");
            sb.Append("  StartTime: ").Append(StartTime).Append("\n");
            sb.Append("  EndTime: ").Append(EndTime).Append("\n");
            sb.Append("  Subject: ").Append(Subject).Append("\n");
            sb.Append("  Info: ").Append(Info).Append("\n");
            sb.Append("  AnonymousMembers: ").Append(AnonymousMembers).Append("\n");
            sb.Append("  KabacardLayout: ").Append(KabacardLayout).Append("\n");
            sb.Append("  HostId: ").Append(HostId).Append("\n");
            sb.Append("  DeputyId: ").Append(DeputyId).Append("\n");
            sb.Append("  LocationId: ").Append(LocationId).Append("\n");
            sb.Append("  WorkstationId: ").Append(WorkstationId).Append("\n");
            sb.Append("  Text1: ").Append(Text1).Append("\n");
            sb.Append("  Text2: ").Append(Text2).Append("\n");
            sb.Append("  Text3: ").Append(Text3).Append("\n");
            sb.Append("  Text4: ").Append(Text4).Append("\n");
            sb.Append("  Text5: ").Append(Text5).Append("\n");
            sb.Append("  Text6: ").Append(Text6).Append("\n");
            sb.Append("  Text7: ").Append(Text7).Append("\n");
            sb.Append("  Text8: ").Append(Text8).Append("\n");
            sb.Append("  Text9: ").Append(Text9).Append("\n");
            sb.Append("  Text10: ").Append(Text10).Append("\n");
            sb.Append("  Number1: ").Append(Number1).Append("\n");
            sb.Append("  Number2: ").Append(Number2).Append("\n");
            sb.Append("  Number3: ").Append(Number3).Append("\n");
            sb.Append("  Number4: ").Append(Number4).Append("\n");
            sb.Append("  Number5: ").Append(Number5).Append("\n");
            sb.Append("  Bool1: ").Append(Bool1).Append("\n");
            sb.Append("  Bool2: ").Append(Bool2).Append("\n");
            sb.Append("  Bool3: ").Append(Bool3).Append("\n");
            sb.Append("  Bool4: ").Append(Bool4).Append("\n");
            sb.Append("  Bool5: ").Append(Bool5).Append("\n");
            sb.Append("  Date1: ").Append(Date1).Append("\n");
            sb.Append("  Date2: ").Append(Date2).Append("\n");
            sb.Append("  Date3: ").Append(Date3).Append("\n");
            sb.Append("  Date4: ").Append(Date4).Append("\n");
            sb.Append("  Date5: ").Append(Date5).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Serializes with Newtonsoft.Json's default settings plus indentation. Because of
        /// [DataContract], keys are the DataMember names and members holding null are omitted,
        /// while dates use Newtonsoft's default ISO 8601 format. Being virtual, derived models may
        /// replace it.
        /// </summary>
        public virtual string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// The as cast yields null for null or for any object that is not a CreateVisitInput, so
        /// such arguments reach the typed overload and return false; an instance of a derived type
        /// passes the cast.
        /// </summary>
        public override bool Equals(object input)
        {
            return this.Equals(input as CreateVisitInput);
        }

        /// <summary>
        /// Compares all thirty-six properties pairwise and stops at the first mismatch through the
        /// short-circuiting &amp;&amp; chain. Two nulls count as equal, and strings compare
        /// ordinally and case-sensitively, so "A" differs from "a" and null differs from "".
        /// Example: objects built from the same arguments, except that one passes subject null and
        /// the other subject "", are equal, because the constructor stored "" for both.
        /// </summary>
        public bool Equals(CreateVisitInput input)
        {
            // A null argument is unequal. There is no reference-equality shortcut, so comparing an
            // object with itself still walks every property.
            if (input == null)
                return false;

            // For the Nullable<T> properties the lifted == already compares values. DateTime
            // equality compares ticks only, so two times with the same ticks but a different
            // DateTimeKind are equal.
            return 
                (
                    this.VisitId == input.VisitId ||
                    (this.VisitId != null &&
                    this.VisitId.Equals(input.VisitId))
                ) && 
                (
                    this.StartTime == input.StartTime ||
                    (this.StartTime != null &&
                    this.StartTime.Equals(input.StartTime))
                ) && 
                (
                    this.EndTime == input.EndTime ||
                    (this.EndTime != null &&
                    this.EndTime.Equals(input.EndTime))
                ) && 
                (
                    this.Subject == input.Subject ||
                    (this.Subject != null &&
                    this.Subject.Equals(input.Subject))
                ) && 
                (
                    this.Info == input.Info ||
                    (this.Info != null &&
                    this.Info.Equals(input.Info))
                ) && 
                (
                    this.AnonymousMembers == input.AnonymousMembers ||
                    (this.AnonymousMembers != null &&
                    this.AnonymousMembers.Equals(input.AnonymousMembers))
                ) && 
                (
                    this.KabacardLayout == input.KabacardLayout ||
                    (this.KabacardLayout != null &&
                    this.KabacardLayout.Equals(input.KabacardLayout))
                ) && 
                (
                    this.HostId == input.HostId ||
                    (this.HostId != null &&
                    this.HostId.Equals(input.HostId))
                ) && 
                (
                    this.DeputyId == input.DeputyId ||
                    (this.DeputyId != null &&
                    this.DeputyId.Equals(input.DeputyId))
                ) && 
                (
                    this.LocationId == input.LocationId ||
                    (this.LocationId != null &&
                    this.LocationId.Equals(input.LocationId))
                ) && 
                (
                    this.WorkstationId == input.WorkstationId ||
                    (this.WorkstationId != null &&
                    this.WorkstationId.Equals(input.WorkstationId))
                ) && 
                (
                    this.Text1 == input.Text1 ||
                    (this.Text1 != null &&
                    this.Text1.Equals(input.Text1))
                ) && 
                (
                    this.Text2 == input.Text2 ||
                    (this.Text2 != null &&
                    this.Text2.Equals(input.Text2))
                ) && 
                (
                    this.Text3 == input.Text3 ||
                    (this.Text3 != null &&
                    this.Text3.Equals(input.Text3))
                ) && 
                (
                    this.Text4 == input.Text4 ||
                    (this.Text4 != null &&
                    this.Text4.Equals(input.Text4))
                ) && 
                (
                    this.Text5 == input.Text5 ||
                    (this.Text5 != null &&
                    this.Text5.Equals(input.Text5))
                ) && 
                (
                    this.Text6 == input.Text6 ||
                    (this.Text6 != null &&
                    this.Text6.Equals(input.Text6))
                ) && 
                (
                    this.Text7 == input.Text7 ||
                    (this.Text7 != null &&
                    this.Text7.Equals(input.Text7))
                ) && 
                (
                    this.Text8 == input.Text8 ||
                    (this.Text8 != null &&
                    this.Text8.Equals(input.Text8))
                ) && 
                (
                    this.Text9 == input.Text9 ||
                    (this.Text9 != null &&
                    this.Text9.Equals(input.Text9))
                ) && 
                (
                    this.Text10 == input.Text10 ||
                    (this.Text10 != null &&
                    this.Text10.Equals(input.Text10))
                ) && 
                (
                    this.Number1 == input.Number1 ||
                    (this.Number1 != null &&
                    this.Number1.Equals(input.Number1))
                ) && 
                (
                    this.Number2 == input.Number2 ||
                    (this.Number2 != null &&
                    this.Number2.Equals(input.Number2))
                ) && 
                (
                    this.Number3 == input.Number3 ||
                    (this.Number3 != null &&
                    this.Number3.Equals(input.Number3))
                ) && 
                (
                    this.Number4 == input.Number4 ||
                    (this.Number4 != null &&
                    this.Number4.Equals(input.Number4))
                ) && 
                (
                    this.Number5 == input.Number5 ||
                    (this.Number5 != null &&
                    this.Number5.Equals(input.Number5))
                ) && 
                (
                    this.Bool1 == input.Bool1 ||
                    (this.Bool1 != null &&
                    this.Bool1.Equals(input.Bool1))
                ) && 
                (
                    this.Bool2 == input.Bool2 ||
                    (this.Bool2 != null &&
                    this.Bool2.Equals(input.Bool2))
                ) && 
                (
                    this.Bool3 == input.Bool3 ||
                    (this.Bool3 != null &&
                    this.Bool3.Equals(input.Bool3))
                ) && 
                (
                    this.Bool4 == input.Bool4 ||
                    (this.Bool4 != null &&
                    this.Bool4.Equals(input.Bool4))
                ) && 
                (
                    this.Bool5 == input.Bool5 ||
                    (this.Bool5 != null &&
                    this.Bool5.Equals(input.Bool5))
                ) && 
                (
                    this.Date1 == input.Date1 ||
                    (this.Date1 != null &&
                    this.Date1.Equals(input.Date1))
                ) && 
                (
                    this.Date2 == input.Date2 ||
                    (this.Date2 != null &&
                    this.Date2.Equals(input.Date2))
                ) && 
                (
                    this.Date3 == input.Date3 ||
                    (this.Date3 != null &&
                    this.Date3.Equals(input.Date3))
                ) && 
                (
                    this.Date4 == input.Date4 ||
                    (this.Date4 != null &&
                    this.Date4.Equals(input.Date4))
                ) && 
                (
                    this.Date5 == input.Date5 ||
                    (this.Date5 != null &&
                    this.Date5.Equals(input.Date5))
                );
        }

        /// <summary>
        /// Starts at 41 and folds in each non-null property in declaration order as hash = hash *
        /// 59 + propertyHash, skipping nulls. Objects that are equal under Equals have the same
        /// properties null and the same values elsewhere, so they get the same hash. The hash reads
        /// mutable properties, so changing one while the object is a dictionary key or set member
        /// makes it unfindable.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the repeated multiplications wrap around on int overflow instead of
            // throwing when the project compiles with overflow checking turned on.
            unchecked 
            {
                // Example: if VisitId hashes to h1 and StartTime to h2, the value after those two
                // steps is (41 * 59 + h1) * 59 + h2, that is (2419 + h1) * 59 + h2, wrapped to int
                // range.
                int hashCode = 41;
                // string.GetHashCode is not guaranteed to be stable across processes or runtime
                // versions, so the combined value should not be stored or sent elsewhere.
                if (this.VisitId != null)
                    hashCode = hashCode * 59 + this.VisitId.GetHashCode();
                if (this.StartTime != null)
                    hashCode = hashCode * 59 + this.StartTime.GetHashCode();
                if (this.EndTime != null)
                    hashCode = hashCode * 59 + this.EndTime.GetHashCode();
                if (this.Subject != null)
                    hashCode = hashCode * 59 + this.Subject.GetHashCode();
                if (this.Info != null)
                    hashCode = hashCode * 59 + this.Info.GetHashCode();
                if (this.AnonymousMembers != null)
                    hashCode = hashCode * 59 + this.AnonymousMembers.GetHashCode();
                if (this.KabacardLayout != null)
                    hashCode = hashCode * 59 + this.KabacardLayout.GetHashCode();
                if (this.HostId != null)
                    hashCode = hashCode * 59 + this.HostId.GetHashCode();
                if (this.DeputyId != null)
                    hashCode = hashCode * 59 + this.DeputyId.GetHashCode();
                if (this.LocationId != null)
                    hashCode = hashCode * 59 + this.LocationId.GetHashCode();
                if (this.WorkstationId != null)
                    hashCode = hashCode * 59 + this.WorkstationId.GetHashCode();
                if (this.Text1 != null)
                    hashCode = hashCode * 59 + this.Text1.GetHashCode();
                if (this.Text2 != null)
                    hashCode = hashCode * 59 + this.Text2.GetHashCode();
                if (this.Text3 != null)
                    hashCode = hashCode * 59 + this.Text3.GetHashCode();
                if (this.Text4 != null)
                    hashCode = hashCode * 59 + this.Text4.GetHashCode();
                if (this.Text5 != null)
                    hashCode = hashCode * 59 + this.Text5.GetHashCode();
                if (this.Text6 != null)
                    hashCode = hashCode * 59 + this.Text6.GetHashCode();
                if (this.Text7 != null)
                    hashCode = hashCode * 59 + this.Text7.GetHashCode();
                if (this.Text8 != null)
                    hashCode = hashCode * 59 + this.Text8.GetHashCode();
                if (this.Text9 != null)
                    hashCode = hashCode * 59 + this.Text9.GetHashCode();
                if (this.Text10 != null)
                    hashCode = hashCode * 59 + this.Text10.GetHashCode();
                // The number, flag and date properties hash through Nullable<T>, which for a
                // present value returns the underlying value's own hash.
                if (this.Number1 != null)
                    hashCode = hashCode * 59 + this.Number1.GetHashCode();
                if (this.Number2 != null)
                    hashCode = hashCode * 59 + this.Number2.GetHashCode();
                if (this.Number3 != null)
                    hashCode = hashCode * 59 + this.Number3.GetHashCode();
                if (this.Number4 != null)
                    hashCode = hashCode * 59 + this.Number4.GetHashCode();
                if (this.Number5 != null)
                    hashCode = hashCode * 59 + this.Number5.GetHashCode();
                if (this.Bool1 != null)
                    hashCode = hashCode * 59 + this.Bool1.GetHashCode();
                if (this.Bool2 != null)
                    hashCode = hashCode * 59 + this.Bool2.GetHashCode();
                if (this.Bool3 != null)
                    hashCode = hashCode * 59 + this.Bool3.GetHashCode();
                if (this.Bool4 != null)
                    hashCode = hashCode * 59 + this.Bool4.GetHashCode();
                if (this.Bool5 != null)
                    hashCode = hashCode * 59 + this.Bool5.GetHashCode();
                if (this.Date1 != null)
                    hashCode = hashCode * 59 + this.Date1.GetHashCode();
                if (this.Date2 != null)
                    hashCode = hashCode * 59 + this.Date2.GetHashCode();
                if (this.Date3 != null)
                    hashCode = hashCode * 59 + this.Date3.GetHashCode();
                if (this.Date4 != null)
                    hashCode = hashCode * 59 + this.Date4.GetHashCode();
                if (this.Date5 != null)
                    hashCode = hashCode * 59 + this.Date5.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Explicit interface member, reachable only through IValidatableObject, for example via
        /// Validator.TryValidateObject. It reports no errors, so the required-value rules exist
        /// only in the constructor and are not rechecked after properties change.
        /// </summary>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // yield break makes the method an iterator returning an empty sequence rather than
            // null, so callers can enumerate the result safely.
            yield break;
        }
    }

}
