/*
 * Collects data blocks for one face until the expected count is reached, then serialises them to
 * Base64. The layout is the expected count, then each block's length and bytes, with every integer
 * a little-endian 32-bit value from BinaryWriter. Callers push blocks until PushBlock returns
 * true, then call PrepareBase64Data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace QuadeDor
{
    class FaceData
    {
        internal readonly int ExpectedBlocksCount;
        private List<byte[]> _blocks;

        internal FaceData(int expectedBlocksCount)
        {
            ExpectedBlocksCount = expectedBlocksCount;
            _blocks = new List<byte[]>(expectedBlocksCount);
        }

        internal bool PushBlock(byte[] blockData)
        {
            _blocks.Add(blockData);
            return _blocks.Count >= ExpectedBlocksCount;
        }

        internal string PrepareBase64Data()
        {
            MemoryStream ms = new MemoryStream(4 + _blocks.Count * 4 + _blocks.Sum(b => b.Length));
            BinaryWriter writer = new BinaryWriter(ms);
            writer.Write(ExpectedBlocksCount);
            _blocks.ForEach(b => { writer.Write(b.Length); writer.Write(b); });
            writer.Flush();
            ms.Flush();
            return Convert.ToBase64String(ms.ToArray());
        }
    }
}
