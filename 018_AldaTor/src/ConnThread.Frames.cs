/*
 * Carries encrypted frames over the authorized link. manage_rawrx takes ciphertext from raw_rxbuf,
 * collects each 3-byte header and then the whole cipher, decrypts it on the receive chain and
 * hands the plaintext to FSL_L, which calls back OnFSLFrameReceived. That handler checks the
 * sequence number and routes data payloads into rxbuf_unciphered for Read, and APDU payloads to
 * OnRxApdu. Outgoing frames go through SendFrame under tx_lock, which keeps sequence numbers and
 * cipher chaining in send order.
 */
using System;
using System.Net.Sockets;

// After authorisation each frame (FSL_L) is AES-CBC ciphered on one chain per direction and sent
// as: length of the cipher (u16 LE), 4, cipher.
public partial class ConnThread {
  private const byte FRAME_DATA = 1;
  private const byte FRAME_APDU = 2;
  private readonly object tx_lock = new object();

  private void manage_rawrx() {
    while (raw_rxbuf.UsedCount != 0) {
      if (curr_rxframe == null) {
        // Takes one byte at a time so the header never consumes bytes that belong to the cipher
        // that follows.
        raw_rxbuf.Get(head_buffer.DirectBuffer, head_buffer.DirectOffset, 1);
        head_buffer.DirectWriteFinish(1);
        if (head_buffer.Remaining != 0) continue;
        byte[] h = head_buffer.DirectBuffer;
        head_buffer.Reset();
        if (h[2] != 4) throw new Exception("Odebrano niespodziewany nagłówek ramki");
        // The length is little-endian. For example, header bytes 0x20, 0x00, 0x04 announce a
        // 32-byte cipher.
        curr_rxframe = new CMbw((uint)(h[1] << 8 | h[0]));
      }
      uint n = Math.Min(curr_rxframe.Remaining, raw_rxbuf.UsedCount);
      raw_rxbuf.Get(curr_rxframe.DirectBuffer, curr_rxframe.DirectOffset, n);
      curr_rxframe.DirectWriteFinish(n);
      if (curr_rxframe.Remaining == 0) {
        byte[] c = curr_rxframe.DirectBuffer;
        byte[] p = new byte[c.Length];
        curr_rxframe = null;
        // The cipher is decrypted only once it is complete, so partial frames spread over several
        // socket reads are held in curr_rxframe.
        decryptor.TransformBlock(c, 0, c.Length, p, 0);
        framesynclayer.Put(p, 0, (uint)p.Length);
      }
    }
  }

  // false once the peer has closed the link
  private Boolean Manage() {
    // Poll reports a socket as readable when it has closed, so readable with zero bytes available
    // means the peer shut the link.
    return !(f_Client.Client.Poll(0, SelectMode.SelectRead) && f_Client.Available == 0);
  }

  private void OnFSLFrameReceived(byte type, byte snum, CMbw payload) {
    // Both counters are bytes, so they wrap from 255 to 0 in step with tx_snum on the sending
    // side.
    if (snum != rx_snum++) throw new Exception("Błąd numeracji ramek");
    if (type == FRAME_DATA) {
      // Locks this, the same lock Read takes, so Read never sees a half-written put.
      lock (this) rxbuf_unciphered.Put(payload.DirectBuffer, payload.DirectOffset, payload.Remaining);
    } else if (type == FRAME_APDU && f_OnRxApdu != null) {
      byte[] a = new byte[payload.Remaining];
      payload.Get(a, 0, (uint)a.Length);
      f_OnRxApdu(this, UalpApdu.Parse(a, (uint)a.Length));
    }
  }

  private void SendFrame(byte type, byte[] arr, uint offset, uint cnt) {
    lock (tx_lock) {
      byte[] plain = FSL_L.Frame(type, tx_snum++, arr, offset, cnt);
      byte[] msg = new byte[3 + plain.Length];
      CMbw m = new CMbw(msg);
      // Header is the plain length as 2 bytes little-endian followed by 4, and the cipher is
      // written straight after it at offset 3.
      m.Put((uint)plain.Length, 2, CMbw.Endianness.Little);
      m.Put(4);
      encryptor.TransformBlock(plain, 0, plain.Length, msg, 3);
      nstream.Write(msg, 0, msg.Length);
    }
  }

  private void SendDataFrame(byte[] arr, uint offset, uint cnt) {
    SendFrame(FRAME_DATA, arr, offset, cnt);
  }

  public void SendApdu(UalpApdu apdu) {
    byte[] b = apdu.ToBytes();
    SendFrame(FRAME_APDU, b, 0, (uint)b.Length);
  }
}

partial class CConnThreadMsgWrite {
  // keeps its own copy, written from 0 by Execute
  public CConnThreadMsgWrite(ConnThread aThr, byte[] aArr, UInt32 offset, UInt32 aCnt) : base(aThr) {
    // offset + aCnt must lie inside aArr, or Array.Copy throws an ArgumentException here on the
    // calling thread.
    arr = new byte[aCnt];
    Array.Copy(aArr, offset, arr, 0, aCnt);
    cnt = aCnt;
  }
}
