/*
 * Fixed-size byte ring buffer in which writes advance a write index and reads advance a read
 * index, each wrapping to 0 at the array end. Equal indexes can mean empty or full, so a flag
 * marks full: a write that lands on the read index sets it, and a successful read clears it. The
 * direct-write members let a caller fill the array in place and then commit the bytes.
 */
using System;

public class CCircBuffer {
  private byte[] f_buffer;
  private uint f_rdidx;
  private uint f_wridx;
  /// <summary>
  /// Without this flag a full buffer would look empty, because both indexes match.
  /// </summary>
  private bool f_full;

  public CCircBuffer (uint aCapacity) {
    f_buffer = new byte[aCapacity];
    f_rdidx = 0;
    f_wridx = 0;
    f_full = false;
  }

  public uint Capacity {
    get {
      return (uint)f_buffer.Length;
    }
  }

  public uint UsedCount {
    get {
      if (f_full) return (uint)f_buffer.Length;
      uint wi = f_wridx;
      uint ri = f_rdidx;
      // Unsigned subtraction wraps, so the else branch still gives the right count: capacity 8,
      // read 6, write 2 gives 8 + (2 - 6) = 4.
      if (wi >= ri)
	return (wi - ri);
      else
	return (uint)f_buffer.Length + (wi - ri);
    }
  }

  public uint FreeCount {
    get {
      if (f_full == true) return 0;
      uint wi = f_wridx;
      uint ri = f_rdidx;
      if (ri > wi)
	return (ri - wi);
      else
	return (uint)f_buffer.Length + (ri - wi);
    }
  }

  public bool Put (byte b) {
    if (FreeCount < 1) return false;
    f_buffer[f_wridx] = b;
    if (++f_wridx >= (uint)f_buffer.Length)
      f_wridx = 0;
    if (f_wridx == f_rdidx)
      f_full = true;
    return true;
  }

  public bool Put (byte[] arr, uint offset, uint count) {
    uint to_end;
    if (FreeCount < count) return false;
    if (count == 0) return true;
    // Copies in at most two pieces. With capacity 8, write index 6 and count 5, it copies 2 bytes,
    // wraps to 0, copies 3 more and ends at index 3.
    to_end = (uint)f_buffer.Length - f_wridx;
    if (to_end > count) to_end = count;
    Array.Copy (arr, offset, f_buffer, f_wridx, to_end);
    count -= to_end;
    if ( (f_wridx += to_end) >= (uint)f_buffer.Length)
      f_wridx = 0;
    if (count != 0) {
      Array.Copy (arr, to_end + offset, f_buffer, f_wridx, count);
      f_wridx += count;
    }
    if (f_wridx == f_rdidx)
      f_full = true;
    return true;
  }

  public unsafe bool Get (byte *b) {
    if (UsedCount < 1) return false;
    *b = f_buffer[f_rdidx];
    if (++f_rdidx >= (uint)f_buffer.Length)
      f_rdidx = 0;
    f_full = false;
    return true;
  }

  public bool Get (byte[] arr, uint offset, uint count) {
    uint to_end;
    if (UsedCount < count) return false;
    if (count == 0) return true;
    to_end = (uint)f_buffer.Length - f_rdidx;
    if (to_end > count) to_end= count;
    Array.Copy (f_buffer, f_rdidx, arr, offset, to_end);
    count -= to_end;
    if ( (f_rdidx += to_end) >= (uint)f_buffer.Length)
      f_rdidx = 0;
    if (count != 0) {
      Array.Copy (f_buffer, f_rdidx, arr, to_end + offset, count);
      f_rdidx += count;
    }
    f_full = false;
    return true;
  }

  public uint DirectWriteCount {
    get {
      if (f_full == true) return 0;
      uint wi = f_wridx;
      uint ri = f_rdidx;
      // Counts only the contiguous free run, either to the array end or up to the read index when
      // that lies ahead.
      if (wi >= ri)
	return ((uint)f_buffer.Length - wi);
      else
	return (ri - wi);
    }
  }

  public byte[] DirectWriteBuffer {
    get {return f_buffer;}
  }

  public uint DirectWriteOffset {
    get { return f_wridx;}
  }

  /// <summary>
  /// Commits bytes the caller placed at DirectWriteOffset.
  /// </summary>
  public void DirectWriteFinish (uint written_count) {
    if (written_count != 0) {
      if ( (f_wridx += written_count) >= (uint)f_buffer.Length)
	f_wridx = 0;
      if (f_wridx == f_rdidx)
	f_full = true;
    }
  }
}
