/*
 * Turns request records into XML text and answer text back into typed results, and computes the
 * CRC-32 used to sign requests. Deserialize looks at the root first, so an ERROR answer gives a
 * Result with only Error set and Data left at its default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

using lorvevia.run.Contracts.Protocol;

namespace lorvevia.run.Protocol
{
    /// <summary>
    /// The service's XML: data records by their XmlRoot/XmlAttribute names, without declaration or
    /// namespaces; an answer &lt;ERROR CODE="n"/&gt; stands for ErrorType n.
    /// </summary>
    public class XmlSerializer : ISerializer
    {
        /// <summary>
        /// A single empty prefix mapping stops the serializer from adding its default xsi and xsd
        /// namespace declarations.
        /// </summary>
        private static readonly XmlSerializerNamespaces _noNamespaces = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });

        public string Serialize<T>(T data)
        {
            using (var text = new StringWriter())
            {
                // The writer is disposed before the text is read, which flushes its buffered
                // output into the StringWriter.
                using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
                    new System.Xml.Serialization.XmlSerializer(typeof(T)).Serialize(writer, data, _noNamespaces);
                return text.ToString();
            }
        }

        public Result<T> Deserialize<T>(string data)
        {
            XElement root = XElement.Parse(data);
            if (root.Name == "ERROR")
                return new Result<T> { Error = (ErrorType)(int)root.Attribute("CODE") };
            using (XmlReader reader = root.CreateReader())
                return new Result<T> { Data = (T)new System.Xml.Serialization.XmlSerializer(typeof(T)).Deserialize(reader), Error = ErrorType.NoError };
        }
    }

    /// <summary>
    /// CRC-32 (IEEE 802.3: reflected polynomial 0xEDB88320, initial and final value 0xFFFFFFFF).
    /// </summary>
    public class Crc32Calculator : ICrcCalculator
    {
        public uint Calculate(IEnumerable<byte> data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                    crc = (crc >> 1) ^ (0xEDB88320 & (0 - (crc & 1)));
            }
            return ~crc;
        }
    }
}
