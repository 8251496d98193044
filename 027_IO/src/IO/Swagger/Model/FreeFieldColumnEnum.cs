using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Defines FreeFieldColumnEnum
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum FreeFieldColumnEnum 
    {
        /// <summary>
        /// Enum Text1 for Text1
        /// </summary>
        [EnumMember(Value = "Text1")]
        Text1 = 1,
        /// <summary>
        /// Enum Text2 for Text2
        /// </summary>
        [EnumMember(Value = "Text2")]
        Text2 = 2,
        /// <summary>
        /// Enum Text3 for Text3
        /// </summary>
        [EnumMember(Value = "Text3")]
        Text3 = 3,
        /// <summary>
        /// Enum Text4 for Text4
        /// </summary>
        [EnumMember(Value = "Text4")]
        Text4 = 4,
        /// <summary>
        /// Enum Text5 for Text5
        /// </summary>
        [EnumMember(Value = "Text5")]
        Text5 = 5,
        /// <summary>
        /// Enum Text6 for Text6
        /// </summary>
        [EnumMember(Value = "Text6")]
        Text6 = 6,
        /// <summary>
        /// Enum Text7 for Text7
        /// </summary>
        [EnumMember(Value = "Text7")]
        Text7 = 7,
        /// <summary>
        /// Enum Text8 for Text8
        /// </summary>
        [EnumMember(Value = "Text8")]
        Text8 = 8,
        /// <summary>
        /// Enum Text9 for Text9
        /// </summary>
        [EnumMember(Value = "Text9")]
        Text9 = 9,
        /// <summary>
        /// Enum Text10 for Text10
        /// </summary>
        [EnumMember(Value = "Text10")]
        Text10 = 10,
        /// <summary>
        /// Enum Text11 for Text11
        /// </summary>
        [EnumMember(Value = "Text11")]
        Text11 = 11,
        /// <summary>
        /// Enum Text12 for Text12
        /// </summary>
        [EnumMember(Value = "Text12")]
        Text12 = 12,
        /// <summary>
        /// Enum Text13 for Text13
        /// </summary>
        [EnumMember(Value = "Text13")]
        Text13 = 13,
        /// <summary>
        /// Enum Text14 for Text14
        /// </summary>
        [EnumMember(Value = "Text14")]
        Text14 = 14,
        /// <summary>
        /// Enum Text15 for Text15
        /// </summary>
        [EnumMember(Value = "Text15")]
        Text15 = 15,
        /// <summary>
        /// Enum Text16 for Text16
        /// </summary>
        [EnumMember(Value = "Text16")]
        Text16 = 16,
        /// <summary>
        /// Enum Text17 for Text17
        /// </summary>
        [EnumMember(Value = "Text17")]
        Text17 = 17,
        /// <summary>
        /// Enum Text18 for Text18
        /// </summary>
        [EnumMember(Value = "Text18")]
        Text18 = 18,
        /// <summary>
        /// Enum Text19 for Text19
        /// </summary>
        [EnumMember(Value = "Text19")]
        Text19 = 19,
        /// <summary>
        /// Enum Text20 for Text20
        /// </summary>
        [EnumMember(Value = "Text20")]
        Text20 = 20,
        /// <summary>
        /// Enum Text21 for Text21
        /// </summary>
        [EnumMember(Value = "Text21")]
        Text21 = 21,
        /// <summary>
        /// Enum Text22 for Text22
        /// </summary>
        [EnumMember(Value = "Text22")]
        Text22 = 22,
        /// <summary>
        /// Enum Text23 for Text23
        /// </summary>
        [EnumMember(Value = "Text23")]
        Text23 = 23,
        /// <summary>
        /// Enum Text24 for Text24
        /// </summary>
        [EnumMember(Value = "Text24")]
        Text24 = 24,
        /// <summary>
        /// Enum Text25 for Text25
        /// </summary>
        [EnumMember(Value = "Text25")]
        Text25 = 25,
        /// <summary>
        /// Enum Text26 for Text26
        /// </summary>
        [EnumMember(Value = "Text26")]
        Text26 = 26,
        /// <summary>
        /// Enum Text27 for Text27
        /// </summary>
        [EnumMember(Value = "Text27")]
        Text27 = 27,
        /// <summary>
        /// Enum Text28 for Text28
        /// </summary>
        [EnumMember(Value = "Text28")]
        Text28 = 28,
        /// <summary>
        /// Enum Text29 for Text29
        /// </summary>
        [EnumMember(Value = "Text29")]
        Text29 = 29,
        /// <summary>
        /// Enum Text30 for Text30
        /// </summary>
        [EnumMember(Value = "Text30")]
        Text30 = 30,
        /// <summary>
        /// Enum Text31 for Text31
        /// </summary>
        [EnumMember(Value = "Text31")]
        Text31 = 31,
        /// <summary>
        /// Enum Text32 for Text32
        /// </summary>
        [EnumMember(Value = "Text32")]
        Text32 = 32,
        /// <summary>
        /// Enum Text33 for Text33
        /// </summary>
        [EnumMember(Value = "Text33")]
        Text33 = 33,
        /// <summary>
        /// Enum Text34 for Text34
        /// </summary>
        [EnumMember(Value = "Text34")]
        Text34 = 34,
        /// <summary>
        /// Enum Text35 for Text35
        /// </summary>
        [EnumMember(Value = "Text35")]
        Text35 = 35,
        /// <summary>
        /// Enum Text36 for Text36
        /// </summary>
        [EnumMember(Value = "Text36")]
        Text36 = 36,
        /// <summary>
        /// Enum Text37 for Text37
        /// </summary>
        [EnumMember(Value = "Text37")]
        Text37 = 37,
        /// <summary>
        /// Enum Text38 for Text38
        /// </summary>
        [EnumMember(Value = "Text38")]
        Text38 = 38,
        /// <summary>
        /// Enum Text39 for Text39
        /// </summary>
        [EnumMember(Value = "Text39")]
        Text39 = 39,
        /// <summary>
        /// Enum Text40 for Text40
        /// </summary>
        [EnumMember(Value = "Text40")]
        Text40 = 40,
        /// <summary>
        /// Enum Text41 for Text41
        /// </summary>
        [EnumMember(Value = "Text41")]
        Text41 = 41,
        /// <summary>
        /// Enum Text42 for Text42
        /// </summary>
        [EnumMember(Value = "Text42")]
        Text42 = 42,
        /// <summary>
        /// Enum Text43 for Text43
        /// </summary>
        [EnumMember(Value = "Text43")]
        Text43 = 43,
        /// <summary>
        /// Enum Text44 for Text44
        /// </summary>
        [EnumMember(Value = "Text44")]
        Text44 = 44,
        /// <summary>
        /// Enum Text45 for Text45
        /// </summary>
        [EnumMember(Value = "Text45")]
        Text45 = 45,
        /// <summary>
        /// Enum Text46 for Text46
        /// </summary>
        [EnumMember(Value = "Text46")]
        Text46 = 46,
        /// <summary>
        /// Enum Text47 for Text47
        /// </summary>
        [EnumMember(Value = "Text47")]
        Text47 = 47,
        /// <summary>
        /// Enum Text48 for Text48
        /// </summary>
        [EnumMember(Value = "Text48")]
        Text48 = 48,
        /// <summary>
        /// Enum Text49 for Text49
        /// </summary>
        [EnumMember(Value = "Text49")]
        Text49 = 49,
        /// <summary>
        /// Enum Text50 for Text50
        /// </summary>
        [EnumMember(Value = "Text50")]
        Text50 = 50,
        /// <summary>
        /// Enum Number1 for Number1
        /// </summary>
        [EnumMember(Value = "Number1")]
        Number1 = 51,
        /// <summary>
        /// Enum Number2 for Number2
        /// </summary>
        [EnumMember(Value = "Number2")]
        Number2 = 52,
        /// <summary>
        /// Enum Number3 for Number3
        /// </summary>
        [EnumMember(Value = "Number3")]
        Number3 = 53,
        /// <summary>
        /// Enum Number4 for Number4
        /// </summary>
        [EnumMember(Value = "Number4")]
        Number4 = 54,
        /// <summary>
        /// Enum Number5 for Number5
        /// </summary>
        [EnumMember(Value = "Number5")]
        Number5 = 55,
        /// <summary>
        /// Enum Number6 for Number6
        /// </summary>
        [EnumMember(Value = "Number6")]
        Number6 = 56,
        /// <summary>
        /// Enum Number7 for Number7
        /// </summary>
        [EnumMember(Value = "Number7")]
        Number7 = 57,
        /// <summary>
        /// Enum Number8 for Number8
        /// </summary>
        [EnumMember(Value = "Number8")]
        Number8 = 58,
        /// <summary>
        /// Enum Number9 for Number9
        /// </summary>
        [EnumMember(Value = "Number9")]
        Number9 = 59,
        /// <summary>
        /// Enum Number10 for Number10
        /// </summary>
        [EnumMember(Value = "Number10")]
        Number10 = 60,
        /// <summary>
        /// Enum Number11 for Number11
        /// </summary>
        [EnumMember(Value = "Number11")]
        Number11 = 61,
        /// <summary>
        /// Enum Number12 for Number12
        /// </summary>
        [EnumMember(Value = "Number12")]
        Number12 = 62,
        /// <summary>
        /// Enum Number13 for Number13
        /// </summary>
        [EnumMember(Value = "Number13")]
        Number13 = 63,
        /// <summary>
        /// Enum Number14 for Number14
        /// </summary>
        [EnumMember(Value = "Number14")]
        Number14 = 64,
        /// <summary>
        /// Enum Number15 for Number15
        /// </summary>
        [EnumMember(Value = "Number15")]
        Number15 = 65,
        /// <summary>
        /// Enum Number16 for Number16
        /// </summary>
        [EnumMember(Value = "Number16")]
        Number16 = 66,
        /// <summary>
        /// Enum Number17 for Number17
        /// </summary>
        [EnumMember(Value = "Number17")]
        Number17 = 67,
        /// <summary>
        /// Enum Number18 for Number18
        /// </summary>
        [EnumMember(Value = "Number18")]
        Number18 = 68,
        /// <summary>
        /// Enum Number19 for Number19
        /// </summary>
        [EnumMember(Value = "Number19")]
        Number19 = 69,
        /// <summary>
        /// Enum Number20 for Number20
        /// </summary>
        [EnumMember(Value = "Number20")]
        Number20 = 70,
        /// <summary>
        /// Enum Number21 for Number21
        /// </summary>
        [EnumMember(Value = "Number21")]
        Number21 = 71,
        /// <summary>
        /// Enum Number22 for Number22
        /// </summary>
        [EnumMember(Value = "Number22")]
        Number22 = 72,
        /// <summary>
        /// Enum Number23 for Number23
        /// </summary>
        [EnumMember(Value = "Number23")]
        Number23 = 73,
        /// <summary>
        /// Enum Number24 for Number24
        /// </summary>
        [EnumMember(Value = "Number24")]
        Number24 = 74,
        /// <summary>
        /// Enum Number25 for Number25
        /// </summary>
        [EnumMember(Value = "Number25")]
        Number25 = 75,
        /// <summary>
        /// Enum Number26 for Number26
        /// </summary>
        [EnumMember(Value = "Number26")]
        Number26 = 76,
        /// <summary>
        /// Enum Number27 for Number27
        /// </summary>
        [EnumMember(Value = "Number27")]
        Number27 = 77,
        /// <summary>
        /// Enum Number28 for Number28
        /// </summary>
        [EnumMember(Value = "Number28")]
        Number28 = 78,
        /// <summary>
        /// Enum Number29 for Number29
        /// </summary>
        [EnumMember(Value = "Number29")]
        Number29 = 79,
        /// <summary>
        /// Enum Number30 for Number30
        /// </summary>
        [EnumMember(Value = "Number30")]
        Number30 = 80,
        /// <summary>
        /// Enum Number31 for Number31
        /// </summary>
        [EnumMember(Value = "Number31")]
        Number31 = 81,
        /// <summary>
        /// Enum Number32 for Number32
        /// </summary>
        [EnumMember(Value = "Number32")]
        Number32 = 82,
        /// <summary>
        /// Enum Number33 for Number33
        /// </summary>
        [EnumMember(Value = "Number33")]
        Number33 = 83,
        /// <summary>
        /// Enum Number34 for Number34
        /// </summary>
        [EnumMember(Value = "Number34")]
        Number34 = 84,
        /// <summary>
        /// Enum Number35 for Number35
        /// </summary>
        [EnumMember(Value = "Number35")]
        Number35 = 85,
        /// <summary>
        /// Enum Number36 for Number36
        /// </summary>
        [EnumMember(Value = "Number36")]
        Number36 = 86,
        /// <summary>
        /// Enum Number37 for Number37
        /// </summary>
        [EnumMember(Value = "Number37")]
        Number37 = 87,
        /// <summary>
        /// Enum Number38 for Number38
        /// </summary>
        [EnumMember(Value = "Number38")]
        Number38 = 88,
        /// <summary>
        /// Enum Number39 for Number39
        /// </summary>
        [EnumMember(Value = "Number39")]
        Number39 = 89,
        /// <summary>
        /// Enum Number40 for Number40
        /// </summary>
        [EnumMember(Value = "Number40")]
        Number40 = 90,
        /// <summary>
        /// Enum Number41 for Number41
        /// </summary>
        [EnumMember(Value = "Number41")]
        Number41 = 91,
        /// <summary>
        /// Enum Number42 for Number42
        /// </summary>
        [EnumMember(Value = "Number42")]
        Number42 = 92,
        /// <summary>
        /// Enum Number43 for Number43
        /// </summary>
        [EnumMember(Value = "Number43")]
        Number43 = 93,
        /// <summary>
        /// Enum Number44 for Number44
        /// </summary>
        [EnumMember(Value = "Number44")]
        Number44 = 94,
        /// <summary>
        /// Enum Number45 for Number45
        /// </summary>
        [EnumMember(Value = "Number45")]
        Number45 = 95,
        /// <summary>
        /// Enum Number46 for Number46
        /// </summary>
        [EnumMember(Value = "Number46")]
        Number46 = 96,
        /// <summary>
        /// Enum Number47 for Number47
        /// </summary>
        [EnumMember(Value = "Number47")]
        Number47 = 97,
        /// <summary>
        /// Enum Number48 for Number48
        /// </summary>
        [EnumMember(Value = "Number48")]
        Number48 = 98,
        /// <summary>
        /// Enum Number49 for Number49
        /// </summary>
        [EnumMember(Value = "Number49")]
        Number49 = 99,
        /// <summary>
        /// Enum Number50 for Number50
        /// </summary>
        [EnumMember(Value = "Number50")]
        Number50 = 100,
        /// <summary>
        /// Enum Date1 for Date1
        /// </summary>
        [EnumMember(Value = "Date1")]
        Date1 = 101,
        /// <summary>
        /// Enum Date2 for Date2
        /// </summary>
        [EnumMember(Value = "Date2")]
        Date2 = 102,
        /// <summary>
        /// Enum Date3 for Date3
        /// </summary>
        [EnumMember(Value = "Date3")]
        Date3 = 103,
        /// <summary>
        /// Enum Date4 for Date4
        /// </summary>
        [EnumMember(Value = "Date4")]
        Date4 = 104,
        /// <summary>
        /// Enum Date5 for Date5
        /// </summary>
        [EnumMember(Value = "Date5")]
        Date5 = 105,
        /// <summary>
        /// Enum Date6 for Date6
        /// </summary>
        [EnumMember(Value = "Date6")]
        Date6 = 106,
        /// <summary>
        /// Enum Date7 for Date7
        /// </summary>
        [EnumMember(Value = "Date7")]
        Date7 = 107,
        /// <summary>
        /// Enum Date8 for Date8
        /// </summary>
        [EnumMember(Value = "Date8")]
        Date8 = 108,
        /// <summary>
        /// Enum Date9 for Date9
        /// </summary>
        [EnumMember(Value = "Date9")]
        Date9 = 109,
        /// <summary>
        /// Enum Date10 for Date10
        /// </summary>
        [EnumMember(Value = "Date10")]
        Date10 = 110,
        /// <summary>
        /// Enum Date11 for Date11
        /// </summary>
        [EnumMember(Value = "Date11")]
        Date11 = 111,
        /// <summary>
        /// Enum Date12 for Date12
        /// </summary>
        [EnumMember(Value = "Date12")]
        Date12 = 112,
        /// <summary>
        /// Enum Date13 for Date13
        /// </summary>
        [EnumMember(Value = "Date13")]
        Date13 = 113,
        /// <summary>
        /// Enum Date14 for Date14
        /// </summary>
        [EnumMember(Value = "Date14")]
        Date14 = 114,
        /// <summary>
        /// Enum Date15 for Date15
        /// </summary>
        [EnumMember(Value = "Date15")]
        Date15 = 115,
        /// <summary>
        /// Enum Date16 for Date16
        /// </summary>
        [EnumMember(Value = "Date16")]
        Date16 = 116,
        /// <summary>
        /// Enum Date17 for Date17
        /// </summary>
        [EnumMember(Value = "Date17")]
        Date17 = 117,
        /// <summary>
        /// Enum Date18 for Date18
        /// </summary>
        [EnumMember(Value = "Date18")]
        Date18 = 118,
        /// <summary>
        /// Enum Date19 for Date19
        /// </summary>
        [EnumMember(Value = "Date19")]
        Date19 = 119,
        /// <summary>
        /// Enum Date20 for Date20
        /// </summary>
        [EnumMember(Value = "Date20")]
        Date20 = 120,
        /// <summary>
        /// Enum Date21 for Date21
        /// </summary>
        [EnumMember(Value = "Date21")]
        Date21 = 121,
        /// <summary>
        /// Enum Date22 for Date22
        /// </summary>
        [EnumMember(Value = "Date22")]
        Date22 = 122,
        /// <summary>
        /// Enum Date23 for Date23
        /// </summary>
        [EnumMember(Value = "Date23")]
        Date23 = 123,
        /// <summary>
        /// Enum Date24 for Date24
        /// </summary>
        [EnumMember(Value = "Date24")]
        Date24 = 124,
        /// <summary>
        /// Enum Date25 for Date25
        /// </summary>
        [EnumMember(Value = "Date25")]
        Date25 = 125,
        /// <summary>
        /// Enum Date26 for Date26
        /// </summary>
        [EnumMember(Value = "Date26")]
        Date26 = 126,
        /// <summary>
        /// Enum Date27 for Date27
        /// </summary>
        [EnumMember(Value = "Date27")]
        Date27 = 127,
        /// <summary>
        /// Enum Date28 for Date28
        /// </summary>
        [EnumMember(Value = "Date28")]
        Date28 = 128,
        /// <summary>
        /// Enum Date29 for Date29
        /// </summary>
        [EnumMember(Value = "Date29")]
        Date29 = 129,
        /// <summary>
        /// Enum Date30 for Date30
        /// </summary>
        [EnumMember(Value = "Date30")]
        Date30 = 130,
        /// <summary>
        /// Enum Date31 for Date31
        /// </summary>
        [EnumMember(Value = "Date31")]
        Date31 = 131,
        /// <summary>
        /// Enum Date32 for Date32
        /// </summary>
        [EnumMember(Value = "Date32")]
        Date32 = 132,
        /// <summary>
        /// Enum Date33 for Date33
        /// </summary>
        [EnumMember(Value = "Date33")]
        Date33 = 133,
        /// <summary>
        /// Enum Date34 for Date34
        /// </summary>
        [EnumMember(Value = "Date34")]
        Date34 = 134,
        /// <summary>
        /// Enum Date35 for Date35
        /// </summary>
        [EnumMember(Value = "Date35")]
        Date35 = 135,
        /// <summary>
        /// Enum Date36 for Date36
        /// </summary>
        [EnumMember(Value = "Date36")]
        Date36 = 136,
        /// <summary>
        /// Enum Date37 for Date37
        /// </summary>
        [EnumMember(Value = "Date37")]
        Date37 = 137,
        /// <summary>
        /// Enum Date38 for Date38
        /// </summary>
        [EnumMember(Value = "Date38")]
        Date38 = 138,
        /// <summary>
        /// Enum Date39 for Date39
        /// </summary>
        [EnumMember(Value = "Date39")]
        Date39 = 139,
        /// <summary>
        /// Enum Date40 for Date40
        /// </summary>
        [EnumMember(Value = "Date40")]
        Date40 = 140,
        /// <summary>
        /// Enum Date41 for Date41
        /// </summary>
        [EnumMember(Value = "Date41")]
        Date41 = 141,
        /// <summary>
        /// Enum Date42 for Date42
        /// </summary>
        [EnumMember(Value = "Date42")]
        Date42 = 142,
        /// <summary>
        /// Enum Date43 for Date43
        /// </summary>
        [EnumMember(Value = "Date43")]
        Date43 = 143,
        /// <summary>
        /// Enum Date44 for Date44
        /// </summary>
        [EnumMember(Value = "Date44")]
        Date44 = 144,
        /// <summary>
        /// Enum Date45 for Date45
        /// </summary>
        [EnumMember(Value = "Date45")]
        Date45 = 145,
        /// <summary>
        /// Enum Date46 for Date46
        /// </summary>
        [EnumMember(Value = "Date46")]
        Date46 = 146,
        /// <summary>
        /// Enum Date47 for Date47
        /// </summary>
        [EnumMember(Value = "Date47")]
        Date47 = 147,
        /// <summary>
        /// Enum Date48 for Date48
        /// </summary>
        [EnumMember(Value = "Date48")]
        Date48 = 148,
        /// <summary>
        /// Enum Date49 for Date49
        /// </summary>
        [EnumMember(Value = "Date49")]
        Date49 = 149,
        /// <summary>
        /// Enum Date50 for Date50
        /// </summary>
        [EnumMember(Value = "Date50")]
        Date50 = 150,
        /// <summary>
        /// Enum Bool1 for Bool1
        /// </summary>
        [EnumMember(Value = "Bool1")]
        Bool1 = 151,
        /// <summary>
        /// Enum Bool2 for Bool2
        /// </summary>
        [EnumMember(Value = "Bool2")]
        Bool2 = 152,
        /// <summary>
        /// Enum Bool3 for Bool3
        /// </summary>
        [EnumMember(Value = "Bool3")]
        Bool3 = 153,
        /// <summary>
        /// Enum Bool4 for Bool4
        /// </summary>
        [EnumMember(Value = "Bool4")]
        Bool4 = 154,
        /// <summary>
        /// Enum Bool5 for Bool5
        /// </summary>
        [EnumMember(Value = "Bool5")]
        Bool5 = 155,
        /// <summary>
        /// Enum Bool6 for Bool6
        /// </summary>
        [EnumMember(Value = "Bool6")]
        Bool6 = 156,
        /// <summary>
        /// Enum Bool7 for Bool7
        /// </summary>
        [EnumMember(Value = "Bool7")]
        Bool7 = 157,
        /// <summary>
        /// Enum Bool8 for Bool8
        /// </summary>
        [EnumMember(Value = "Bool8")]
        Bool8 = 158,
        /// <summary>
        /// Enum Bool9 for Bool9
        /// </summary>
        [EnumMember(Value = "Bool9")]
        Bool9 = 159,
        /// <summary>
        /// Enum Bool10 for Bool10
        /// </summary>
        [EnumMember(Value = "Bool10")]
        Bool10 = 160,
        /// <summary>
        /// Enum Bool11 for Bool11
        /// </summary>
        [EnumMember(Value = "Bool11")]
        Bool11 = 161,
        /// <summary>
        /// Enum Bool12 for Bool12
        /// </summary>
        [EnumMember(Value = "Bool12")]
        Bool12 = 162,
        /// <summary>
        /// Enum Bool13 for Bool13
        /// </summary>
        [EnumMember(Value = "Bool13")]
        Bool13 = 163,
        /// <summary>
        /// Enum Bool14 for Bool14
        /// </summary>
        [EnumMember(Value = "Bool14")]
        Bool14 = 164,
        /// <summary>
        /// Enum Bool15 for Bool15
        /// </summary>
        [EnumMember(Value = "Bool15")]
        Bool15 = 165,
        /// <summary>
        /// Enum Bool16 for Bool16
        /// </summary>
        [EnumMember(Value = "Bool16")]
        Bool16 = 166,
        /// <summary>
        /// Enum Bool17 for Bool17
        /// </summary>
        [EnumMember(Value = "Bool17")]
        Bool17 = 167,
        /// <summary>
        /// Enum Bool18 for Bool18
        /// </summary>
        [EnumMember(Value = "Bool18")]
        Bool18 = 168,
        /// <summary>
        /// Enum Bool19 for Bool19
        /// </summary>
        [EnumMember(Value = "Bool19")]
        Bool19 = 169,
        /// <summary>
        /// Enum Bool20 for Bool20
        /// </summary>
        [EnumMember(Value = "Bool20")]
        Bool20 = 170,
        /// <summary>
        /// Enum Bool21 for Bool21
        /// </summary>
        [EnumMember(Value = "Bool21")]
        Bool21 = 171,
        /// <summary>
        /// Enum Bool22 for Bool22
        /// </summary>
        [EnumMember(Value = "Bool22")]
        Bool22 = 172,
        /// <summary>
        /// Enum Bool23 for Bool23
        /// </summary>
        [EnumMember(Value = "Bool23")]
        Bool23 = 173,
        /// <summary>
        /// Enum Bool24 for Bool24
        /// </summary>
        [EnumMember(Value = "Bool24")]
        Bool24 = 174,
        /// <summary>
        /// Enum Bool25 for Bool25
        /// </summary>
        [EnumMember(Value = "Bool25")]
        Bool25 = 175,
        /// <summary>
        /// Enum Bool26 for Bool26
        /// </summary>
        [EnumMember(Value = "Bool26")]
        Bool26 = 176,
        /// <summary>
        /// Enum Bool27 for Bool27
        /// </summary>
        [EnumMember(Value = "Bool27")]
        Bool27 = 177,
        /// <summary>
        /// Enum Bool28 for Bool28
        /// </summary>
        [EnumMember(Value = "Bool28")]
        Bool28 = 178,
        /// <summary>
        /// Enum Bool29 for Bool29
        /// </summary>
        [EnumMember(Value = "Bool29")]
        Bool29 = 179,
        /// <summary>
        /// Enum Bool30 for Bool30
        /// </summary>
        [EnumMember(Value = "Bool30")]
        Bool30 = 180,
        /// <summary>
        /// Enum Bool31 for Bool31
        /// </summary>
        [EnumMember(Value = "Bool31")]
        Bool31 = 181,
        /// <summary>
        /// Enum Bool32 for Bool32
        /// </summary>
        [EnumMember(Value = "Bool32")]
        Bool32 = 182,
        /// <summary>
        /// Enum Bool33 for Bool33
        /// </summary>
        [EnumMember(Value = "Bool33")]
        Bool33 = 183,
        /// <summary>
        /// Enum Bool34 for Bool34
        /// </summary>
        [EnumMember(Value = "Bool34")]
        Bool34 = 184,
        /// <summary>
        /// Enum Bool35 for Bool35
        /// </summary>
        [EnumMember(Value = "Bool35")]
        Bool35 = 185,
        /// <summary>
        /// Enum Bool36 for Bool36
        /// </summary>
        [EnumMember(Value = "Bool36")]
        Bool36 = 186,
        /// <summary>
        /// Enum Bool37 for Bool37
        /// </summary>
        [EnumMember(Value = "Bool37")]
        Bool37 = 187,
        /// <summary>
        /// Enum Bool38 for Bool38
        /// </summary>
        [EnumMember(Value = "Bool38")]
        Bool38 = 188,
        /// <summary>
        /// Enum Bool39 for Bool39
        /// </summary>
        [EnumMember(Value = "Bool39")]
        Bool39 = 189,
        /// <summary>
        /// Enum Bool40 for Bool40
        /// </summary>
        [EnumMember(Value = "Bool40")]
        Bool40 = 190,
        /// <summary>
        /// Enum Bool41 for Bool41
        /// </summary>
        [EnumMember(Value = "Bool41")]
        Bool41 = 191,
        /// <summary>
        /// Enum Bool42 for Bool42
        /// </summary>
        [EnumMember(Value = "Bool42")]
        Bool42 = 192,
        /// <summary>
        /// Enum Bool43 for Bool43
        /// </summary>
        [EnumMember(Value = "Bool43")]
        Bool43 = 193,
        /// <summary>
        /// Enum Bool44 for Bool44
        /// </summary>
        [EnumMember(Value = "Bool44")]
        Bool44 = 194,
        /// <summary>
        /// Enum Bool45 for Bool45
        /// </summary>
        [EnumMember(Value = "Bool45")]
        Bool45 = 195,
        /// <summary>
        /// Enum Bool46 for Bool46
        /// </summary>
        [EnumMember(Value = "Bool46")]
        Bool46 = 196,
        /// <summary>
        /// Enum Bool47 for Bool47
        /// </summary>
        [EnumMember(Value = "Bool47")]
        Bool47 = 197,
        /// <summary>
        /// Enum Bool48 for Bool48
        /// </summary>
        [EnumMember(Value = "Bool48")]
        Bool48 = 198,
        /// <summary>
        /// Enum Bool49 for Bool49
        /// </summary>
        [EnumMember(Value = "Bool49")]
        Bool49 = 199,
        /// <summary>
        /// Enum Bool50 for Bool50
        /// </summary>
        [EnumMember(Value = "Bool50")]
        Bool50 = 200,
        /// <summary>
        /// Enum VisitText1 for VisitText1
        /// </summary>
        [EnumMember(Value = "VisitText1")]
        VisitText1 = 201,
        /// <summary>
        /// Enum VisitText2 for VisitText2
        /// </summary>
        [EnumMember(Value = "VisitText2")]
        VisitText2 = 202,
        /// <summary>
        /// Enum VisitText3 for VisitText3
        /// </summary>
        [EnumMember(Value = "VisitText3")]
        VisitText3 = 203,
        /// <summary>
        /// Enum VisitText4 for VisitText4
        /// </summary>
        [EnumMember(Value = "VisitText4")]
        VisitText4 = 204,
        /// <summary>
        /// Enum VisitText5 for VisitText5
        /// </summary>
        [EnumMember(Value = "VisitText5")]
        VisitText5 = 205,
        /// <summary>
        /// Enum VisitText6 for VisitText6
        /// </summary>
        [EnumMember(Value = "VisitText6")]
        VisitText6 = 206,
        /// <summary>
        /// Enum VisitText7 for VisitText7
        /// </summary>
        [EnumMember(Value = "VisitText7")]
        VisitText7 = 207,
        /// <summary>
        /// Enum VisitText8 for VisitText8
        /// </summary>
        [EnumMember(Value = "VisitText8")]
        VisitText8 = 208,
        /// <summary>
        /// Enum VisitText9 for VisitText9
        /// </summary>
        [EnumMember(Value = "VisitText9")]
        VisitText9 = 209,
        /// <summary>
        /// Enum VisitText10 for VisitText10
        /// </summary>
        [EnumMember(Value = "VisitText10")]
        VisitText10 = 210,
        /// <summary>
        /// Enum VisitNumber1 for VisitNumber1
        /// </summary>
        [EnumMember(Value = "VisitNumber1")]
        VisitNumber1 = 211,
        /// <summary>
        /// Enum VisitNumber2 for VisitNumber2
        /// </summary>
        [EnumMember(Value = "VisitNumber2")]
        VisitNumber2 = 212,
        /// <summary>
        /// Enum VisitNumber3 for VisitNumber3
        /// </summary>
        [EnumMember(Value = "VisitNumber3")]
        VisitNumber3 = 213,
        /// <summary>
        /// Enum VisitNumber4 for VisitNumber4
        /// </summary>
        [EnumMember(Value = "VisitNumber4")]
        VisitNumber4 = 214,
        /// <summary>
        /// Enum VisitNumber5 for VisitNumber5
        /// </summary>
        [EnumMember(Value = "VisitNumber5")]
        VisitNumber5 = 215,
        /// <summary>
        /// Enum VisitDate1 for VisitDate1
        /// </summary>
        [EnumMember(Value = "VisitDate1")]
        VisitDate1 = 216,
        /// <summary>
        /// Enum VisitDate2 for VisitDate2
        /// </summary>
        [EnumMember(Value = "VisitDate2")]
        VisitDate2 = 217,
        /// <summary>
        /// Enum VisitDate3 for VisitDate3
        /// </summary>
        [EnumMember(Value = "VisitDate3")]
        VisitDate3 = 218,
        /// <summary>
        /// Enum VisitDate4 for VisitDate4
        /// </summary>
        [EnumMember(Value = "VisitDate4")]
        VisitDate4 = 219,
        /// <summary>
        /// Enum VisitDate5 for VisitDate5
        /// </summary>
        [EnumMember(Value = "VisitDate5")]
        VisitDate5 = 220,
        /// <summary>
        /// Enum VisitBool1 for VisitBool1
        /// </summary>
        [EnumMember(Value = "VisitBool1")]
        VisitBool1 = 221,
        /// <summary>
        /// Enum VisitBool2 for VisitBool2
        /// </summary>
        [EnumMember(Value = "VisitBool2")]
        VisitBool2 = 222,
        /// <summary>
        /// Enum VisitBool3 for VisitBool3
        /// </summary>
        [EnumMember(Value = "VisitBool3")]
        VisitBool3 = 223,
        /// <summary>
        /// Enum VisitBool4 for VisitBool4
        /// </summary>
        [EnumMember(Value = "VisitBool4")]
        VisitBool4 = 224,
        /// <summary>
        /// Enum VisitBool5 for VisitBool5
        /// </summary>
        [EnumMember(Value = "VisitBool5")]
        VisitBool5 = 225
    }
}
