/*
 * Treats two level access points as the same when both Id and Type match, so Distinct can drop
 * repeats gathered from several levels; the hash mixes the same two fields.
 */
using System;
using System.Collections.Generic;

namespace QuadeDor.DeviceProtocol
{
    class AccessPointComparer : IEqualityComparer<SharpUtils.Level.AccessPoint>
    {
        public bool Equals(SharpUtils.Level.AccessPoint x, SharpUtils.Level.AccessPoint y)
        {
            if (ReferenceEquals(x, y))
                return true;
            return x.Id == y.Id && x.Type == y.Type;
        }

        public int GetHashCode(SharpUtils.Level.AccessPoint obj)
        {
            return obj.Id.GetHashCode() ^ obj.Type.GetHashCode();
        }
    }
}
