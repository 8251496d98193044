/*
 * Holds one visit entry for JSON exchange: visit ids, the IsUpcoming, IsOngoing and IsPast flags,
 * start and end times, subject and info text, host and deputy fields with optional picture bytes,
 * location and workstation fields, ten text, five number, five flag and five date slots, and a
 * list of visitor entries. The constructor takes every value as an optional argument and turns a
 * null string, number slot or flag into an empty string, zero or false, while nullable ids, times,
 * dates, pictures and the visitor list are stored exactly as passed. ToJson writes the instance
 * through Newtonsoft.Json using the DataMember names, and ToString gives a line-per-property text
 * dump. Equals compares every property plus the visitor list in order, and GetHashCode folds the
 * same properties into one int, so the two agree for use in hashed collections. The
 * IValidatableObject hook reports no errors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;

namespace IO.Swagger.Model
{ 
    /// <summary>
    /// GetVisitEntryOutput
    /// </summary>
    [DataContract]
    public class GetVisitEntryOutput : IEquatable<GetVisitEntryOutput>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetVisitEntryOutput" /> class.
        /// </summary>
        /// <param name="VisitIdInternal">VisitIdInternal.</param>
        /// <param name="VisitId">VisitId.</param>
        /// <param name="IsUpcoming">IsUpcoming.</param>
        /// <param name="IsOngoing">IsOngoing.</param>
        /// <param name="IsPast">IsPast.</param>
        /// <param name="StartTime">StartTime.</param>
        /// <param name="EndTime">EndTime.</param>
        /// <param name="Subject">Subject.</param>
        /// <param name="Info">Info.</param>
        /// <param name="AnonymousMembers">AnonymousMembers.</param>
        /// <param name="KabacardLayout">KabacardLayout.</param>
        /// <param name="HostId">HostId.</param>
        /// <param name="HostHierarchy">HostHierarchy.</param>
        /// <param name="HostFirstName">HostFirstName.</param>
        /// <param name="HostLastName">HostLastName.</param>
        /// <param name="HostTelNr">HostTelNr.</param>
        /// <param name="HostPicture">HostPicture.</param>
        /// <param name="DeputyId">DeputyId.</param>
        /// <param name="DeputyFirstName">DeputyFirstName.</param>
        /// <param name="DeputyLastName">DeputyLastName.</param>
        /// <param name="DeputyTelNr">DeputyTelNr.</param>
        /// <param name="DeputyPicture">DeputyPicture.</param>
        /// <param name="LocationId">LocationId.</param>
        /// <param name="Location">Location.</param>
        /// <param name="WorkstationIdInternal">WorkstationIdInternal.</param>
        /// <param name="WorkstationId">WorkstationId.</param>
        /// <param name="WorkstationName">WorkstationName.</param>
        /// <param name="NofVisitors">NofVisitors.</param>
        /// <param name="Text1">Text1.</param>
        /// <param name="Text2">Text2.</param>
        /// <param name="Text3">Text3.</param>
        /// <param name="Text4">Text4.</param>
        /// <param name="Text5">Text5.</param>
        /// <param name="Text6">Text6.</param>
        /// <param name="Text7">Text7.</param>
        /// <param name="Text8">Text8.</param>
        /// <param name="Text9">Text9.</param>
        /// <param name="Text10">Text10.</param>
        /// <param name="Number1">Number1.</param>
        /// <param name="Number2">Number2.</param>
        /// <param name="Number3">Number3.</param>
        /// <param name="Number4">Number4.</param>
        /// <param name="Number5">Number5.</param>
        /// <param name="Bool1">Bool1.</param>
        /// <param name="Bool2">Bool2.</param>
        /// <param name="Bool3">Bool3.</param>
        /// <param name="Bool4">Bool4.</param>
        /// <param name="Bool5">Bool5.</param>
        /// <param name="Date1">Date1.</param>
        /// <param name="Date2">Date2.</param>
        /// <param name="Date3">Date3.</param>
        /// <param name="Date4">Date4.</param>
        /// <param name="Date5">Date5.</param>
        /// <param name="Visitors">Visitors.</param>
        public GetVisitEntryOutput(int? visitIdInternal = default(int?), string visitId = "", bool? isUpcoming = false, bool? isOngoing = false, bool? isPast = false, DateTime? startTime = default(DateTime?), DateTime? endTime = default(DateTime?), string subject = "", string info = "", int? anonymousMembers = default(int?), string kabacardLayout = "", string hostId = "", string hostHierarchy = "", string hostFirstName = "", string hostLastName = "", string hostTelNr = "", byte[] hostPicture = null, string deputyId = "", string deputyFirstName = "", string deputyLastName = "", string deputyTelNr = "", byte[] deputyPicture = null, string locationId = "", string location = "", int? workstationIdInternal = default(int?), string workstationId = "", string workstationName = "", int? nofVisitors = default(int?), string text1 = "", string text2 = "", string text3 = "", string text4 = "", string text5 = "", string text6 = "", string text7 = "", string text8 = "", string text9 = "", string text10 = "", int? number1 = 0, int? number2 = 0, int? number3 = 0, int? number4 = 0, int? number5 = 0, bool? bool1 = false, bool? bool2 = false, bool? bool3 = false, bool? bool4 = false, bool? bool5 = false, DateTime? date1 = default(DateTime?), DateTime? date2 = default(DateTime?), DateTime? date3 = default(DateTime?), DateTime? date4 = default(DateTime?), DateTime? date5 = default(DateTime?), List<GetVisitorEntryOutput1> visitors = null)
        {
            // VisitIdInternal gets no fallback: when the caller omits it, default(int?) leaves it
            // null. A null value is later omitted from JSON because of EmitDefaultValue=false,
            // prints as an empty value in ToString and is skipped by GetHashCode.
            this.VisitIdInternal = visitIdInternal;
            // to ensure "visitId" is required (not null)
            if (visitId == null)
            {
                // Only an explicit null reaches this branch, because the parameter's default is
                // already an empty string. VisitId therefore ends up "" both when the argument is
                // left out and when null is passed. Being non-null, it is written to JSON even
                // when empty, since only a null string counts as the default that
                // EmitDefaultValue=false drops.
                this.VisitId = "";
            }
            else
            {
                // A non-null argument is stored as the same string reference. Strings are
                // immutable, so the caller cannot change it afterwards, but its content is not
                // trimmed, checked for length or validated here.
                this.VisitId = visitId;
            }
            // to ensure "isUpcoming" is required (not null)
            if (isUpcoming == null)
            {
                // Each of the three state flags falls back to false on its own. The constructor
                // never relates them to each other or to StartTime and EndTime, so any
                // combination, including all three true or all false, is stored as given.
                this.IsUpcoming = false;
            }
            else
            {
                // An explicit true or false is kept. Because the parameter is bool?, a caller can
                // still pass null, and the branch above maps that to false, so IsUpcoming is never
                // null right after construction.
                this.IsUpcoming = isUpcoming;
            }
            // to ensure "isOngoing" is required (not null)
            if (isOngoing == null)
            {
                // IsOngoing follows the same null-to-false rule. Since false is not the default of
                // bool?, it is always written to JSON, even when unset.
                this.IsOngoing = false;
            }
            else
            {
                this.IsOngoing = isOngoing;
            }
            // to ensure "isPast" is required (not null)
            if (isPast == null)
            {
                // IsPast likewise becomes false for null. Only a later assignment through the
                // public setter can make it null again and drop it from JSON.
                this.IsPast = false;
            }
            else
            {
                this.IsPast = isPast;
            }
            // StartTime has no fallback and stays null unless given. It is not compared with
            // EndTime here, so an end earlier than the start is stored as is.
            this.StartTime = startTime;
            // EndTime keeps whatever DateTime Kind the caller passed. Equals and == compare
            // DateTime values by ticks only, so two times with equal ticks but different Kind
            // count as the same value.
            this.EndTime = endTime;
            // to ensure "subject" is required (not null)
            if (subject == null)
            {
                // Subject, like every string parameter with a "" default, ends up non-null after
                // construction. Code that reads the property right after construction need not
                // null-check it, unless a setter later assigns null.
                this.Subject = "";
            }
            else
            {
                this.Subject = subject;
            }
            // to ensure "info" is required (not null)
            if (info == null)
            {
                // Info gets the same empty-string fallback as Subject. Its length and content are
                // not limited here.
                this.Info = "";
            }
            else
            {
                this.Info = info;
            }
            // AnonymousMembers is a nullable count with no fallback and no range check, so null,
            // zero and negative numbers are all stored unchanged. Only null is left out of the
            // JSON output.
            this.AnonymousMembers = anonymousMembers;
            // to ensure "kabacardLayout" is required (not null)
            if (kabacardLayout == null)
            {
                // KabacardLayout falls back to an empty string like the other text fields. The
                // name is used as it stands, and its value is not checked against any list.
                this.KabacardLayout = "";
            }
            else
            {
                this.KabacardLayout = kabacardLayout;
            }
            // to ensure "hostId" is required (not null)
            if (hostId == null)
            {
                // HostId and the following host strings each get their own null check, so passing
                // null for one of them only empties that field and leaves the others as passed.
                this.HostId = "";
            }
            else
            {
                this.HostId = hostId;
            }
            // to ensure "hostHierarchy" is required (not null)
            if (hostHierarchy == null)
            {
                this.HostHierarchy = "";
            }
            else
            {
                this.HostHierarchy = hostHierarchy;
            }
            // to ensure "hostFirstName" is required (not null)
            if (hostFirstName == null)
            {
                this.HostFirstName = "";
            }
            else
            {
                this.HostFirstName = hostFirstName;
            }
            // to ensure "hostLastName" is required (not null)
            if (hostLastName == null)
            {
                this.HostLastName = "";
            }
            else
            {
                this.HostLastName = hostLastName;
            }
            // to ensure "hostTelNr" is required (not null)
            if (hostTelNr == null)
            {
                this.HostTelNr = "";
            }
            else
            {
                this.HostTelNr = hostTelNr;
            }
            // HostPicture stores the caller's array reference, not a copy, so changes the caller
            // later makes to the bytes show through this property. A null array stays null and is
            // omitted from JSON, and Newtonsoft.Json writes a non-null byte array as a base64
            // string.
            this.HostPicture = hostPicture;
            // to ensure "deputyId" is required (not null)
            if (deputyId == null)
            {
                // The deputy strings mirror the host strings: null becomes "", and any other
                // value, including whitespace, is kept.
                this.DeputyId = "";
            }
            else
            {
                this.DeputyId = deputyId;
            }
            // to ensure "deputyFirstName" is required (not null)
            if (deputyFirstName == null)
            {
                this.DeputyFirstName = "";
            }
            else
            {
                this.DeputyFirstName = deputyFirstName;
            }
            // to ensure "deputyLastName" is required (not null)
            if (deputyLastName == null)
            {
                this.DeputyLastName = "";
            }
            else
            {
                this.DeputyLastName = deputyLastName;
            }
            // to ensure "deputyTelNr" is required (not null)
            if (deputyTelNr == null)
            {
                this.DeputyTelNr = "";
            }
            else
            {
                this.DeputyTelNr = deputyTelNr;
            }
            // DeputyPicture, like HostPicture, keeps the passed array reference or null, with no
            // size limit and no check of the bytes.
            this.DeputyPicture = deputyPicture;
            // to ensure "locationId" is required (not null)
            if (locationId == null)
            {
                // LocationId and Location are set independently. Nothing here checks that a
                // non-empty LocationId comes with a non-empty Location.
                this.LocationId = "";
            }
            else
            {
                this.LocationId = locationId;
            }
            // to ensure "location" is required (not null)
            if (location == null)
            {
                this.Location = "";
            }
            else
            {
                this.Location = location;
            }
            // WorkstationIdInternal mirrors VisitIdInternal: nullable, no fallback, and left out
            // of JSON when null.
            this.WorkstationIdInternal = workstationIdInternal;
            // to ensure "workstationId" is required (not null)
            if (workstationId == null)
            {
                // WorkstationId and WorkstationName get the usual empty-string fallback and are
                // not tied to WorkstationIdInternal.
                this.WorkstationId = "";
            }
            else
            {
                this.WorkstationId = workstationId;
            }
            // to ensure "workstationName" is required (not null)
            if (workstationName == null)
            {
                this.WorkstationName = "";
            }
            else
            {
                this.WorkstationName = workstationName;
            }
            // NofVisitors is stored exactly as passed, and it can be null. It is not computed from
            // the Visitors list and not checked against its count.
            this.NofVisitors = nofVisitors;
            // to ensure "text1" is required (not null)
            if (text1 == null)
            {
                // Text1 to Text10 are free text slots with identical handling: the default
                // argument is "" and an explicit null also becomes "". Every one of them is
                // therefore written to JSON after construction, even when empty.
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
            // to ensure "number1" is required (not null)
            if (number1 == null)
            {
                // Number1 to Number5 differ from the other int? fields: their parameters default
                // to 0 and a null becomes 0, so, unlike VisitIdInternal or NofVisitors, they are
                // never null right after construction. Because 0 is not the default of int?, they
                // are always emitted to JSON. For example, new GetVisitEntryOutput() serializes
                // "Number1": 0, but no VisitIdInternal.
                this.Number1 = 0;
            }
            else
            {
                this.Number1 = number1;
            }
            // to ensure "number2" is required (not null)
            if (number2 == null)
            {
                this.Number2 = 0;
            }
            else
            {
                this.Number2 = number2;
            }
            // to ensure "number3" is required (not null)
            if (number3 == null)
            {
                this.Number3 = 0;
            }
            else
            {
                this.Number3 = number3;
            }
            // to ensure "number4" is required (not null)
            if (number4 == null)
            {
                this.Number4 = 0;
            }
            else
            {
                this.Number4 = number4;
            }
            // to ensure "number5" is required (not null)
            if (number5 == null)
            {
                this.Number5 = 0;
            }
            else
            {
                this.Number5 = number5;
            }
            // to ensure "bool1" is required (not null)
            if (bool1 == null)
            {
                // Bool1 to Bool5 default to false and turn null into false. Like the state flags,
                // they are always present in the JSON output as true or false after construction.
                this.Bool1 = false;
            }
            else
            {
                this.Bool1 = bool1;
            }
            // to ensure "bool2" is required (not null)
            if (bool2 == null)
            {
                this.Bool2 = false;
            }
            else
            {
                this.Bool2 = bool2;
            }
            // to ensure "bool3" is required (not null)
            if (bool3 == null)
            {
                this.Bool3 = false;
            }
            else
            {
                this.Bool3 = bool3;
            }
            // to ensure "bool4" is required (not null)
            if (bool4 == null)
            {
                this.Bool4 = false;
            }
            else
            {
                this.Bool4 = bool4;
            }
            // to ensure "bool5" is required (not null)
            if (bool5 == null)
            {
                this.Bool5 = false;
            }
            else
            {
                this.Bool5 = bool5;
            }
            // Date1 to Date5 have no fallback. An omitted date stays null and is left out of JSON,
            // while DateTime.MinValue or any other value is stored unchanged.
            this.Date1 = date1;
            this.Date2 = date2;
            this.Date3 = date3;
            this.Date4 = date4;
            this.Date5 = date5;
            // Visitors keeps the caller's list itself. Adding or removing entries through either
            // reference changes both and also changes this object's Equals and GetHashCode
            // results. A null list stays null, and Equals treats it as different from an empty
            // list.
            this.Visitors = visitors;
        }

        /// <summary>
        /// Gets or Sets VisitIdInternal
        /// </summary>
        [DataMember(Name="VisitIdInternal", EmitDefaultValue=false)]
        public int? VisitIdInternal { get; set; }

        /// <summary>
        /// Gets or Sets VisitId
        /// </summary>
        [DataMember(Name="VisitId", EmitDefaultValue=false)]
        public string VisitId { get; set; }

        /// <summary>
        /// Gets or Sets IsUpcoming
        /// </summary>
        [DataMember(Name="IsUpcoming", EmitDefaultValue=false)]
        public bool? IsUpcoming { get; set; }

        /// <summary>
        /// Gets or Sets IsOngoing
        /// </summary>
        [DataMember(Name="IsOngoing", EmitDefaultValue=false)]
        public bool? IsOngoing { get; set; }

        /// <summary>
        /// Gets or Sets IsPast
        /// </summary>
        [DataMember(Name="IsPast", EmitDefaultValue=false)]
        public bool? IsPast { get; set; }

        /// <summary>
        /// Gets or Sets StartTime
        /// </summary>
        [DataMember(Name="StartTime", EmitDefaultValue=false)]
        public DateTime? StartTime { get; set; }

        /// <summary>
        /// Gets or Sets EndTime
        /// </summary>
        [DataMember(Name="EndTime", EmitDefaultValue=false)]
        public DateTime? EndTime { get; set; }

        /// <summary>
        /// Gets or Sets Subject
        /// </summary>
        [DataMember(Name="Subject", EmitDefaultValue=false)]
        public string Subject { get; set; }

        /// <summary>
        /// Gets or Sets Info
        /// </summary>
        [DataMember(Name="Info", EmitDefaultValue=false)]
        public string Info { get; set; }

        /// <summary>
        /// Gets or Sets AnonymousMembers
        /// </summary>
        [DataMember(Name="AnonymousMembers", EmitDefaultValue=false)]
        public int? AnonymousMembers { get; set; }

        /// <summary>
        /// Gets or Sets KabacardLayout
        /// </summary>
        [DataMember(Name="KabacardLayout", EmitDefaultValue=false)]
        public string KabacardLayout { get; set; }

        /// <summary>
        /// Gets or Sets HostId
        /// </summary>
        [DataMember(Name="HostId", EmitDefaultValue=false)]
        public string HostId { get; set; }

        /// <summary>
        /// Gets or Sets HostHierarchy
        /// </summary>
        [DataMember(Name="HostHierarchy", EmitDefaultValue=false)]
        public string HostHierarchy { get; set; }

        /// <summary>
        /// Gets or Sets HostFirstName
        /// </summary>
        [DataMember(Name="HostFirstName", EmitDefaultValue=false)]
        public string HostFirstName { get; set; }

        /// <summary>
        /// Gets or Sets HostLastName
        /// </summary>
        [DataMember(Name="HostLastName", EmitDefaultValue=false)]
        public string HostLastName { get; set; }

        /// <summary>
        /// Gets or Sets HostTelNr
        /// </summary>
        [DataMember(Name="HostTelNr", EmitDefaultValue=false)]
        public string HostTelNr { get; set; }

        /// <summary>
        /// Gets or Sets HostPicture
        /// </summary>
        [DataMember(Name="HostPicture", EmitDefaultValue=false)]
        public byte[] HostPicture { get; set; }

        /// <summary>
        /// Gets or Sets DeputyId
        /// </summary>
        [DataMember(Name="DeputyId", EmitDefaultValue=false)]
        public string DeputyId { get; set; }

        /// <summary>
        /// Gets or Sets DeputyFirstName
        /// </summary>
        [DataMember(Name="DeputyFirstName", EmitDefaultValue=false)]
        public string DeputyFirstName { get; set; }

        /// <summary>
        /// Gets or Sets DeputyLastName
        /// </summary>
        [DataMember(Name="DeputyLastName", EmitDefaultValue=false)]
        public string DeputyLastName { get; set; }

        /// <summary>
        /// Gets or Sets DeputyTelNr
        /// </summary>
        [DataMember(Name="DeputyTelNr", EmitDefaultValue=false)]
        public string DeputyTelNr { get; set; }

        /// <summary>
        /// Gets or Sets DeputyPicture
        /// </summary>
        [DataMember(Name="DeputyPicture", EmitDefaultValue=false)]
        public byte[] DeputyPicture { get; set; }

        /// <summary>
        /// Gets or Sets LocationId
        /// </summary>
        [DataMember(Name="LocationId", EmitDefaultValue=false)]
        public string LocationId { get; set; }

        /// <summary>
        /// Gets or Sets Location
        /// </summary>
        [DataMember(Name="Location", EmitDefaultValue=false)]
        public string Location { get; set; }

        /// <summary>
        /// Gets or Sets WorkstationIdInternal
        /// </summary>
        [DataMember(Name="WorkstationIdInternal", EmitDefaultValue=false)]
        public int? WorkstationIdInternal { get; set; }

        /// <summary>
        /// Gets or Sets WorkstationId
        /// </summary>
        [DataMember(Name="WorkstationId", EmitDefaultValue=false)]
        public string WorkstationId { get; set; }

        /// <summary>
        /// Gets or Sets WorkstationName
        /// </summary>
        [DataMember(Name="WorkstationName", EmitDefaultValue=false)]
        public string WorkstationName { get; set; }

        /// <summary>
        /// Gets or Sets NofVisitors
        /// </summary>
        [DataMember(Name="NofVisitors", EmitDefaultValue=false)]
        public int? NofVisitors { get; set; }

        /// <summary>
        /// Gets or Sets Text1
        /// </summary>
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
        /// Gets or Sets Number1
        /// </summary>
        [DataMember(Name="Number1", EmitDefaultValue=false)]
        public int? Number1 { get; set; }

        /// <summary>
        /// Gets or Sets Number2
        /// </summary>
        [DataMember(Name="Number2", EmitDefaultValue=false)]
        public int? Number2 { get; set; }

        /// <summary>
        /// Gets or Sets Number3
        /// </summary>
        [DataMember(Name="Number3", EmitDefaultValue=false)]
        public int? Number3 { get; set; }

        /// <summary>
        /// Gets or Sets Number4
        /// </summary>
        [DataMember(Name="Number4", EmitDefaultValue=false)]
        public int? Number4 { get; set; }

        /// <summary>
        /// Gets or Sets Number5
        /// </summary>
        [DataMember(Name="Number5", EmitDefaultValue=false)]
        public int? Number5 { get; set; }

        /// <summary>
        /// Gets or Sets Bool1
        /// </summary>
        [DataMember(Name="Bool1", EmitDefaultValue=false)]
        public bool? Bool1 { get; set; }

        /// <summary>
        /// Gets or Sets Bool2
        /// </summary>
        [DataMember(Name="Bool2", EmitDefaultValue=false)]
        public bool? Bool2 { get; set; }

        /// <summary>
        /// Gets or Sets Bool3
        /// </summary>
        [DataMember(Name="Bool3", EmitDefaultValue=false)]
        public bool? Bool3 { get; set; }

        /// <summary>
        /// Gets or Sets Bool4
        /// </summary>
        [DataMember(Name="Bool4", EmitDefaultValue=false)]
        public bool? Bool4 { get; set; }

        /// <summary>
        /// Gets or Sets Bool5
        /// </summary>
        [DataMember(Name="Bool5", EmitDefaultValue=false)]
        public bool? Bool5 { get; set; }

        /// <summary>
        /// Gets or Sets Date1
        /// </summary>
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
        /// Gets or Sets Visitors
        /// </summary>
        [DataMember(Name="Visitors", EmitDefaultValue=false)]
        public List<GetVisitorEntryOutput1> Visitors { get; set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Builds the dump in one StringBuilder, with one indented "Name: value" line per
            // property in declaration order, between an opening class line and a closing brace,
            // each ended by "\n".
            var sb = new StringBuilder();
            sb.Append("class GetVisitEntryOutput {\n");
            // StringBuilder.Append(object) appends nothing for null, so a null VisitIdInternal
            // prints as a label with no value. For strings this means null and "" look the same in
            // this output.
            sb.Append("  VisitIdInternal: ").Append(VisitIdInternal).Append("\n");
            sb.Append("  VisitId: ").Append(VisitId).Append("\n");
            // Nullable flags print through bool.ToString as "True" or "False", and as nothing when
            // null.
            sb.Append("  IsUpcoming: ").Append(IsUpcoming).Append("\n");
            sb.Append("  IsOngoing: ").Append(IsOngoing).Append("\n");
            sb.Append("  IsPast: ").Append(IsPast).Append("\n");
            // Dates are formatted by DateTime.ToString under the current culture, so the same
            // object can print differently depending on the thread's culture settings.
            sb.Append("  StartTime: ").Append(StartTime).Append("\n");
            sb.Append("  EndTime: ").Append(EndTime).Append("\n");
            sb.Append("  Subject: ").Append(Subject).Append("\n");
            sb.Append("  Info: ").Append(Info).Append("\n");
            sb.Append("  AnonymousMembers: ").Append(AnonymousMembers).Append("\n");
            sb.Append("  KabacardLayout: ").Append(KabacardLayout).Append("\n");
            sb.Append("  HostId: ").Append(HostId).Append("\n");
            sb.Append("  HostHierarchy: ").Append(HostHierarchy).Append("\n");
            sb.Append("  HostFirstName: ").Append(HostFirstName).Append("\n");
            sb.Append("  HostLastName: ").Append(HostLastName).Append("\n");
            sb.Append("  HostTelNr: ").Append(HostTelNr).Append("\n");
            // For the picture arrays, Append(object) uses the array's own ToString, which yields
            // the type name. The dump shows whether a picture is present but not its bytes.
            sb.Append("  HostPicture: ").Append(HostPicture).Append("\n");
            sb.Append("  DeputyId: ").Append(DeputyId).Append("\n");
            sb.Append("  DeputyFirstName: ").Append(DeputyFirstName).Append("\n");
            sb.Append("  DeputyLastName: ").Append(DeputyLastName).Append("\n");
            sb.Append("  DeputyTelNr: ").Append(DeputyTelNr).Append("\n");
            sb.Append("  DeputyPicture: ").Append(DeputyPicture).Append("\n");
            sb.Append("  LocationId: ").Append(LocationId).Append("\n");
            sb.Append("  Location: ").Append(Location).Append("\n");
            sb.Append("  WorkstationIdInternal: ").Append(WorkstationIdInternal).Append("\n");
            sb.Append("  WorkstationId: ").Append(WorkstationId).Append("\n");
            sb.Append("  WorkstationName: ").Append(WorkstationName).Append("\n");
            sb.Append("  NofVisitors: ").Append(NofVisitors).Append("\n");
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
            // The visitor list is likewise appended through List.ToString, which gives its type
            // name and not its entries; their content is only visible through ToJson.
            sb.Append("  Visitors: ").Append(Visitors).Append("\n");
            sb.Append("}\n");
            // The returned text always ends with "}\n", including the trailing newline.
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Newtonsoft.Json honors the DataContract and DataMember attributes, so only members
            // marked DataMember are written, under their Name values, and EmitDefaultValue=false
            // drops each member that is null. Formatting.Indented adds line breaks and
            // indentation. The method is virtual, so a subclass may replace this output.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast yields null for a null argument or an object of an unrelated type, and
            // the typed overload turns that into false. A subclass instance passes the cast and is
            // compared on these properties only.
            return this.Equals(input as GetVisitEntryOutput);
        }

        /// <summary>
        /// Returns true if GetVisitEntryOutput instances are equal
        /// </summary>
        /// <param name="input">Instance of GetVisitEntryOutput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(GetVisitEntryOutput input)
        {
            // A null argument is unequal. No reference-identity shortcut is taken, so comparing an
            // object with itself still walks every clause.
            if (input == null)
                return false;

            // Each clause holds when == finds both sides equal, which includes both being null, or
            // when the left side is non-null and its Equals accepts the right. Strings compare
            // ordinally and case-sensitively, and nullable numbers, flags and dates compare by
            // value. The last clause needs both lists null or both non-null with SequenceEqual,
            // which uses the element type's default equality in order, so the same visitors in a
            // different order are unequal. && stops at the first mismatch.
            return 
                (
                    this.VisitIdInternal == input.VisitIdInternal ||
                    (this.VisitIdInternal != null &&
                    this.VisitIdInternal.Equals(input.VisitIdInternal))
                ) && 
                (
                    this.VisitId == input.VisitId ||
                    (this.VisitId != null &&
                    this.VisitId.Equals(input.VisitId))
                ) && 
                (
                    this.IsUpcoming == input.IsUpcoming ||
                    (this.IsUpcoming != null &&
                    this.IsUpcoming.Equals(input.IsUpcoming))
                ) && 
                (
                    this.IsOngoing == input.IsOngoing ||
                    (this.IsOngoing != null &&
                    this.IsOngoing.Equals(input.IsOngoing))
                ) && 
                (
                    this.IsPast == input.IsPast ||
                    (this.IsPast != null &&
                    this.IsPast.Equals(input.IsPast))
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
                    this.HostHierarchy == input.HostHierarchy ||
                    (this.HostHierarchy != null &&
                    this.HostHierarchy.Equals(input.HostHierarchy))
                ) && 
                (
                    this.HostFirstName == input.HostFirstName ||
                    (this.HostFirstName != null &&
                    this.HostFirstName.Equals(input.HostFirstName))
                ) && 
                (
                    this.HostLastName == input.HostLastName ||
                    (this.HostLastName != null &&
                    this.HostLastName.Equals(input.HostLastName))
                ) && 
                (
                    this.HostTelNr == input.HostTelNr ||
                    (this.HostTelNr != null &&
                    this.HostTelNr.Equals(input.HostTelNr))
                ) && 
                (
                    this.HostPicture == input.HostPicture ||
                    (this.HostPicture != null &&
                    this.HostPicture.Equals(input.HostPicture))
                ) && 
                (
                    this.DeputyId == input.DeputyId ||
                    (this.DeputyId != null &&
                    this.DeputyId.Equals(input.DeputyId))
                ) && 
                (
                    this.DeputyFirstName == input.DeputyFirstName ||
                    (this.DeputyFirstName != null &&
                    this.DeputyFirstName.Equals(input.DeputyFirstName))
                ) && 
                (
                    this.DeputyLastName == input.DeputyLastName ||
                    (this.DeputyLastName != null &&
                    this.DeputyLastName.Equals(input.DeputyLastName))
                ) && 
                (
                    this.DeputyTelNr == input.DeputyTelNr ||
                    (this.DeputyTelNr != null &&
                    this.DeputyTelNr.Equals(input.DeputyTelNr))
                ) && 
                (
                    this.DeputyPicture == input.DeputyPicture ||
                    (this.DeputyPicture != null &&
                    this.DeputyPicture.Equals(input.DeputyPicture))
                ) && 
                (
                    this.LocationId == input.LocationId ||
                    (this.LocationId != null &&
                    this.LocationId.Equals(input.LocationId))
                ) && 
                (
                    this.Location == input.Location ||
                    (this.Location != null &&
                    this.Location.Equals(input.Location))
                ) && 
                (
                    this.WorkstationIdInternal == input.WorkstationIdInternal ||
                    (this.WorkstationIdInternal != null &&
                    this.WorkstationIdInternal.Equals(input.WorkstationIdInternal))
                ) && 
                (
                    this.WorkstationId == input.WorkstationId ||
                    (this.WorkstationId != null &&
                    this.WorkstationId.Equals(input.WorkstationId))
                ) && 
                (
                    this.WorkstationName == input.WorkstationName ||
                    (this.WorkstationName != null &&
                    this.WorkstationName.Equals(input.WorkstationName))
                ) && 
                (
                    this.NofVisitors == input.NofVisitors ||
                    (this.NofVisitors != null &&
                    this.NofVisitors.Equals(input.NofVisitors))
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
                ) && 
                (
                    this.Visitors == input.Visitors ||
                    this.Visitors != null &&
                    input.Visitors != null &&
                    this.Visitors.SequenceEqual(input.Visitors)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // unchecked makes hashCode * 59 wrap around on int overflow instead of throwing, even
            // in a build that has overflow checking switched on.
            unchecked // Overflow is fine, just wrap
            {
                // 41 is the seed, and each non-null property multiplies the running value by 59
                // and then adds its own hash. For example, with VisitIdInternal = 3 and every
                // other property null, the result is 41 * 59 + 3 = 2422, because an int hashes to
                // itself.
                int hashCode = 41;
                // A null property is skipped entirely instead of being mixed in as zero. Two
                // objects that differ only in which properties are null can therefore still hash
                // differently, depending on where the skipped steps fall.
                if (this.VisitIdInternal != null)
                    hashCode = hashCode * 59 + this.VisitIdInternal.GetHashCode();
                if (this.VisitId != null)
                    hashCode = hashCode * 59 + this.VisitId.GetHashCode();
                // A bool? with a value hashes as the bool's hash, 1 for true and 0 for false. So a
                // running value of 10 becomes 10 * 59 + 1 = 591 when IsUpcoming is true, and 590
                // when it is false.
                if (this.IsUpcoming != null)
                    hashCode = hashCode * 59 + this.IsUpcoming.GetHashCode();
                if (this.IsOngoing != null)
                    hashCode = hashCode * 59 + this.IsOngoing.GetHashCode();
                if (this.IsPast != null)
                    hashCode = hashCode * 59 + this.IsPast.GetHashCode();
                if (this.StartTime != null)
                    hashCode = hashCode * 59 + this.StartTime.GetHashCode();
                if (this.EndTime != null)
                    hashCode = hashCode * 59 + this.EndTime.GetHashCode();
                // String hash codes can be randomized per process in .NET, so this result is only
                // comparable within one run. It must not be stored or sent to another process.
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
                if (this.HostHierarchy != null)
                    hashCode = hashCode * 59 + this.HostHierarchy.GetHashCode();
                if (this.HostFirstName != null)
                    hashCode = hashCode * 59 + this.HostFirstName.GetHashCode();
                if (this.HostLastName != null)
                    hashCode = hashCode * 59 + this.HostLastName.GetHashCode();
                if (this.HostTelNr != null)
                    hashCode = hashCode * 59 + this.HostTelNr.GetHashCode();
                if (this.HostPicture != null)
                    hashCode = hashCode * 59 + this.HostPicture.GetHashCode();
                if (this.DeputyId != null)
                    hashCode = hashCode * 59 + this.DeputyId.GetHashCode();
                if (this.DeputyFirstName != null)
                    hashCode = hashCode * 59 + this.DeputyFirstName.GetHashCode();
                if (this.DeputyLastName != null)
                    hashCode = hashCode * 59 + this.DeputyLastName.GetHashCode();
                if (this.DeputyTelNr != null)
                    hashCode = hashCode * 59 + this.DeputyTelNr.GetHashCode();
                if (this.DeputyPicture != null)
                    hashCode = hashCode * 59 + this.DeputyPicture.GetHashCode();
                if (this.LocationId != null)
                    hashCode = hashCode * 59 + this.LocationId.GetHashCode();
                if (this.Location != null)
                    hashCode = hashCode * 59 + this.Location.GetHashCode();
                if (this.WorkstationIdInternal != null)
                    hashCode = hashCode * 59 + this.WorkstationIdInternal.GetHashCode();
                if (this.WorkstationId != null)
                    hashCode = hashCode * 59 + this.WorkstationId.GetHashCode();
                if (this.WorkstationName != null)
                    hashCode = hashCode * 59 + this.WorkstationName.GetHashCode();
                if (this.NofVisitors != null)
                    hashCode = hashCode * 59 + this.NofVisitors.GetHashCode();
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
                // Visitors is the only property not hashed through its own GetHashCode. Since
                // Equals compares the list element by element, ListHash.Of has to return equal
                // values for lists with equal elements in the same order, or equal objects would
                // hash differently.
                if (this.Visitors != null)
                    hashCode = hashCode * 59 + ListHash.Of(this.Visitors);
                // Every property feeding this value has a public setter. Changing one after the
                // object was added to a HashSet or used as a dictionary key changes the hash, and
                // the entry can no longer be found.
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
            // The iterator yields no results, so validation through IValidatableObject, for
            // example Validator.TryValidateObject, reports no errors for this type. The DataMember
            // attributes carry no DataAnnotations rules either.
            yield break;
        }
    }
}
