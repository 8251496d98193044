using System;
using System.Runtime.InteropServices;
using System.Text;

// The native half ("Module1") of the original mixed-mode assembly, written in C#: memory blocks,
// the mbw_t cursor, the USL binary codec and the text scanners.
// USL layout (little-endian): type byte, then uint/int: 4 bytes; string, record, array: u16 content
// length, then UTF-8 text / (u16 id, element)* / element type byte and elements.
public unsafe struct mbw_t {
  public byte* mem;
  public ushort size;
  public ushort pos;
}

public static unsafe class Module1 {
  public static void* @new(uint size) { return (void*)Marshal.AllocHGlobal((int)size); }
  public static void delete(void* p) { Marshal.FreeHGlobal((IntPtr)p); }
  public static void mbw_init(mbw_t* m, byte* mem, ushort size) { m->mem = mem; m->size = size; m->pos = 0; }

  // n low bytes of v; 0 when they do not fit
  public static int mbw_put(mbw_t* m, uint v, int n) {
    if (m->pos + n > m->size) return 0;
    for (; n > 0; n--, v >>= 8) m->mem[m->pos++] = (byte)v;
    return 1;
  }
  public static int mbw_put(mbw_t* m, byte[] b) {
    if (m->pos + b.Length > m->size) return 0;
    Marshal.Copy(b, 0, (IntPtr)(m->mem + m->pos), b.Length);
    m->pos += (ushort)b.Length;
    return 1;
  }
  public static int mbw_get(mbw_t* m, int n, out uint v) {
    v = 0;
    if (m->pos + n > m->size) return 0;
    for (int i = 0; i < n; i++) v |= (uint)m->mem[m->pos++] << (8 * i);
    return 1;
  }

  public static int usl_put_uint_from_u32(mbw_t* m, uint v) { return mbw_put(m, UslTypeinfo.UINT, 1) & mbw_put(m, v, 4); }

  // type byte and an empty length; returns where the content starts, or -1
  public static int usl_begin(mbw_t* m, uint type) { return mbw_put(m, type, 3) != 0 ? m->pos : -1; }
  public static bool usl_end(mbw_t* m, int start) {
    if (start < 0) return false;
    int len = m->pos - start;
    m->mem[start - 2] = (byte)len;
    m->mem[start - 1] = (byte)(len >> 8);
    return true;
  }

  // one element; null when the data is short or of an unknown type
  public static UslData usl_get(mbw_t* m) {
    uint t, v, len;
    if (mbw_get(m, 1, out t) == 0) return null;
    if (t == UslTypeinfo.UINT || t == UslTypeinfo.INT) {
      if (mbw_get(m, 4, out v) == 0) return null;
      return t == UslTypeinfo.UINT ? new UslUint(v) : new UslInt((int)v);
    }
    if (mbw_get(m, 2, out len) == 0 || m->pos + len > m->size) return null;
    int end = m->pos + (int)len;
    UslData e;
    switch (t) {
      case UslTypeinfo.STRING:
        e = new UslString(Encoding.UTF8.GetString(m->mem + m->pos, (int)len));
        m->pos = (ushort)end;
        return e;
      case UslTypeinfo.RECORD:
        UslRecord r = new UslRecord();
        while (m->pos < end) {
          if (mbw_get(m, 2, out v) == 0 || (e = usl_get(m)) == null) return null;
          r.Add(v, e);
        }
        return r;
      case UslTypeinfo.ARRAY:
        if (mbw_get(m, 1, out v) == 0) return null;
        UslArray a = new UslArray(v);
        while (m->pos < end) {
          if ((e = usl_get(m)) == null) return null;
          a.Add(e);
        }
        return a;
    }
    return null;
  }

  // blanks skipped
  public static int skip_blanks(string s, int spos, int epos) {
    int p = spos;
    while (p < epos && char.IsWhiteSpace(s[p])) p++;
    return p - spos;
  }
  // one word (letters and digits); r is null when there is none
  public static int scan_word(string s, int spos, int epos, ref string r) {
    int p = spos;
    while (p < epos && char.IsLetterOrDigit(s[p])) p++;
    r = p > spos ? s.Substring(spos, p - spos) : null;
    return p - spos;
  }
  // C literal rules: 0x hex, leading 0 octal, else decimal
  public static uint ConvString2Uint_crules(string s) {
    try {
      if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) return Convert.ToUInt32(s.Substring(2), 16);
      return Convert.ToUInt32(s, s.Length > 1 && s[0] == '0' ? 8 : 10);
    } catch (Exception ex) {
      throw new EConvertException(ex.Message);
    }
  }
}
