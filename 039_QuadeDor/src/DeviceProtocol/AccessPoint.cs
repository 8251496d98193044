/*
 * Decodes an access point record from a raw byte packet. The database ID is read at offset 4, and
 * the text after an 8-byte header, minus 8 trailing bytes, holds the name and the parameter
 * separated by NUL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QuadeDor.DeviceProtocol
{
    class AccessPoint : IDateBaseObject<AccessPoint>
    {
        public int DataBaseID { get; set; }

        public string Name { get; set; }

        public string Param { get; set; }

        public string IntellectID { get { throw new NotSupportedException(); } }

        public AccessPoint Parse(System.Collections.Generic.IList<byte> data)
        {
            byte[] bytes = data.ToArray();
            string[] fields = Encoding.UTF8.GetString(bytes, 8, bytes.Length - 16).Split('\0');

            DataBaseID = SphinxUtils.GetInt32(bytes, 4);
            Name = fields[0];
            Param = fields[1];

            return this;
        }
    }
}
