using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Gets or Sets SubstationTypes
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum SubstationTypes
    {
        /// <summary>
        /// Enum None for value: None
        /// </summary>
        [EnumMember(Value = "None")]
        None = 1,

        /// <summary>
        /// Enum AM4X for value: AM4X
        /// </summary>
        [EnumMember(Value = "AM4X")]
        AM4X = 2,

        /// <summary>
        /// Enum AM8X for value: AM8X
        /// </summary>
        [EnumMember(Value = "AM8X")]
        AM8X = 3,

        /// <summary>
        /// Enum AMCx for value: AMCx
        /// </summary>
        [EnumMember(Value = "AMCx")]
        AMCx = 4,

        /// <summary>
        /// Enum AMCxE for value: AMCxE
        /// </summary>
        [EnumMember(Value = "AMCxE")]
        AMCxE = 5,

        /// <summary>
        /// Enum AML for value: AML
        /// </summary>
        [EnumMember(Value = "AML")]
        AML = 6,

        /// <summary>
        /// Enum AMLON for value: AMLON
        /// </summary>
        [EnumMember(Value = "AMLON")]
        AMLON = 7,

        /// <summary>
        /// Enum AMM for value: AMM
        /// </summary>
        [EnumMember(Value = "AMM")]
        AMM = 8,

        /// <summary>
        /// Enum AMSCL for value: AMSCL
        /// </summary>
        [EnumMember(Value = "AMSCL")]
        AMSCL = 9,

        /// <summary>
        /// Enum AMSCM for value: AMSCM
        /// </summary>
        [EnumMember(Value = "AMSCM")]
        AMSCM = 10,

        /// <summary>
        /// Enum AMSDL for value: AMSDL
        /// </summary>
        [EnumMember(Value = "AMSDL")]
        AMSDL = 11,

        /// <summary>
        /// Enum AMSDM for value: AMSDM
        /// </summary>
        [EnumMember(Value = "AMSDM")]
        AMSDM = 12,

        /// <summary>
        /// Enum AMEWUL for value: AMEWUL
        /// </summary>
        [EnumMember(Value = "AMEWUL")]
        AMEWUL = 13,

        /// <summary>
        /// Enum AMEWUM for value: AMEWUM
        /// </summary>
        [EnumMember(Value = "AMEWUM")]
        AMEWUM = 14,

        /// <summary>
        /// Enum ATM4X for value: ATM4X
        /// </summary>
        [EnumMember(Value = "ATM4X")]
        ATM4X = 15,

        /// <summary>
        /// Enum ATM8X for value: ATM8X
        /// </summary>
        [EnumMember(Value = "ATM8X")]
        ATM8X = 16,

        /// <summary>
        /// Enum BD500A for value: BD500A
        /// </summary>
        [EnumMember(Value = "BD500A")]
        BD500A = 17,

        /// <summary>
        /// Enum BD500N for value: BD500N
        /// </summary>
        [EnumMember(Value = "BD500N")]
        BD500N = 18,

        /// <summary>
        /// Enum BD9220 for value: BD9220
        /// </summary>
        [EnumMember(Value = "BD9220")]
        BD9220 = 19,

        /// <summary>
        /// Enum BD9240 for value: BD9240
        /// </summary>
        [EnumMember(Value = "BD9240")]
        BD9240 = 20,

        /// <summary>
        /// Enum BD9260 for value: BD9260
        /// </summary>
        [EnumMember(Value = "BD9260")]
        BD9260 = 21,

        /// <summary>
        /// Enum BD9320 for value: BD9320
        /// </summary>
        [EnumMember(Value = "BD9320")]
        BD9320 = 22,

        /// <summary>
        /// Enum BD9340 for value: BD9340
        /// </summary>
        [EnumMember(Value = "BD9340")]
        BD9340 = 23,

        /// <summary>
        /// Enum BD9360 for value: BD9360
        /// </summary>
        [EnumMember(Value = "BD9360")]
        BD9360 = 24,

        /// <summary>
        /// Enum BD9360SAP for value: BD9360SAP
        /// </summary>
        [EnumMember(Value = "BD9360SAP")]
        BD9360SAP = 25,

        /// <summary>
        /// Enum BD9520 for value: BD9520
        /// </summary>
        [EnumMember(Value = "BD9520")]
        BD9520 = 26,

        /// <summary>
        /// Enum BD9540 for value: BD9540
        /// </summary>
        [EnumMember(Value = "BD9540")]
        BD9540 = 27,

        /// <summary>
        /// Enum BD9560 for value: BD9560
        /// </summary>
        [EnumMember(Value = "BD9560")]
        BD9560 = 28,

        /// <summary>
        /// Enum BDN9290 for value: BDN9290
        /// </summary>
        [EnumMember(Value = "BDN9290")]
        BDN9290 = 29,

        /// <summary>
        /// Enum AC309200L for value: AC309200L
        /// </summary>
        [EnumMember(Value = "AC309200L")]
        AC309200L = 30,

        /// <summary>
        /// Enum AC309200M for value: AC309200M
        /// </summary>
        [EnumMember(Value = "AC309200M")]
        AC309200M = 31,

        /// <summary>
        /// Enum BEDANET9340 for value: BEDANET9340
        /// </summary>
        [EnumMember(Value = "BEDANET9340")]
        BEDANET9340 = 32,

        /// <summary>
        /// Enum BEDANET9360 for value: BEDANET9360
        /// </summary>
        [EnumMember(Value = "BEDANET9360")]
        BEDANET9360 = 33,

        /// <summary>
        /// Enum BEDANET9380 for value: BEDANET9380
        /// </summary>
        [EnumMember(Value = "BEDANET9380")]
        BEDANET9380 = 34,

        /// <summary>
        /// Enum BIOC9XXX for value: BIOC_9XXX
        /// </summary>
        [EnumMember(Value = "BIOC_9XXX")]
        BIOC9XXX = 35,

        /// <summary>
        /// Enum BN9320 for value: BN9320
        /// </summary>
        [EnumMember(Value = "BN9320")]
        BN9320 = 36,

        /// <summary>
        /// Enum BN9340 for value: BN9340
        /// </summary>
        [EnumMember(Value = "BN9340")]
        BN9340 = 37,

        /// <summary>
        /// Enum BN9360 for value: BN9360
        /// </summary>
        [EnumMember(Value = "BN9360")]
        BN9360 = 38,

        /// <summary>
        /// Enum BT920 for value: BT920
        /// </summary>
        [EnumMember(Value = "BT920")]
        BT920 = 39,

        /// <summary>
        /// Enum BT930 for value: BT930
        /// </summary>
        [EnumMember(Value = "BT930")]
        BT930 = 40,

        /// <summary>
        /// Enum BT950 for value: BT950
        /// </summary>
        [EnumMember(Value = "BT950")]
        BT950 = 41,

        /// <summary>
        /// Enum BW9300LEA for value: BW9300LEA
        /// </summary>
        [EnumMember(Value = "BW9300LEA")]
        BW9300LEA = 42,

        /// <summary>
        /// Enum BW9300MID for value: BW9300MID
        /// </summary>
        [EnumMember(Value = "BW9300MID")]
        BW9300MID = 43,

        /// <summary>
        /// Enum BW9600LEA for value: BW9600LEA
        /// </summary>
        [EnumMember(Value = "BW9600LEA")]
        BW9600LEA = 44,

        /// <summary>
        /// Enum BW9600MID for value: BW9600MID
        /// </summary>
        [EnumMember(Value = "BW9600MID")]
        BW9600MID = 45,

        /// <summary>
        /// Enum BW9605LEA for value: BW9605LEA
        /// </summary>
        [EnumMember(Value = "BW9605LEA")]
        BW9605LEA = 46,

        /// <summary>
        /// Enum BW9605MID for value: BW9605MID
        /// </summary>
        [EnumMember(Value = "BW9605MID")]
        BW9605MID = 47,

        /// <summary>
        /// Enum BW9700LEA for value: BW9700LEA
        /// </summary>
        [EnumMember(Value = "BW9700LEA")]
        BW9700LEA = 48,

        /// <summary>
        /// Enum BW9700MID for value: BW9700MID
        /// </summary>
        [EnumMember(Value = "BW9700MID")]
        BW9700MID = 49,

        /// <summary>
        /// Enum LM00 for value: LM00
        /// </summary>
        [EnumMember(Value = "LM00")]
        LM00 = 50,

        /// <summary>
        /// Enum LM2X for value: LM2X
        /// </summary>
        [EnumMember(Value = "LM2X")]
        LM2X = 51,

        /// <summary>
        /// Enum WGW9040 for value: WGW9040
        /// </summary>
        [EnumMember(Value = "WGW9040")]
        WGW9040 = 52,

        /// <summary>
        /// Enum WGW9040K7 for value: WGW9040K7
        /// </summary>
        [EnumMember(Value = "WGW9040K7")]
        WGW9040K7 = 53,

        /// <summary>
        /// Enum IDML for value: iDML
        /// </summary>
        [EnumMember(Value = "iDML")]
        IDML = 54,

        /// <summary>
        /// Enum IDML2 for value: iDML2
        /// </summary>
        [EnumMember(Value = "iDML2")]
        IDML2 = 55
    }
}
