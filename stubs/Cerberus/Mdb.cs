// Stands in for the station's configuration tool: writes its export, an Access (Jet 3) .mdb file whose
// table Device(StationID, LineID, PointID, ChannelID, DeviceType, DeviceText) the driver reads through
// ODBC (unixODBC + odbc-mdbtools). Pages: 0 header, 1 usage maps, 2/3 MSysObjects, 4/5 Device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

public static class Mdb
{
    const int Page = 2048;

    /// <summary>Writes rows of (station, line, point, channel, type, text) as the Device table.</summary>
    public static void Write(string path, IEnumerable<object[]> rows)
    {
        var file = new byte[6 * Page];
        Array.Copy(new byte[] { 0, 1, 0, 0 }, file, 4);
        Encoding.ASCII.GetBytes("Standard Jet DB").CopyTo(file, 4);
        var header = new byte[126]; // lang id 0x409, code page 1252, no key; stored RC4-masked
        BitConverter.GetBytes((short)0x409).CopyTo(header, 0x3A - 0x18);
        BitConverter.GetBytes((short)1252).CopyTo(header, 0x3C - 0x18);
        rc4(new byte[] { 0xC7, 0xDA, 0x39, 0x6B }, header).CopyTo(file, 0x18);
        dataPage(file, 1, 0, new[] { new byte[] { 0, 0, 0, 0, 0, 0x08 }, new byte[] { 0, 0, 0, 0, 0, 0x20 } });
        tdef(file, 2, 0x53, 1, 0, new[] { "Id", "Type", "Flags", "Name", "LvProp" }, new byte[] { 4, 3, 4, 10, 11 });
        dataPage(file, 3, 2, new[] { row(new[] { BitConverter.GetBytes(4), BitConverter.GetBytes((short)1), BitConverter.GetBytes(0) }, "Device", 5) });
        var list = rows.ToList();
        tdef(file, 4, 0x4E, list.Count, 1, new[] { "StationID", "LineID", "PointID", "ChannelID", "DeviceType", "DeviceText" }, new byte[] { 4, 4, 6, 4, 4, 10 });
        dataPage(file, 5, 4, list.Select(r => row(new[] { BitConverter.GetBytes(Convert.ToInt32(r[0])), BitConverter.GetBytes(Convert.ToInt32(r[1])),
            BitConverter.GetBytes(Convert.ToSingle(r[2])), BitConverter.GetBytes(Convert.ToInt32(r[3])), BitConverter.GetBytes(Convert.ToInt32(r[4])) }, (string)r[5], 6)).ToArray());
        File.WriteAllBytes(path, file);
    }

    // Table definition: fixed columns (type codes 4 long, 3 short, 6 single), then variable ones (10 text, 11 OLE).
    static void tdef(byte[] file, int pg, byte kind, int rowCount, int mapRow, string[] names, byte[] types)
    {
        var d = new List<byte> { 2, 1, (byte)'V', (byte)'C', 0, 0, 0, 0, 0, 0, 0, 0 };
        d.AddRange(BitConverter.GetBytes(rowCount));
        d.AddRange(new byte[4]);
        d.Add(kind);
        int n = names.Length, mapPtr = (1 << 8) | mapRow, offset = 0, var = types.Count(t => t >= 10);
        foreach (int v in new[] { n, var, n }) d.AddRange(BitConverter.GetBytes((short)v));
        d.AddRange(new byte[8]);
        d.AddRange(BitConverter.GetBytes(mapPtr));
        d.AddRange(BitConverter.GetBytes(mapPtr));
        for (int i = 0; i < n; i++)
        {
            bool isFixed = types[i] < 10;
            int size = isFixed ? (types[i] == 3 ? 2 : 4) : 255;
            var c = new byte[18];
            c[0] = types[i];
            c[1] = c[5] = (byte)i;
            c[3] = (byte)(isFixed ? 0 : i - (n - var));
            c[13] = (byte)(isFixed ? 3 : 2);
            BitConverter.GetBytes((short)(isFixed ? offset : 0)).CopyTo(c, 14);
            BitConverter.GetBytes((short)size).CopyTo(c, 16);
            if (isFixed) offset += size;
            d.AddRange(c);
        }
        foreach (string name in names) { d.Add((byte)name.Length); d.AddRange(Encoding.ASCII.GetBytes(name)); }
        var a = d.ToArray();
        BitConverter.GetBytes(a.Length - 8).CopyTo(a, 8);
        a.CopyTo(file, pg * Page);
    }

    // Row: column count, fixed values, text, then text end and start offsets, var count and null mask
    // (a column after the text one is absent, so null).
    static byte[] row(byte[][] fixedValues, string text, int columns)
    {
        var r = new List<byte> { (byte)columns };
        foreach (byte[] v in fixedValues) r.AddRange(v);
        int start = r.Count;
        r.AddRange(Encoding.GetEncoding(1252).GetBytes(text));
        r.AddRange(new[] { (byte)r.Count, (byte)start, (byte)1, (byte)((1 << (fixedValues.Length + 1)) - 1) });
        return r.ToArray();
    }

    static void dataPage(byte[] file, int pg, int owner, byte[][] rows)
    {
        int at = pg * Page, end = Page;
        file[at] = file[at + 1] = 1;
        BitConverter.GetBytes(owner).CopyTo(file, at + 4);
        BitConverter.GetBytes((short)rows.Length).CopyTo(file, at + 8);
        for (int i = 0; i < rows.Length; i++)
        {
            end -= rows[i].Length;
            rows[i].CopyTo(file, at + end);
            BitConverter.GetBytes((short)end).CopyTo(file, at + 10 + 2 * i);
        }
        BitConverter.GetBytes((short)(end - 10 - 2 * rows.Length)).CopyTo(file, at + 2);
    }

    static byte[] rc4(byte[] key, byte[] data)
    {
        var s = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
        for (int i = 0, j = 0; i < 256; i++) { j = (j + s[i] + key[i % key.Length]) & 255; var t = s[i]; s[i] = s[j]; s[j] = t; }
        var o = (byte[])data.Clone();
        for (int k = 0, x = 0, y = 0; k < o.Length; k++)
        {
            x = (x + 1) & 255; y = (y + s[x]) & 255;
            var t = s[x]; s[x] = s[y]; s[y] = t;
            o[k] ^= s[(s[x] + s[y]) & 255];
        }
        return o;
    }
}
