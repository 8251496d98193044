using System;

/// <summary>
/// Bounded cursor over f_mem[f_start, f_end); reads and writes advance f_pos and fail rather than
/// cross f_end.
/// </summary>
public class CMbw {
  // Memory buffer
  private byte[] f_mem;
  // Buffer start position
  private uint f_start;
  // Buffer end position
  private uint f_end;
  // Next element to read or write
  private uint f_pos;

  public enum Endianness {Little, Big};
  private void PutByte (byte b) {
    f_mem[f_pos++] = b;
  }

  // mbw build on top of aMem from aStart (including) to aEnd (excluding)
  public CMbw (byte[] aMem, uint aStart, uint aEnd) {
    f_mem = aMem;
    f_start = aStart;
    f_end = aEnd;
    f_pos = aStart;
  }

  // mbw build on top of entire aMem
  public CMbw (byte[] aMem) {
    f_mem = aMem;
    f_start = 0;
    f_end = (uint)aMem.Length;
    f_pos = 0;
  }

  // Allocate new memorybuffer and build mbw there entirely 
  public CMbw (uint aSize) {
    f_mem = new byte[aSize];
    f_start = 0;
    f_end = aSize;
    f_pos = 0;
  }
  // Build emptyish mbw
  public CMbw () {
    f_mem = null;
    f_start = 0;
    f_end = 0;
    f_pos = 0;
  }

  // Reset writing offset to beginning of buffer
  public void Reset () { f_pos = f_start;}

  //Remaining bytes from writing offset to end of buffer
  public uint Remaining {
    get {
      if (f_mem != null) {
	uint pos = f_pos;
	uint end = f_end;
	// Out of range positions, such as after Skip past the end or Pos set too far, report 0
	// remaining.
	if (pos >= f_start && pos < end)
	  return (end - pos);
      }
      return 0;
    }
  }

  //All bytes in entire buffer
  public uint Size {
    get {
      if (f_mem != null) {
	uint start = f_start;
	uint end = f_end;
	if (start < end)
	  return (end - start);
      }
      return 0;
    }
  }

  //Get or set write ofset in memory buffer from 0 
  public uint Pos {
    get {return f_pos - f_start;}
    // value is relative to f_start and is not range-checked; Remaining then reports 0 for a
    // position outside the window.
    set {f_pos = f_start + value;}
  }

  //Fill all bytes in buffer by ch
  public void Fill (byte ch) {
    if (f_mem != null) {
      for (uint idx = f_start; idx < f_end; ++idx)
	f_mem[idx] = ch;
    }
  }

  // Zero (byte)0 all bytes in the entire buffer.
  public void Clear () { Fill (0);}

  // Fill remainign (only) buffer daat by ch
  public void FillRemaining (byte ch) {
    if (Remaining > 0) {
      for (uint idx = f_pos; idx < f_end; ++idx)
	f_mem[idx] = ch;
    }
  }

  // Fill remainign (only) buffer data by zero (byte)0
  public void ClearRemaining () { FillRemaining (0);}

  public bool Put (CMbw mbw) {
    return Put (mbw, mbw.Remaining);
  }

  /// <summary>
  /// Copies from mbw's current position and advances mbw only when the copy into this buffer
  /// succeeded.
  /// </summary>
  public bool Put (CMbw mbw, uint count) {
    if (count > mbw.Remaining) return false;
    bool ret = Put (mbw.f_mem, mbw.f_pos, count);
    if (ret) mbw.f_pos += count;
    return ret;
  }

  public bool Put (byte val, uint bcnt) {
    if (Remaining < bcnt) return false;
    while (bcnt-- > 0) f_mem[f_pos++] = val;
    return true;
  }

  public bool Put (byte[] arr, uint offset, uint count) {
    if (Remaining < count) return false;
    Array.Copy (arr, offset, f_mem, f_pos, count);
    f_pos += count;
    return true;
  }

  public bool Put (uint val, uint bcnt, Endianness e) {
    if (Remaining < bcnt) return false;
    if (e == Endianness.Little) {
      if (0 < bcnt) {
	uint b = bcnt;
	do {
	  f_mem[f_pos++] = (byte)val;
	  val >>= 8;
	}  while (--b > 0);
      }
    } else {
      // Big endian with bcnt above 4 pads with leading zeros, e.g. val 0x01020304, bcnt 6 writes
      // 00 00 01 02 03 04; bcnt below 4 keeps the low bytes only.
      uint fill = (bcnt > 4) ? (bcnt - 4) : 0;
      while(fill-- > 0) { f_mem[f_pos++] = 0; --bcnt;}
      if (bcnt >= 4) { PutByte ((byte)(val >> 24));}
      if (bcnt >= 3) { PutByte ((byte)(val >> 16));}
      if (bcnt >= 2) { PutByte ((byte)(val >>  8));}
      if (bcnt >= 1) { PutByte ((byte)(val >>  0));}
    }
    return true;
  }

  public bool Put (byte val) {
    if (Remaining == 0) return false;
    f_mem[f_pos++] = val;
    return true;
  }

  public bool Get (byte[] arr, uint offset, uint count) {
    if (Remaining < count) return false;
    Array.Copy (f_mem, f_pos, arr, offset, count);
    f_pos += count;
    return true;
  }

  public unsafe bool Get (byte *val) {
    if (Remaining == 0) return false;
    *val = f_mem[f_pos++];
    return true;
  }

  public unsafe bool Get (uint* val, uint bcnt, Endianness e) {
    uint res;
    if (Remaining < bcnt) return false;
    *val = 0;
    // Little endian reads the bytes from last to first, shifting each in, so bytes 04 03 02 01
    // give 0x01020304; more than 4 bytes keeps only the last 4 shifted in.
    if (e == Endianness.Little) {
      uint npos = f_pos + bcnt;
      while (bcnt != 0) {
	bcnt--;
	*val <<= 8;
	res = *val;
	*val = f_mem[f_pos + bcnt] | res;
      }
      f_pos = npos;
    } else {
      while (bcnt != 0) {
	bcnt--;
	*val <<= 8;
	res = *val;
	*val = f_mem[f_pos] | res;
	f_pos++;
      }
    }
    return true;
  }

  public CMbw GetChild () {
    return GetChild (Remaining);
  }

  /// <summary>
  /// The child shares f_mem, so writes through it show here; this cursor does not advance.
  /// </summary>
  public CMbw GetChild (uint count) {
    uint start;
    if (Remaining < count) return null;
    start = f_pos;
    return new CMbw (f_mem, start, start + count);
  }

  /// <summary>
  /// Not bounds-checked; a later access past f_end fails through Remaining.
  /// </summary>
  public void Skip (uint cnt) {
    f_pos += cnt;
  }

  // For presentation built-in function
  public byte[] DirectBuffer { get { return f_mem;}}

  // For presentation builtin function
  public uint DirectOffset { get { return f_pos;}}

  // For presentation builtin function
  public void DirectWriteFinish (uint written_count) {
    f_pos += written_count;
  }

}
