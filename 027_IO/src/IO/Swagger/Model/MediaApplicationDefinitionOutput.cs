/*
 * Holds one media application definition as a flat set of nullable properties and turns it into
 * text. The constructor replaces each of the fifteen non-enum arguments with a fixed fallback when
 * it arrives as null, while the seven enum-typed arguments are stored unchanged and may stay null.
 * Json.NET honours the DataContract and DataMember attributes in ToJson, so each property is
 * written under its declared name and left out while null, and enum values are written as their
 * EnumMember text. Equals and GetHashCode both go through all twenty-two properties, so two
 * instances are equal exactly when every property matches.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model {
    /// <summary>
    /// DataContract makes serialization opt-in: only members carrying DataMember are picked up, so
    /// a property added without that attribute would be left out of ToJson output. The nested enum
    /// types are not members and are not serialized on their own.
    /// </summary>
    [DataContract]
    public class MediaApplicationDefinitionOutput : IEquatable<MediaApplicationDefinitionOutput>, IValidatableObject
    {
        
        /// <summary>
        /// Nullable so that absence can be told apart from a value. EmitDefaultValue=false drops
        /// the member from output only when it is null; a real 0 is still written, because the
        /// default of int? is null, not 0. The constructor never leaves it null, but the public
        /// setter can set null later.
        /// </summary>
        [DataMember(Name="MediaApplicationDefinitionId", EmitDefaultValue=false)]
        public int? MediaApplicationDefinitionId { get; set; }
        /// <summary>
        /// A null argument becomes the fallback name, but an empty string is kept as given. If the
        /// setter later stores null, ToJson omits the member and ToString prints nothing after the
        /// label.
        /// </summary>
        [DataMember(Name="DisplayName", EmitDefaultValue=false)]
        public string DisplayName { get; set; }
        /// <summary>
        /// An empty string is not the default for string, so an empty CompanyCode is still written
        /// to JSON as "". Only null makes the member disappear.
        /// </summary>
        [DataMember(Name="CompanyCode", EmitDefaultValue=false)]
        public string CompanyCode { get; set; }
        /// <summary>
        /// Stored as given; nothing in this class relates it to the actual length of CompanyCode,
        /// so the two values can disagree.
        /// </summary>
        [DataMember(Name="CompanyCodeLength", EmitDefaultValue=false)]
        public int? CompanyCodeLength { get; set; }
        /// <summary>
        /// No range check is applied here; zero or negative values pass through the constructor and
        /// the setter unchanged.
        /// </summary>
        [DataMember(Name="NumberLength", EmitDefaultValue=false)]
        public int? NumberLength { get; set; }
        /// <summary>
        /// The fallback here is 0. Unlike null, 0 is still written to JSON, since EmitDefaultValue
        /// only suppresses the type's default, which for int? is null.
        /// </summary>
        [DataMember(Name="VersionLength", EmitDefaultValue=false)]
        public int? VersionLength { get; set; }
        
        /// <summary>
        /// StringEnumConverter on the enum type makes JSON carry the EnumMember text instead of the
        /// number, e.g. BinaryCodedDecimal is written as "BinaryCodedDecimal", not 2. Members start
        /// at 1, so the zero value of the type names no member; the property is nullable so that an
        /// unset encoding is null rather than 0.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum NumberEncodingEnum
        {
            /// <summary>
            /// Enum AlphanumericEnum for value: Alphanumeric
            /// </summary>
            [EnumMember(Value = "Alphanumeric")]
            Alphanumeric = 1,
            /// <summary>
            /// Enum BinaryCodedDecimalEnum for value: BinaryCodedDecimal
            /// </summary>
            [EnumMember(Value = "BinaryCodedDecimal")]
            BinaryCodedDecimal = 2,
            /// <summary>
            /// Enum DecimalEnum for value: Decimal
            /// </summary>
            [EnumMember(Value = "Decimal")]
            Decimal = 3,
            /// <summary>
            /// Enum HexadecimalEnum for value: Hexadecimal
            /// </summary>
            [EnumMember(Value = "Hexadecimal")]
            Hexadecimal = 4        }
        
        /// <summary>
        /// The constructor copies this without a fallback, so leaving the argument out keeps it
        /// null and ToJson omits it entirely.
        /// </summary>
        [DataMember(Name="NumberEncoding", EmitDefaultValue=false)]
        public NumberEncodingEnum? NumberEncoding { get; set; }
        
        /// <summary>
        /// The numbers 1 to 6 matter only for casts and for code that stores the number. JSON text
        /// comes from EnumMember, so renaming a member changes ToString output but leaves JSON
        /// alone as long as its EnumMember value stays the same.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum ApplicationTypeEnum
        {
            /// <summary>
            /// Enum ActuatorStatusEnum for value: ActuatorStatus
            /// </summary>
            [EnumMember(Value = "ActuatorStatus")]
            ActuatorStatus = 1,
            /// <summary>
            /// Enum BiometricEnum for value: Biometric
            /// </summary>
            [EnumMember(Value = "Biometric")]
            Biometric = 2,
            /// <summary>
            /// Enum CardLinkEnum for value: CardLink
            /// </summary>
            [EnumMember(Value = "CardLink")]
            CardLink = 3,
            /// <summary>
            /// Enum IdentificationEnum for value: Identification
            /// </summary>
            [EnumMember(Value = "Identification")]
            Identification = 4,
            /// <summary>
            /// Enum LockerLockEnum for value: LockerLock
            /// </summary>
            [EnumMember(Value = "LockerLock")]
            LockerLock = 5,
            /// <summary>
            /// Enum TraceBackEnum for value: TraceBack
            /// </summary>
            [EnumMember(Value = "TraceBack")]
            TraceBack = 6        }
        
        /// <summary>
        /// As with the other enum-typed properties, null means no application type was given.
        /// Equals treats two nulls as equal, and GetHashCode skips a null value.
        /// </summary>
        [DataMember(Name="ApplicationType", EmitDefaultValue=false)]
        public ApplicationTypeEnum? ApplicationType { get; set; }
        /// <summary>
        /// Replaced with 1 only when null; otherwise the value is unchecked, and 0 or negative
        /// numbers are kept and serialized.
        /// </summary>
        [DataMember(Name="LexicaNumber", EmitDefaultValue=false)]
        public int? LexicaNumber { get; set; }
        
        /// <summary>
        /// Other is an ordinary named value (5) and differs from null: Other is written to JSON as
        /// "Other", while null leaves the member out.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum MediaCodeEnum
        {
            /// <summary>
            /// Enum AriosMifareEnum for value: AriosMifare
            /// </summary>
            [EnumMember(Value = "AriosMifare")]
            AriosMifare = 1,
            /// <summary>
            /// Enum ElostarEnum for value: Elostar
            /// </summary>
            [EnumMember(Value = "Elostar")]
            Elostar = 2,
            /// <summary>
            /// Enum LegicEnum for value: Legic
            /// </summary>
            [EnumMember(Value = "Legic")]
            Legic = 3,
            /// <summary>
            /// Enum OmronEnum for value: Omron
            /// </summary>
            [EnumMember(Value = "Omron")]
            Omron = 4,
            /// <summary>
            /// Enum OtherEnum for value: Other
            /// </summary>
            [EnumMember(Value = "Other")]
            Other = 5,
            /// <summary>
            /// Enum WiegandEnum for value: Wiegand
            /// </summary>
            [EnumMember(Value = "Wiegand")]
            Wiegand = 6        }
        
        /// <summary>
        /// This class rejects no combination of MediaCode and MediaSubCode. Any pair, including one
        /// with either side null, is stored and serialized as given.
        /// </summary>
        [DataMember(Name="MediaCode", EmitDefaultValue=false)]
        public MediaCodeEnum? MediaCode { get; set; }
        
        /// <summary>
        /// Seventeen members numbered 1 to 17. LegicAccess here has value 11, while
        /// LegicSegmentTypeEnum has its own LegicAccess with value 2, so the two must be mapped by
        /// name and never by casting the number from one type to the other.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum MediaSubCodeEnum
        {
            /// <summary>
            /// Enum AccessAdvantEnum for value: AccessAdvant
            /// </summary>
            [EnumMember(Value = "AccessAdvant")]
            AccessAdvant = 1,
            /// <summary>
            /// Enum AdvantIDEnum for value: AdvantID
            /// </summary>
            [EnumMember(Value = "AdvantID")]
            AdvantID = 2,
            /// <summary>
            /// Enum CIDEnum for value: CID
            /// </summary>
            [EnumMember(Value = "CID")]
            CID = 3,
            /// <summary>
            /// Enum CarNumberPlateEnum for value: CarNumberPlate
            /// </summary>
            [EnumMember(Value = "CarNumberPlate")]
            CarNumberPlate = 4,
            /// <summary>
            /// Enum CardKeyEnum for value: CardKey
            /// </summary>
            [EnumMember(Value = "CardKey")]
            CardKey = 5,
            /// <summary>
            /// Enum CardLink10Enum for value: CardLink10
            /// </summary>
            [EnumMember(Value = "CardLink10")]
            CardLink10 = 6,
            /// <summary>
            /// Enum CardLink11Enum for value: CardLink11
            /// </summary>
            [EnumMember(Value = "CardLink11")]
            CardLink11 = 7,
            /// <summary>
            /// Enum CustomEnum for value: Custom
            /// </summary>
            [EnumMember(Value = "Custom")]
            Custom = 8,
            /// <summary>
            /// Enum SymelorGroupHeaderEnum for value: SymelorGroupHeader
            /// </summary>
            [EnumMember(Value = "SymelorGroupHeader")]
            SymelorGroupHeader = 9,
            /// <summary>
            /// Enum SymelorGroupHeaderPlusEnum for value: SymelorGroupHeaderPlus
            /// </summary>
            [EnumMember(Value = "SymelorGroupHeaderPlus")]
            SymelorGroupHeaderPlus = 10,
            /// <summary>
            /// Enum LegicAccessEnum for value: LegicAccess
            /// </summary>
            [EnumMember(Value = "LegicAccess")]
            LegicAccess = 11,
            /// <summary>
            /// Enum UIDEnum for value: UID
            /// </summary>
            [EnumMember(Value = "UID")]
            UID = 12,
            /// <summary>
            /// Enum QrCodeEnum for value: QrCode
            /// </summary>
            [EnumMember(Value = "QrCode")]
            QrCode = 13,
            /// <summary>
            /// Enum FreeSelectionCabinetLockEnum for value: FreeSelectionCabinetLock
            /// </summary>
            [EnumMember(Value = "FreeSelectionCabinetLock")]
            FreeSelectionCabinetLock = 14,
            /// <summary>
            /// Enum MobileIdEnum for value: MobileId
            /// </summary>
            [EnumMember(Value = "MobileId")]
            MobileId = 15,
            /// <summary>
            /// Enum OSSEnum for value: OSS
            /// </summary>
            [EnumMember(Value = "OSS")]
            OSS = 16,
            /// <summary>
            /// Enum InsideSecureEnum for value: InsideSecure
            /// </summary>
            [EnumMember(Value = "InsideSecure")]
            InsideSecure = 17        }
        
        /// <summary>
        /// Sharing the JSON text "LegicAccess" with LegicSegmentType does not link the two
        /// properties; each is read and written on its own.
        /// </summary>
        [DataMember(Name="MediaSubCode", EmitDefaultValue=false)]
        public MediaSubCodeEnum? MediaSubCode { get; set; }
        
        /// <summary>
        /// The enum has only two values, but the property is nullable, so in practice it has three
        /// states: Structured, Unstructured and absent.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum MediaStructureTypeEnum
        {
            /// <summary>
            /// Enum StructuredEnum for value: Structured
            /// </summary>
            [EnumMember(Value = "Structured")]
            Structured = 1,
            /// <summary>
            /// Enum UnstructuredEnum for value: Unstructured
            /// </summary>
            [EnumMember(Value = "Unstructured")]
            Unstructured = 2        }
        
        /// <summary>
        /// Kept exactly as passed to the constructor and left null when no argument is given.
        /// </summary>
        [DataMember(Name="MediaStructureType", EmitDefaultValue=false)]
        public MediaStructureTypeEnum? MediaStructureType { get; set; }
        /// <summary>
        /// The fallback for null is the empty string, so a freshly built instance writes
        /// "LegicSegmentSearchKey": "" to JSON instead of omitting it. String equality in Equals is
        /// ordinal and case-sensitive, so keys that differ only in case are unequal.
        /// </summary>
        [DataMember(Name="LegicSegmentSearchKey", EmitDefaultValue=false)]
        public string LegicSegmentSearchKey { get; set; }
        /// <summary>
        /// The position, length, start, segment length and CRC position values are plain integers
        /// with no cross-check. For example, a search key at position 9 with length 4 is accepted
        /// whatever LegicSegmentLength holds.
        /// </summary>
        [DataMember(Name="LegicSegmentSearchKeyPosition", EmitDefaultValue=false)]
        public int? LegicSegmentSearchKeyPosition { get; set; }
        /// <summary>
        /// Stored unchanged; a 0 survives construction, because only null triggers the fallback.
        /// </summary>
        [DataMember(Name="LegicSegmentSearchKeyLength", EmitDefaultValue=false)]
        public int? LegicSegmentSearchKeyLength { get; set; }
        /// <summary>
        /// Null is replaced in the constructor; any other integer, including a negative one, is
        /// kept.
        /// </summary>
        [DataMember(Name="LegicSegmentStartPosition", EmitDefaultValue=false)]
        public int? LegicSegmentStartPosition { get; set; }
        [DataMember(Name="LegicSegmentLength", EmitDefaultValue=false)]
        public int? LegicSegmentLength { get; set; }
        [DataMember(Name="LegicSegmentCrcPosition", EmitDefaultValue=false)]
        public int? LegicSegmentCrcPosition { get; set; }
        
        /// <summary>
        /// Two wire texts differ in case from their member names: Crc8Bit is written as "crc8Bit"
        /// and Crc16Bit as "crc16Bit". Code that compares against JSON output must use the
        /// lowercase-leading form.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum LegicSegmentCrcSizeEnum
        {
            /// <summary>
            /// Enum NoneEnum for value: None
            /// </summary>
            [EnumMember(Value = "None")]
            None = 1,
            /// <summary>
            /// Enum Crc8BitEnum for value: crc8Bit
            /// </summary>
            [EnumMember(Value = "crc8Bit")]
            Crc8Bit = 2,
            /// <summary>
            /// Enum Crc16BitEnum for value: crc16Bit
            /// </summary>
            [EnumMember(Value = "crc16Bit")]
            Crc16Bit = 3        }
        
        /// <summary>
        /// None (value 1) is a stated choice and is serialized. Null means no size was given and
        /// drops the member from JSON, so the two must not be treated as the same when reading
        /// output.
        /// </summary>
        [DataMember(Name="LegicSegmentCrcSize", EmitDefaultValue=false)]
        public LegicSegmentCrcSizeEnum? LegicSegmentCrcSize { get; set; }
        /// <summary>
        /// 0 is a real value here and is serialized; only null is omitted.
        /// </summary>
        [DataMember(Name="LegicSegmentCrcOffset", EmitDefaultValue=false)]
        public int? LegicSegmentCrcOffset { get; set; }
        /// <summary>
        /// Handled the same way as LegicSegmentCrcOffset: the constructor turns null into 0, and
        /// setting null later through the setter removes the member from JSON.
        /// </summary>
        [DataMember(Name="LockerLockSegmentOffset", EmitDefaultValue=false)]
        public int? LockerLockSegmentOffset { get; set; }
        
        /// <summary>
        /// Undefined is the named value 3 and is written to JSON as "Undefined", which is not the
        /// same as leaving the property null.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum LegicSegmentTypeEnum
        {
            /// <summary>
            /// Enum DataEnum for value: Data
            /// </summary>
            [EnumMember(Value = "Data")]
            Data = 1,
            /// <summary>
            /// Enum LegicAccessEnum for value: LegicAccess
            /// </summary>
            [EnumMember(Value = "LegicAccess")]
            LegicAccess = 2,
            /// <summary>
            /// Enum UndefinedEnum for value: Undefined
            /// </summary>
            [EnumMember(Value = "Undefined")]
            Undefined = 3        }
        
        /// <summary>
        /// This is the last member handled in ToString, Equals and GetHashCode. A property added
        /// after it must be added to all three, or two instances that differ only in the new
        /// property would compare equal and hash alike.
        /// </summary>
        [DataMember(Name="LegicSegmentType", EmitDefaultValue=false)]
        public LegicSegmentTypeEnum? LegicSegmentType { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="MediaApplicationDefinitionOutput" /> class.
        /// </summary>
        /// <param name="mediaApplicationDefinitionId">MediaApplicationDefinitionId (default to 1).</param>
        /// <param name="displayName">DisplayName (default to MediaApplicationDefinition1).</param>
        /// <param name="companyCode">CompanyCode (default to &quot;&quot;).</param>
        /// <param name="companyCodeLength">CompanyCodeLength (default to 8).</param>
        /// <param name="numberLength">NumberLength (default to 6).</param>
        /// <param name="versionLength">VersionLength (default to 0).</param>
        /// <param name="numberEncoding">NumberEncoding.</param>
        /// <param name="applicationType">ApplicationType.</param>
        /// <param name="lexicaNumber">LexicaNumber (default to 1).</param>
        /// <param name="mediaCode">MediaCode.</param>
        /// <param name="mediaSubCode">MediaSubCode.</param>
        /// <param name="mediaStructureType">MediaStructureType.</param>
        /// <param name="legicSegmentSearchKey">LegicSegmentSearchKey (default to &quot;&quot;).</param>
        /// <param name="legicSegmentSearchKeyPosition">LegicSegmentSearchKeyPosition (default to 9).</param>
        /// <param name="legicSegmentSearchKeyLength">LegicSegmentSearchKeyLength (default to 4).</param>
        /// <param name="legicSegmentStartPosition">LegicSegmentStartPosition (default to 6).</param>
        /// <param name="legicSegmentLength">LegicSegmentLength (default to 7).</param>
        /// <param name="legicSegmentCrcPosition">LegicSegmentCrcPosition (default to 13).</param>
        /// <param name="legicSegmentCrcSize">LegicSegmentCrcSize.</param>
        /// <param name="legicSegmentCrcOffset">LegicSegmentCrcOffset (default to 0).</param>
        /// <param name="lockerLockSegmentOffset">LockerLockSegmentOffset (default to 0).</param>
        /// <param name="legicSegmentType">LegicSegmentType.</param>
        public MediaApplicationDefinitionOutput(int? mediaApplicationDefinitionId = 1, string displayName = "MediaApplicationDefinition1", string companyCode = "", int? companyCodeLength = 8, int? numberLength = 6, int? versionLength = 0, NumberEncodingEnum? numberEncoding = default(NumberEncodingEnum?), ApplicationTypeEnum? applicationType = default(ApplicationTypeEnum?), int? lexicaNumber = 1, MediaCodeEnum? mediaCode = default(MediaCodeEnum?), MediaSubCodeEnum? mediaSubCode = default(MediaSubCodeEnum?), MediaStructureTypeEnum? mediaStructureType = default(MediaStructureTypeEnum?), string legicSegmentSearchKey = "", int? legicSegmentSearchKeyPosition = 9, int? legicSegmentSearchKeyLength = 4, int? legicSegmentStartPosition = 6, int? legicSegmentLength = 7, int? legicSegmentCrcPosition = 13, LegicSegmentCrcSizeEnum? legicSegmentCrcSize = default(LegicSegmentCrcSizeEnum?), int? legicSegmentCrcOffset = 0, int? lockerLockSegmentOffset = 0, LegicSegmentTypeEnum? legicSegmentType = default(LegicSegmentTypeEnum?))
        {
            
            // to ensure "MediaApplicationDefinitionId" is required (not null)
            if (mediaApplicationDefinitionId == null)
            {
                // Each non-enum argument is checked for null before it is assigned, so passing
                // null explicitly gives the same result as leaving the argument out; for example,
                // new MediaApplicationDefinitionOutput(null) yields MediaApplicationDefinitionId
                // 1. The assignments go through the public setters, so nothing here stops later
                // code from setting null again.
                MediaApplicationDefinitionId = 1;
            }
            else
            {
                // Any non-null value is stored as it is, including 0 or a negative id.
                MediaApplicationDefinitionId = mediaApplicationDefinitionId;
            }
            
            // to ensure "DisplayName" is required (not null)
            if (displayName == null)
            {
                DisplayName = "MediaApplicationDefinition1";
            }
            else
            {
                DisplayName = displayName;
            }
            
            // to ensure "CompanyCode" is required (not null)
            if (companyCode == null)
            {
                // Only null is replaced, so passing an empty string gives the same result as
                // passing null.
                CompanyCode = "";
            }
            else
            {
                CompanyCode = companyCode;
            }
            
            // to ensure "CompanyCodeLength" is required (not null)
            if (companyCodeLength == null)
            {
                CompanyCodeLength = 8;
            }
            else
            {
                CompanyCodeLength = companyCodeLength;
            }
            
            // to ensure "NumberLength" is required (not null)
            if (numberLength == null)
            {
                NumberLength = 6;
            }
            else
            {
                NumberLength = numberLength;
            }
            
            // to ensure "VersionLength" is required (not null)
            if (versionLength == null)
            {
                VersionLength = 0;
            }
            else
            {
                VersionLength = versionLength;
            }
            // The enum arguments have no fallback: they default to null in the signature and are
            // copied straight through, so any enum not given stays null.
            NumberEncoding = numberEncoding;
            this.ApplicationType = applicationType;
            
            // to ensure "LexicaNumber" is required (not null)
            if (lexicaNumber == null)
            {
                LexicaNumber = 1;
            }
            else
            {
                LexicaNumber = lexicaNumber;
            }
            // MediaCode, MediaSubCode and MediaStructureType are copied with no check that they
            // hold named members; a number cast to the enum outside its range would be stored too.
            MediaCode = mediaCode;
            MediaSubCode = mediaSubCode;
            MediaStructureType = mediaStructureType;
            
            // to ensure "LegicSegmentSearchKey" is required (not null)
            if (legicSegmentSearchKey == null)
            {
                // The fallback matches the signature default, so a null key and an omitted key
                // both become "".
                LegicSegmentSearchKey = "";
            }
            else
            {
                LegicSegmentSearchKey = legicSegmentSearchKey;
            }
            
            // to ensure "LegicSegmentSearchKeyPosition" is required (not null)
            if (legicSegmentSearchKeyPosition == null)
            {
                LegicSegmentSearchKeyPosition = 9;
            }
            else
            {
                LegicSegmentSearchKeyPosition = legicSegmentSearchKeyPosition;
            }
            
            // to ensure "LegicSegmentSearchKeyLength" is required (not null)
            if (legicSegmentSearchKeyLength == null)
            {
                LegicSegmentSearchKeyLength = 4;
            }
            else
            {
                LegicSegmentSearchKeyLength = legicSegmentSearchKeyLength;
            }
            
            // to ensure "LegicSegmentStartPosition" is required (not null)
            if (legicSegmentStartPosition == null)
            {
                LegicSegmentStartPosition = 6;
            }
            else
            {
                LegicSegmentStartPosition = legicSegmentStartPosition;
            }
            
            // to ensure "LegicSegmentLength" is required (not null)
            if (legicSegmentLength == null)
            {
                LegicSegmentLength = 7;
            }
            else
            {
                LegicSegmentLength = legicSegmentLength;
            }
            
            // to ensure "LegicSegmentCrcPosition" is required (not null)
            if (legicSegmentCrcPosition == null)
            {
                LegicSegmentCrcPosition = 13;
            }
            else
            {
                LegicSegmentCrcPosition = legicSegmentCrcPosition;
            }
            // Copied without substitution, so null and None stay distinct states.
            LegicSegmentCrcSize = legicSegmentCrcSize;
            
            // to ensure "LegicSegmentCrcOffset" is required (not null)
            if (legicSegmentCrcOffset == null)
            {
                LegicSegmentCrcOffset = 0;
            }
            else
            {
                LegicSegmentCrcOffset = legicSegmentCrcOffset;
            }
            
            // to ensure "LockerLockSegmentOffset" is required (not null)
            if (lockerLockSegmentOffset == null)
            {
                LockerLockSegmentOffset = 0;
            }
            else
            {
                LockerLockSegmentOffset = lockerLockSegmentOffset;
            }
            // No property depends on another, so the order of these assignments does not affect
            // the result.
            LegicSegmentType = legicSegmentType;
        }
        



        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Builds a multi-line, human-readable dump with one property per line in declaration
            // order. It is not JSON and cannot be parsed back into an instance.
            var sb = new StringBuilder();
            sb.Append("class MediaApplicationDefinitionOutput {\n");
            // Append(object) writes nothing for a null nullable, so an unset value shows only as
            // the label followed by the newline.
            sb.Append("  MediaApplicationDefinitionId: ").Append(MediaApplicationDefinitionId).Append("\n");
            sb.Append("  DisplayName: ").Append(DisplayName).Append("\n");
            sb.Append("  CompanyCode: ").Append(CompanyCode).Append("\n");
            sb.Append("  CompanyCodeLength: ").Append(CompanyCodeLength).Append("\n");
            sb.Append("  NumberLength: ").Append(NumberLength).Append("\n");
            sb.Append("  VersionLength: ").Append(VersionLength).Append("\n");
            // Enum values appear here by member name, not by their EnumMember text.
            sb.Append("  NumberEncoding: ").Append(NumberEncoding).Append("\n");
            sb.Append("  ApplicationType: ").Append(ApplicationType).Append("\n");
            sb.Append("  LexicaNumber: ").Append(LexicaNumber).Append("\n");
            sb.Append("  MediaCode: ").Append(MediaCode).Append("\n");
            sb.Append("  MediaSubCode: ").Append(MediaSubCode).Append("\n");
            sb.Append("  MediaStructureType: ").Append(MediaStructureType).Append("\n");
            // Strings are appended raw, without quotes, so an empty key and a null key look
            // identical in this output.
            sb.Append("  LegicSegmentSearchKey: ").Append(LegicSegmentSearchKey).Append("\n");
            sb.Append("  LegicSegmentSearchKeyPosition: ").Append(LegicSegmentSearchKeyPosition).Append("\n");
            sb.Append("  LegicSegmentSearchKeyLength: ").Append(LegicSegmentSearchKeyLength).Append("\n");
            sb.Append("  LegicSegmentStartPosition: ").Append(LegicSegmentStartPosition).Append("\n");
            sb.Append("  LegicSegmentLength: ").Append(LegicSegmentLength).Append("\n");
            sb.Append("  LegicSegmentCrcPosition: ").Append(LegicSegmentCrcPosition).Append("\n");
            // This prints Crc8Bit, while ToJson writes the same value as "crc8Bit".
            sb.Append("  LegicSegmentCrcSize: ").Append(LegicSegmentCrcSize).Append("\n");
            sb.Append("  LegicSegmentCrcOffset: ").Append(LegicSegmentCrcOffset).Append("\n");
            sb.Append("  LockerLockSegmentOffset: ").Append(LockerLockSegmentOffset).Append("\n");
            sb.Append("  LegicSegmentType: ").Append(LegicSegmentType).Append("\n");
            // The closing line ends with a newline too, so the result always ends in "}" followed
            // by a line break.
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Keys follow the DataMember names, and null members are dropped because of
            // EmitDefaultValue=false, while empty strings and zeros are kept. Formatting.Indented
            // adds line breaks and indentation. The method is virtual, so a derived type can
            // replace the JSON form.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast yields null for null and for any unrelated type, and the typed overload
            // then returns false. An instance of a derived type passes the cast and is compared on
            // these properties only.
            return this.Equals(input as MediaApplicationDefinitionOutput);
        }

        /// <summary>
        /// Returns true if MediaApplicationDefinitionOutput instances are equal
        /// </summary>
        /// <param name="input">Instance of MediaApplicationDefinitionOutput to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(MediaApplicationDefinitionOutput input)
        {
            // A null argument is never equal, since this instance itself cannot be null.
            if (input == null)
                return false;

            // Each clause is true when both sides are null or hold equal values. For nullable
            // value types the == branch already settles this; for strings, == and Equals both
            // compare ordinally. Example: DisplayName null on both sides passes on ==, but null
            // against "X" fails both branches, because the second branch requires this side to be
            // non-null. The clauses are joined with &&, so evaluation stops at the first mismatch.
            return 
                (
                    this.MediaApplicationDefinitionId == input.MediaApplicationDefinitionId ||
                    (this.MediaApplicationDefinitionId != null &&
                    this.MediaApplicationDefinitionId.Equals(input.MediaApplicationDefinitionId))
                ) && 
                (
                    this.DisplayName == input.DisplayName ||
                    (this.DisplayName != null &&
                    this.DisplayName.Equals(input.DisplayName))
                ) && 
                (
                    this.CompanyCode == input.CompanyCode ||
                    (this.CompanyCode != null &&
                    this.CompanyCode.Equals(input.CompanyCode))
                ) && 
                (
                    this.CompanyCodeLength == input.CompanyCodeLength ||
                    (this.CompanyCodeLength != null &&
                    this.CompanyCodeLength.Equals(input.CompanyCodeLength))
                ) && 
                (
                    this.NumberLength == input.NumberLength ||
                    (this.NumberLength != null &&
                    this.NumberLength.Equals(input.NumberLength))
                ) && 
                (
                    this.VersionLength == input.VersionLength ||
                    (this.VersionLength != null &&
                    this.VersionLength.Equals(input.VersionLength))
                ) && 
                (
                    this.NumberEncoding == input.NumberEncoding ||
                    (this.NumberEncoding != null &&
                    this.NumberEncoding.Equals(input.NumberEncoding))
                ) && 
                (
                    this.ApplicationType == input.ApplicationType ||
                    (this.ApplicationType != null &&
                    this.ApplicationType.Equals(input.ApplicationType))
                ) && 
                (
                    this.LexicaNumber == input.LexicaNumber ||
                    (this.LexicaNumber != null &&
                    this.LexicaNumber.Equals(input.LexicaNumber))
                ) && 
                (
                    this.MediaCode == input.MediaCode ||
                    (this.MediaCode != null &&
                    this.MediaCode.Equals(input.MediaCode))
                ) && 
                (
                    this.MediaSubCode == input.MediaSubCode ||
                    (this.MediaSubCode != null &&
                    this.MediaSubCode.Equals(input.MediaSubCode))
                ) && 
                (
                    this.MediaStructureType == input.MediaStructureType ||
                    (this.MediaStructureType != null &&
                    this.MediaStructureType.Equals(input.MediaStructureType))
                ) && 
                (
                    this.LegicSegmentSearchKey == input.LegicSegmentSearchKey ||
                    (this.LegicSegmentSearchKey != null &&
                    this.LegicSegmentSearchKey.Equals(input.LegicSegmentSearchKey))
                ) && 
                (
                    this.LegicSegmentSearchKeyPosition == input.LegicSegmentSearchKeyPosition ||
                    (this.LegicSegmentSearchKeyPosition != null &&
                    this.LegicSegmentSearchKeyPosition.Equals(input.LegicSegmentSearchKeyPosition))
                ) && 
                (
                    this.LegicSegmentSearchKeyLength == input.LegicSegmentSearchKeyLength ||
                    (this.LegicSegmentSearchKeyLength != null &&
                    this.LegicSegmentSearchKeyLength.Equals(input.LegicSegmentSearchKeyLength))
                ) && 
                (
                    this.LegicSegmentStartPosition == input.LegicSegmentStartPosition ||
                    (this.LegicSegmentStartPosition != null &&
                    this.LegicSegmentStartPosition.Equals(input.LegicSegmentStartPosition))
                ) && 
                (
                    this.LegicSegmentLength == input.LegicSegmentLength ||
                    (this.LegicSegmentLength != null &&
                    this.LegicSegmentLength.Equals(input.LegicSegmentLength))
                ) && 
                (
                    this.LegicSegmentCrcPosition == input.LegicSegmentCrcPosition ||
                    (this.LegicSegmentCrcPosition != null &&
                    this.LegicSegmentCrcPosition.Equals(input.LegicSegmentCrcPosition))
                ) && 
                (
                    this.LegicSegmentCrcSize == input.LegicSegmentCrcSize ||
                    (this.LegicSegmentCrcSize != null &&
                    this.LegicSegmentCrcSize.Equals(input.LegicSegmentCrcSize))
                ) && 
                (
                    this.LegicSegmentCrcOffset == input.LegicSegmentCrcOffset ||
                    (this.LegicSegmentCrcOffset != null &&
                    this.LegicSegmentCrcOffset.Equals(input.LegicSegmentCrcOffset))
                ) && 
                (
                    this.LockerLockSegmentOffset == input.LockerLockSegmentOffset ||
                    (this.LockerLockSegmentOffset != null &&
                    this.LockerLockSegmentOffset.Equals(input.LockerLockSegmentOffset))
                ) && 
                (
                    this.LegicSegmentType == input.LegicSegmentType ||
                    (this.LegicSegmentType != null &&
                    this.LegicSegmentType.Equals(input.LegicSegmentType))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Without unchecked, a project built with overflow checking would throw
            // OverflowException once the running product exceeds int range. Wrapping changes only
            // the number, not the rule that equal objects get equal hashes.
            unchecked // Overflow is fine, just wrap
            {
                // Start at 41 and, for each non-null property in turn, multiply by 59 and add that
                // property's hash. Worked example: if MediaApplicationDefinitionId = 1 were the
                // only non-null property, the result would be 41 * 59 + 1 = 2420, since an int's
                // hash code is its own value.
                int hashCode = 41;
                // Null properties are skipped rather than mixed in as 0. A null int? therefore
                // leaves the running value untouched, while a 0 still multiplies it by 59, which
                // fits Equals treating null and 0 as unequal.
                if (this.MediaApplicationDefinitionId != null)
                    hashCode = hashCode * 59 + this.MediaApplicationDefinitionId.GetHashCode();
                if (this.DisplayName != null)
                    hashCode = hashCode * 59 + this.DisplayName.GetHashCode();
                if (this.CompanyCode != null)
                    hashCode = hashCode * 59 + this.CompanyCode.GetHashCode();
                if (this.CompanyCodeLength != null)
                    hashCode = hashCode * 59 + this.CompanyCodeLength.GetHashCode();
                if (this.NumberLength != null)
                    hashCode = hashCode * 59 + this.NumberLength.GetHashCode();
                if (this.VersionLength != null)
                    hashCode = hashCode * 59 + this.VersionLength.GetHashCode();
                if (this.NumberEncoding != null)
                    hashCode = hashCode * 59 + this.NumberEncoding.GetHashCode();
                if (this.ApplicationType != null)
                    hashCode = hashCode * 59 + this.ApplicationType.GetHashCode();
                if (this.LexicaNumber != null)
                    hashCode = hashCode * 59 + this.LexicaNumber.GetHashCode();
                if (this.MediaCode != null)
                    hashCode = hashCode * 59 + this.MediaCode.GetHashCode();
                if (this.MediaSubCode != null)
                    hashCode = hashCode * 59 + this.MediaSubCode.GetHashCode();
                if (this.MediaStructureType != null)
                    hashCode = hashCode * 59 + this.MediaStructureType.GetHashCode();
                // String.GetHashCode can differ between processes on runtimes that randomize
                // string hashing, so the combined result must not be stored or sent outside the
                // process.
                if (this.LegicSegmentSearchKey != null)
                    hashCode = hashCode * 59 + this.LegicSegmentSearchKey.GetHashCode();
                if (this.LegicSegmentSearchKeyPosition != null)
                    hashCode = hashCode * 59 + this.LegicSegmentSearchKeyPosition.GetHashCode();
                if (this.LegicSegmentSearchKeyLength != null)
                    hashCode = hashCode * 59 + this.LegicSegmentSearchKeyLength.GetHashCode();
                if (this.LegicSegmentStartPosition != null)
                    hashCode = hashCode * 59 + this.LegicSegmentStartPosition.GetHashCode();
                if (this.LegicSegmentLength != null)
                    hashCode = hashCode * 59 + this.LegicSegmentLength.GetHashCode();
                if (this.LegicSegmentCrcPosition != null)
                    hashCode = hashCode * 59 + this.LegicSegmentCrcPosition.GetHashCode();
                if (this.LegicSegmentCrcSize != null)
                    hashCode = hashCode * 59 + this.LegicSegmentCrcSize.GetHashCode();
                if (this.LegicSegmentCrcOffset != null)
                    hashCode = hashCode * 59 + this.LegicSegmentCrcOffset.GetHashCode();
                if (this.LockerLockSegmentOffset != null)
                    hashCode = hashCode * 59 + this.LockerLockSegmentOffset.GetHashCode();
                // Every property has a public setter, so the hash changes whenever any property
                // changes. An instance must not be modified while it is a key in a dictionary or
                // an element of a hash set.
                if (this.LegicSegmentType != null)
                    hashCode = hashCode * 59 + this.LegicSegmentType.GetHashCode();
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
            // An iterator whose body is only yield break returns an empty sequence, so validation
            // through IValidatableObject reports no errors for any property values. Because it is
            // an explicit interface implementation, it can be called only through an
            // IValidatableObject reference.
            yield break;
        }
    }
}
