using System;
using System.IO;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Defines DataType
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum DataType
    {
        /// <summary>
        /// Any string
        /// </summary>
        [EnumMember(Value = "String")]
        String = 1,
        /// <summary>
        /// Any signed integer (see FieldFormat)
        /// </summary>
        [EnumMember(Value = "Integer")]
        Integer = 2,
        /// <summary>
        /// Any boolean (yes, no, true, false, on, off, 1, 0)
        /// </summary>
        [EnumMember(Value = "Boolean")]
        Boolean = 3,
        /// <summary>
        /// Floating Point Number
        /// </summary>
        [EnumMember(Value = "Decimal")]
        Decimal = 4,
        /// <summary>
        /// File contents
        /// </summary>
        [EnumMember(Value = "File")]
        File = 5,
        /// <summary>
        /// Predefined string list
        /// </summary>
        [EnumMember(Value = "PredefinedStringList")]
        PredefinedStringList = 6,
        /// <summary>
        /// Any string list
        /// </summary>
        [EnumMember(Value = "DynamicStringList")]
        DynamicStringList = 7,
        /// <summary>
        /// foreign key
        /// </summary>
        [EnumMember(Value = "ForeignKey")]
        ForeignKey = 8,
        /// <summary>
        /// Enum
        /// </summary>
        [EnumMember(Value = "Enum")]
        Enum = 9,
        /// <summary>
        /// Enum ArrayOfObject for value: ArrayOfObject
        /// </summary>
        [EnumMember(Value = "ArrayOfObject")]
        ArrayOfObject = 10,
        /// <summary>
        /// Enum Image for value: Image
        /// </summary>
        [EnumMember(Value = "Image")]
        Image = 11
    }

}
