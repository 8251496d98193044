using System;
using System.Runtime.InteropServices;

// Application-layer request (trt 1) or reply (trt 2): procedure number, message id, timeout (ms)
// and the parameter record. Wire form: trt u8, pno u16, mid u16, timeout u16 (LE), USL record.
public class UalpApdu {
  public uint trt;
  public uint pno;
  public uint mid;
  public uint timeout;
  public UslRecord param = new UslRecord();

  public unsafe byte[] ToBytes() {
    using (MemBuffer b = new MemBuffer(65535)) {
      mbw_t m;
      b.GetMbw(&m);
      if ((Module1.mbw_put(&m, trt, 1) & Module1.mbw_put(&m, pno, 2) & Module1.mbw_put(&m, mid, 2)
           & Module1.mbw_put(&m, timeout, 2)) == 0 || !param.serialize(&m))
        throw new Exception("APDU too long");
      byte[] r = new byte[m.pos];
      Marshal.Copy((IntPtr)m.mem, r, 0, m.pos);
      return r;
    }
  }

  public static unsafe UalpApdu Parse(byte[] arr, uint cnt) {
    UalpApdu a = new UalpApdu();
    fixed (byte* p = arr) {
      mbw_t m;
      Module1.mbw_init(&m, p, (ushort)cnt);
      if ((Module1.mbw_get(&m, 1, out a.trt) & Module1.mbw_get(&m, 2, out a.pno) & Module1.mbw_get(&m, 2, out a.mid)
           & Module1.mbw_get(&m, 2, out a.timeout)) == 0 || (a.param = Module1.usl_get(&m) as UslRecord) == null)
        throw new Exception("Malformed APDU");
    }
    return a;
  }
}
