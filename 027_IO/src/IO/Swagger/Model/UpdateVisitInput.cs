using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Input for updating a visit
    /// </summary>
    [DataContract]
    public class UpdateVisitInput : IEquatable<UpdateVisitInput>, IValidatableObject
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateVisitInput" /> class.
        /// </summary>
        /// <param name="visitId">Technical visit ID.</param>
        /// <param name="startTime">Visit start time.</param>
        /// <param name="endTime">Visit end time.</param>
        /// <param name="subject">Subject of the visit.</param>
        /// <param name="info">Additional information about the visit.</param>
        /// <param name="anonymousMembers">Number of guests where their details aren&#39;t recorded in the security.</param>
        /// <param name="kabacardLayout">Layout (template) of the symelor card to produce. If not specified, the system default is used..</param>
        /// <param name="hostId">Id of the host of the visit.</param>
        /// <param name="deputyId">Id of the deputy.</param>
        /// <param name="locationId">Id of the reception.</param>
        /// <param name="workstationId">Id of the workstation.</param>
        /// <param name="text1">Alerta: custom fields that could exist depending on the configuration..</param>
        /// <param name="text2">Text2.</param>
        /// <param name="text3">Text3.</param>
        /// <param name="text4">Text4.</param>
        /// <param name="text5">Text5.</param>
        /// <param name="text6">Text6.</param>
        /// <param name="text7">Text7.</param>
        /// <param name="text8">Text8.</param>
        /// <param name="text9">Text9.</param>
        /// <param name="text10">Text10.</param>
        /// <param name="number1">Number1 (default to 0).</param>
        /// <param name="number2">Number2 (default to 0).</param>
        /// <param name="number3">Number3 (default to 0).</param>
        /// <param name="number4">Number4 (default to 0).</param>
        /// <param name="number5">Number5 (default to 0).</param>
        /// <param name="bool1">Bool1 (default to false).</param>
        /// <param name="bool2">Bool2 (default to false).</param>
        /// <param name="bool3">Bool3 (default to false).</param>
        /// <param name="bool4">Bool4 (default to false).</param>
        /// <param name="bool5">Bool5 (default to false).</param>
        /// <param name="date1">Date1.</param>
        /// <param name="date2">Date2.</param>
        /// <param name="date3">Date3.</param>
        /// <param name="date4">Date4.</param>
        /// <param name="date5">Date5.</param>
        public UpdateVisitInput(string visitId = "", DateTime? startTime = null, DateTime? endTime = null, string subject = "", string info = "", int? anonymousMembers = null, string kabacardLayout = "", string hostId = "", string deputyId = "", string locationId = "", string workstationId = "", string text1 = "", string text2 = "", string text3 = "", string text4 = "", string text5 = "", string text6 = "", string text7 = "", string text8 = "", string text9 = "", string text10 = "", int? number1 = 0, int? number2 = 0, int? number3 = 0, int? number4 = 0, int? number5 = 0, bool? bool1 = false, bool? bool2 = false, bool? bool3 = false, bool? bool4 = false, bool? bool5 = false, DateTime? date1 = null, DateTime? date2 = null, DateTime? date3 = null, DateTime? date4 = null, DateTime? date5 = null)
        {
            // to ensure "visitId" is required (not null)
            if (visitId == null)
            {
                // A null visitId becomes "" rather than staying null, so VisitId is never null
                // right after construction. The setter is public, though, so later code can still
                // assign null. Because "" is not the default value of a string, it is still
                // written to JSON.
                this.VisitId = "";
            }
            else
            {
                // Any non-null value is stored as given, including "" and whitespace. Nothing here
                // trims or checks the format.
                this.VisitId = visitId;
            }

            // Both times are stored as passed, with no check that StartTime comes before EndTime.
            // A null time is left out of the JSON because of EmitDefaultValue=false.
            this.StartTime = startTime;
            this.EndTime = endTime;

            // to ensure "subject" is required (not null)
            if (subject == null)
            {
                // Subject, Info and the id fields below all follow the same rule: null becomes "",
                // so each field is always sent, as an empty string. Callers cannot leave a string
                // field out of the payload through this constructor. To omit one, they must set
                // the property to null afterwards.
                this.Subject = "";
            }
            else
            {
                this.Subject = subject;
            }

            // to ensure "info" is required (not null)
            if (info == null)
            {
                this.Info = "";
            }
            else
            {
                this.Info = info;
            }

            // AnonymousMembers has no default, unlike Number1..Number5. Passing nothing keeps it
            // null, so it is omitted from the JSON. Passing 0 sends 0.
            this.AnonymousMembers = anonymousMembers;

            // to ensure "kabacardLayout" is required (not null)
            if (kabacardLayout == null)
            {
                // An empty KabacardLayout is still sent as "". It does not count as "not
                // specified" in the JSON sense, because only null is left out.
                this.KabacardLayout = "";
            }
            else
            {
                this.KabacardLayout = kabacardLayout;
            }

            // to ensure "hostId" is required (not null)
            if (hostId == null)
            {
                this.HostId = "";
            }
            else
            {
                this.HostId = hostId;
            }

            // to ensure "deputyId" is required (not null)
            if (deputyId == null)
            {
                this.DeputyId = "";
            }
            else
            {
                this.DeputyId = deputyId;
            }

            // to ensure "locationId" is required (not null)
            if (locationId == null)
            {
                this.LocationId = "";
            }
            else
            {
                this.LocationId = locationId;
            }

            // to ensure "workstationId" is required (not null)
            if (workstationId == null)
            {
                this.WorkstationId = "";
            }
            else
            {
                this.WorkstationId = workstationId;
            }

            // to ensure "text1" is required (not null)
            if (text1 == null)
            {
                // Text1..Text10 get the same null-to-"" treatment as Subject, so all ten are
                // always present in the JSON after construction.
                this.Text1 = "";
            }
            else
            {
                this.Text1 = text1;
            }

            // to ensure "text2" is required (not null)
            if (text2 == null)
            {
                this.Text2 = "";
            }
            else
            {
                this.Text2 = text2;
            }

            // to ensure "text3" is required (not null)
            if (text3 == null)
            {
                this.Text3 = "";
            }
            else
            {
                this.Text3 = text3;
            }

            // to ensure "text4" is required (not null)
            if (text4 == null)
            {
                this.Text4 = "";
            }
            else
            {
                this.Text4 = text4;
            }

            // to ensure "text5" is required (not null)
            if (text5 == null)
            {
                this.Text5 = "";
            }
            else
            {
                this.Text5 = text5;
            }

            // to ensure "text6" is required (not null)
            if (text6 == null)
            {
                this.Text6 = "";
            }
            else
            {
                this.Text6 = text6;
            }

            // to ensure "text7" is required (not null)
            if (text7 == null)
            {
                this.Text7 = "";
            }
            else
            {
                this.Text7 = text7;
            }

            // to ensure "text8" is required (not null)
            if (text8 == null)
            {
                this.Text8 = "";
            }
            else
            {
                this.Text8 = text8;
            }

            // to ensure "text9" is required (not null)
            if (text9 == null)
            {
                this.Text9 = "";
            }
            else
            {
                this.Text9 = text9;
            }

            // to ensure "text10" is required (not null)
            if (text10 == null)
            {
                this.Text10 = "";
            }
            else
            {
                this.Text10 = text10;
            }

            // use default value if no "number1" provided
            if (number1 == null)
            {
                // Number1..Number5 default to 0 both when omitted and when null is passed
                // explicitly. So after construction the caller cannot tell "not given" apart from
                // 0. For an int?, 0 is not the default value (null is), so 0 is serialized.
                this.Number1 = 0;
            }
            else
            {
                this.Number1 = number1;
            }

            // use default value if no "number2" provided
            if (number2 == null)
            {
                this.Number2 = 0;
            }
            else
            {
                this.Number2 = number2;
            }

            // use default value if no "number3" provided
            if (number3 == null)
            {
                this.Number3 = 0;
            }
            else
            {
                this.Number3 = number3;
            }

            // use default value if no "number4" provided
            if (number4 == null)
            {
                this.Number4 = 0;
            }
            else
            {
                this.Number4 = number4;
            }

            // use default value if no "number5" provided
            if (number5 == null)
            {
                this.Number5 = 0;
            }
            else
            {
                this.Number5 = number5;
            }

            // use default value if no "bool1" provided
            if (bool1 == null)
            {
                // Bool1..Bool5 collapse null and omitted to false in the same way. false is then
                // written to the JSON, because the default value of a bool? is null, not false.
                this.Bool1 = false;
            }
            else
            {
                this.Bool1 = bool1;
            }

            // use default value if no "bool2" provided
            if (bool2 == null)
            {
                this.Bool2 = false;
            }
            else
            {
                this.Bool2 = bool2;
            }

            // use default value if no "bool3" provided
            if (bool3 == null)
            {
                this.Bool3 = false;
            }
            else
            {
                this.Bool3 = bool3;
            }

            // use default value if no "bool4" provided
            if (bool4 == null)
            {
                this.Bool4 = false;
            }
            else
            {
                this.Bool4 = bool4;
            }

            // use default value if no "bool5" provided
            if (bool5 == null)
            {
                this.Bool5 = false;
            }
            else
            {
                this.Bool5 = bool5;
            }

            // Date1..Date5 keep null when not given and are then left out of the JSON, unlike the
            // Text, Number and Bool fields.
            this.Date1 = date1;
            this.Date2 = date2;
            this.Date3 = date3;
            this.Date4 = date4;
            this.Date5 = date5;
        }
        
        /// <summary>
        /// Technical visit ID
        /// </summary>
        /// <value>Technical visit ID</value>
        [DataMember(Name="VisitId", EmitDefaultValue=false)]
        public string VisitId { get; set; }

        /// <summary>
        /// Visit start time
        /// </summary>
        /// <value>Visit start time</value>
        [DataMember(Name="StartTime", EmitDefaultValue=false)]
        public DateTime? StartTime { get; set; }

        /// <summary>
        /// Visit end time
        /// </summary>
        /// <value>Visit end time</value>
        [DataMember(Name="EndTime", EmitDefaultValue=false)]
        public DateTime? EndTime { get; set; }

        /// <summary>
        /// Subject of the visit
        /// </summary>
        /// <value>Subject of the visit</value>
        [DataMember(Name="Subject", EmitDefaultValue=false)]
        public string Subject { get; set; }

        /// <summary>
        /// Additional information about the visit
        /// </summary>
        /// <value>Additional information about the visit</value>
        [DataMember(Name="Info", EmitDefaultValue=false)]
        public string Info { get; set; }

        /// <summary>
        /// Number of guests where their details aren&#39;t recorded in the security
        /// </summary>
        /// <value>Number of guests where their details aren&#39;t recorded in the security</value>
        [DataMember(Name="AnonymousMembers", EmitDefaultValue=false)]
        public int? AnonymousMembers { get; set; }

        /// <summary>
        /// Layout (template) of the symelor card to produce. If not specified, the system default is used.
        /// </summary>
        /// <value>Layout (template) of the symelor card to produce. If not specified, the system default is used.</value>
        [DataMember(Name="KabacardLayout", EmitDefaultValue=false)]
        public string KabacardLayout { get; set; }

        /// <summary>
        /// Id of the host of the visit
        /// </summary>
        /// <value>Id of the host of the visit</value>
        [DataMember(Name="HostId", EmitDefaultValue=false)]
        public string HostId { get; set; }

        /// <summary>
        /// Id of the deputy
        /// </summary>
        /// <value>Id of the deputy</value>
        [DataMember(Name="DeputyId", EmitDefaultValue=false)]
        public string DeputyId { get; set; }

        /// <summary>
        /// Id of the reception
        /// </summary>
        /// <value>Id of the reception</value>
        [DataMember(Name="LocationId", EmitDefaultValue=false)]
        public string LocationId { get; set; }

        /// <summary>
        /// Id of the workstation
        /// </summary>
        /// <value>Id of the workstation</value>
        [DataMember(Name="WorkstationId", EmitDefaultValue=false)]
        public string WorkstationId { get; set; }

        /// <summary>
        /// Alerta: custom fields that could exist depending on the configuration.
        /// </summary>
        /// <value>Alerta: custom fields that could exist depending on the configuration.</value>
        [DataMember(Name="Text1", EmitDefaultValue=false)]
        public string Text1 { get; set; }

        /// <summary>
        /// Gets or Sets Text2
        /// </summary>
        [DataMember(Name="Text2", EmitDefaultValue=false)]
        public string Text2 { get; set; }

        /// <summary>
        /// Gets or Sets Text3
        /// </summary>
        [DataMember(Name="Text3", EmitDefaultValue=false)]
        public string Text3 { get; set; }

        /// <summary>
        /// Gets or Sets Text4
        /// </summary>
        [DataMember(Name="Text4", EmitDefaultValue=false)]
        public string Text4 { get; set; }

        /// <summary>
        /// Gets or Sets Text5
        /// </summary>
        [DataMember(Name="Text5", EmitDefaultValue=false)]
        public string Text5 { get; set; }

        /// <summary>
        /// Gets or Sets Text6
        /// </summary>
        [DataMember(Name="Text6", EmitDefaultValue=false)]
        public string Text6 { get; set; }

        /// <summary>
        /// Gets or Sets Text7
        /// </summary>
        [DataMember(Name="Text7", EmitDefaultValue=false)]
        public string Text7 { get; set; }

        /// <summary>
        /// Gets or Sets Text8
        /// </summary>
        [DataMember(Name="Text8", EmitDefaultValue=false)]
        public string Text8 { get; set; }

        /// <summary>
        /// Gets or Sets Text9
        /// </summary>
        [DataMember(Name="Text9", EmitDefaultValue=false)]
        public string Text9 { get; set; }

        /// <summary>
        /// Gets or Sets Text10
        /// </summary>
        [DataMember(Name="Text10", EmitDefaultValue=false)]
        public string Text10 { get; set; }

        /// <summary>
        /// Number1
        /// </summary>
        /// <value>Number1</value>
        [DataMember(Name="Number1", EmitDefaultValue=false)]
        public int? Number1 { get; set; }

        /// <summary>
        /// Number2
        /// </summary>
        /// <value>Number2</value>
        [DataMember(Name="Number2", EmitDefaultValue=false)]
        public int? Number2 { get; set; }

        /// <summary>
        /// Number3
        /// </summary>
        /// <value>Number3</value>
        [DataMember(Name="Number3", EmitDefaultValue=false)]
        public int? Number3 { get; set; }

        /// <summary>
        /// Number4
        /// </summary>
        /// <value>Number4</value>
        [DataMember(Name="Number4", EmitDefaultValue=false)]
        public int? Number4 { get; set; }

        /// <summary>
        /// Number5
        /// </summary>
        /// <value>Number5</value>
        [DataMember(Name="Number5", EmitDefaultValue=false)]
        public int? Number5 { get; set; }

        /// <summary>
        /// Bool1
        /// </summary>
        /// <value>Bool1</value>
        [DataMember(Name="Bool1", EmitDefaultValue=false)]
        public bool? Bool1 { get; set; }

        /// <summary>
        /// Bool2
        /// </summary>
        /// <value>Bool2</value>
        [DataMember(Name="Bool2", EmitDefaultValue=false)]
        public bool? Bool2 { get; set; }

        /// <summary>
        /// Bool3
        /// </summary>
        /// <value>Bool3</value>
        [DataMember(Name="Bool3", EmitDefaultValue=false)]
        public bool? Bool3 { get; set; }

        /// <summary>
        /// Bool4
        /// </summary>
        /// <value>Bool4</value>
        [DataMember(Name="Bool4", EmitDefaultValue=false)]
        public bool? Bool4 { get; set; }

        /// <summary>
        /// Bool5
        /// </summary>
        /// <value>Bool5</value>
        [DataMember(Name="Bool5", EmitDefaultValue=false)]
        public bool? Bool5 { get; set; }

        /// <summary>
        /// Date1
        /// </summary>
        /// <value>Date1</value>
        [DataMember(Name="Date1", EmitDefaultValue=false)]
        public DateTime? Date1 { get; set; }

        /// <summary>
        /// Gets or Sets Date2
        /// </summary>
        [DataMember(Name="Date2", EmitDefaultValue=false)]
        public DateTime? Date2 { get; set; }

        /// <summary>
        /// Gets or Sets Date3
        /// </summary>
        [DataMember(Name="Date3", EmitDefaultValue=false)]
        public DateTime? Date3 { get; set; }

        /// <summary>
        /// Gets or Sets Date4
        /// </summary>
        [DataMember(Name="Date4", EmitDefaultValue=false)]
        public DateTime? Date4 { get; set; }

        /// <summary>
        /// Gets or Sets Date5
        /// </summary>
        [DataMember(Name="Date5", EmitDefaultValue=false)]
        public DateTime? Date5 { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // StringBuilder.Append of a null value appends nothing, so a null field prints as
            // "Name: " with nothing after it. The dates and numbers are formatted with the current
            // culture, so this text is for display, not for parsing.
            var sb = new StringBuilder();
            sb.Append("class UpdateVisitInput {\n");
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
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Newtonsoft reads the DataMember names and EmitDefaultValue=false here, so only null
            // members are dropped. "", 0 and false are all written. The output is indented for
            // readability, which makes it larger than a compact payload.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A null object or an object of another type makes the cast yield null, and the typed
            // overload then returns false.
            return this.Equals(input as UpdateVisitInput);
        }

        /// <summary>
        /// Returns true if UpdateVisitInput instances are equal
        /// </summary>
        /// <param name="input">Instance of UpdateVisitInput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(UpdateVisitInput input)
        {
            // A null argument is never equal. Comparing an instance with itself falls through to
            // the field checks, which all succeed.
            if (input == null)
                return false;

            // Every field must match. In each check, == covers the case where both sides are null.
            // String Equals is ordinal and case-sensitive, so "abc" and "ABC" differ. Nullable
            // DateTime equality compares ticks only, so two times with the same ticks but
            // different Kind count as equal. If a field is added to this class, it must be added
            // here and in GetHashCode together.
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
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Wrapping on overflow is expected. After about five fields, multiplying by 59 leaves
            // the int range, and the checked alternative would throw.
            unchecked // Overflow is fine, just wrap
            {
                // Start at 41, and for each non-null field set hash = hash * 59 + field hash. For
                // example, a single field with hash 1 gives 41 * 59 + 1 = 2420. Null fields are
                // skipped, which keeps the result consistent with Equals treating two nulls as
                // equal. The order of the fields affects the result.
                int hashCode = 41;
                // The properties are mutable, so changing any of them changes the hash. An
                // instance used as a dictionary key or held in a HashSet must not be modified
                // while it is stored there.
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
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No rules are checked, so any instance passes DataAnnotations validation. This
            // includes an empty VisitId or an EndTime before StartTime.
            yield break;
        }
    }
}
