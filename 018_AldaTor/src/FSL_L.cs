using System.Collections.Generic;

// Frame-sync layer: finds frames in the deciphered stream. A frame is SOF 0xA5, type, sequence
// number, payload length (u16 LE) and payload; anything outside frames (the zero fill that pads
// each ciphered message to the AES block) is skipped.
public class FSL_L {
  public const byte SOF = 0xA5;
  public delegate void OnFrameReceivedDlg(byte type, byte snum, CMbw payload);
  public event OnFrameReceivedDlg OnFrameReceived;
  private readonly List<byte> buf = new List<byte>();

  public void Put(byte[] arr, uint offset, uint count) {
    for (uint i = 0; i < count; i++) buf.Add(arr[offset + i]);
    while (true) {
      int s = buf.IndexOf(SOF);
      buf.RemoveRange(0, s < 0 ? buf.Count : s);
      if (buf.Count < 5 || buf.Count < 5 + (buf[3] | buf[4] << 8)) return;
      byte[] f = buf.GetRange(0, 5 + (buf[3] | buf[4] << 8)).ToArray();
      buf.RemoveRange(0, f.Length);
      if (OnFrameReceived != null) OnFrameReceived(f[1], f[2], new CMbw(f, 5, (uint)f.Length));
    }
  }

  // one frame, zero-filled to whole AES blocks
  public static byte[] Frame(byte type, byte snum, byte[] arr, uint offset, uint count) {
    CMbw m = new CMbw((5 + count + 15) & ~15u);
    m.Put(SOF);
    m.Put(type);
    m.Put(snum);
    m.Put(count, 2, CMbw.Endianness.Little);
    m.Put(arr, offset, count);
    return m.DirectBuffer;
  }
}
