/*
 * Contract for a database object that exposes identifiers and builds an instance of itself from
 * raw bytes.
 */
using System.Collections.Generic;

namespace QuadeDor.DeviceProtocol
{
    internal interface IDateBaseObject<T> where T : class, new()
    {
        string Name { get; }
        int DataBaseID { get; }
        string IntellectID { get; }

        T Parse(IList<byte> data);
    }
}
