/*
 * Runs one encrypted TCP link as a MyTask. Initial either connects to a given host or uses a
 * TcpClient assigned through Client, then Authorize runs a three-message handshake under the
 * shared f_crypto_key. CreateSession turns the 16 agreed bytes into CBC transforms for each
 * direction. Loop then repeatedly reads socket bytes into raw_rxbuf, lets manage_rawrx decrypt and
 * dispatch frames, runs at most one posted message and sends an idle APDU on request. Final clears
 * the flags, closes the stream and raises OnDisconnected. Read and Write form the caller-facing
 * byte stream: Read polls rxbuf_unciphered under the lock on this, and Write from a foreign thread
 * is posted so that data frames are sent from the connection's own thread.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.Threading;
using System.Security.Cryptography;
using System.Runtime.InteropServices;


public partial class ConnThread : MyTask
{
    /// <summary>
    /// Becomes NetworkStream.ReadTimeout for every handshake message read through ReadMessage, so a
    /// peer that stays silent for 10 s fails the handshake.
    /// </summary>
    private static UInt32 auth_message_read_timeout = 10000; // in msecs

    /// <summary>
    /// Set by the constructor used, host and port for Active and key only for Passive. The
    /// handshake role is chosen separately in Authorize by comparing messages.
    /// </summary>
    public enum ConnMode : int
    {
        Active = 0,
        Passive = 1
    }

    public delegate void ConnThreadDlg(ConnThread ct);

    public delegate void OnApduDlg(ConnThread ct, UalpApdu apdu);

    public delegate void OnLogDlg(ConnThread ct, String msg);

    private byte[] f_crypto_key;
    private TcpClient f_Client;
    private OnLogDlg f_OnLog;
    private ConnThreadDlg f_OnConnected;
    private ConnThreadDlg f_OnDisconnected;
    private ConnThreadDlg f_OnThreadStart;
    private ConnMode f_connMode;
    private Boolean f_isConnected;
    private Boolean f_isAuthorized;

    private String f_remote_host;
    private Int32 f_remote_port;
    private String f_remote_endpoint;
    private String f_local_endpoint;

    private RijndaelManaged aes_rx;
    private ICryptoTransform decryptor;

    private RijndaelManaged aes_tx;
    private ICryptoTransform encryptor;
    
    /// <summary>
    /// Both start at 0 and are reset to 0 in CreateSession, so each side numbers its frames from
    /// the start of the session.
    /// </summary>
    private byte tx_snum = 0;
    private byte rx_snum = 0;

    /// <summary>
    /// raw_rxbuf holds ciphertext exactly as it came off the socket, while rxbuf_unciphered holds
    /// decrypted data payloads waiting for Read.
    /// </summary>
    private CCircBuffer raw_rxbuf;

    /// <summary>
    /// curr_rxframe is null between frames, while head_buffer collects the next 3-byte header.
    /// </summary>
    private CMbw curr_rxframe;
    private CMbw head_buffer;

    private CCircBuffer rxbuf_unciphered;

    private OnApduDlg f_OnRxApdu;
    private FSL_L framesynclayer;

    /// <summary>
    /// Set by send_idle_msg and cleared by Loop when the idle APDU goes out, so several requests
    /// made before an idle pass yield a single APDU.
    /// </summary>
    private Boolean send_idle_req = false;

    protected System.Security.Cryptography.RandomNumberGenerator rng;
    protected System.Net.Sockets.NetworkStream nstream;
    protected UInt32 apdu_mid;

    //----------------------------------------------------------------------------------------------

    private byte gen_random()
    {
        byte[] arr = new byte[1];
        rng.GetBytes(arr);
        return arr[0];
    }

    //----------------------------------------------------------------------------------------------

    private void gen_random(byte[] arr, Int32 offset, Int32 count)
    {
        // Random bytes go to a temporary array first so that only arr[offset .. offset + count) is
        // overwritten.
        byte[] tmp = new byte[count];
        rng.GetBytes(tmp);

        Array.Copy(tmp, 0, arr, offset, count);
    }

    //----------------------------------------------------------------------------------------------

    private UInt32 read_full(byte[] buf, Int32 offset, Int32 count)
    {
        Int32 done = 0;
        while (done < count)
        {
            // Read can return fewer bytes than asked, so the loop continues until count is
            // reached. It stops early when Read returns 0 because the peer closed, and returns the
            // short count so the caller can reject the message.
            Int32 n = nstream.Read(buf, offset + done, count - done);
            if (n <= 0)
            {
                break;
            }
            done += n;
        }
        return (UInt32)done;
    }

    //----------------------------------------------------------------------------------------------

    private byte[] ReadMessage(UInt32 timeout)
    {
        nstream.ReadTimeout = (Int32)timeout;

        // odbieramy 3 otwierajace bajty komunikatu

        UInt32 count;

        byte[] preamble = new byte[3];
        count = read_full(preamble, 0, 3);
        if (count < 3)
        {
            throw (new Exception("Nie odebrano spodziewanego nag³ówka komunikatu"));
        }

        // The first two preamble bytes give, little-endian, the number of bytes after the
        // preamble. Handshake messages carry 18 (0x12, 0x00), so 3 + 18 = 21 bytes in total, which
        // is why the callers demand at least 21.
        UInt32 rcount = (UInt32)preamble[1] << 8 | preamble[0];

        // odbieramy reszte komunikatu

        byte[] p_msg = new byte[rcount + 3];
        preamble.CopyTo(p_msg, 0);

        count = read_full(p_msg, 3, (Int32)rcount);
        if (count < rcount)
        {
            throw (new Exception("Nie odebrano traœci komunikatu (oczekiwano " + rcount.ToString() + " bajtów, odebrano " + count.ToString() + " bajtów)"));
        }

        return p_msg;
    }

    //----------------------------------------------------------------------------------------------

    private void AuthPassive(byte[] auth1_unc)
    {
        // wys³anie 2 nieszyfrowanej (zaszyfrowanej w³asnym kluczem) i odebranie wiadomoœci 3

        byte[] auth2_cip;               // szyfrowana wiadomoœæ 2
        // The argument is the peer's decrypted message 1. The copy keeps its random bytes 5..12,
        // takes type 2 and gets 8 fresh random bytes at 13..20, so message 2 carries one half from
        // each side.
        byte[] auth2_unc = copy_array(auth1_unc);

        auth2_unc[4] = 2;
        gen_random(auth2_unc, 13, 8);

        byte[] tmp = copy_array(auth2_unc);
        // Only the 16 bytes from offset 5 are transformed, and header bytes 0..4 stay readable so
        // the peer can parse length and type.
        decryptor.TransformBlock(auth2_unc, 5, 16, tmp, 5);
        auth2_cip = tmp;

        nstream.Write(auth2_cip, 0, auth2_cip.Length);

        byte[] auth3_cip = ReadMessage(auth_message_read_timeout);

        if (auth3_cip.Length < 21)
        {
            throw (new Exception("Odebrano niespodziewany komunikat (3)"));
        }

        // Bytes 2, 3 and 4 being 4, 1 and 3 mark message 3. Any other message here ends the
        // handshake with an exception.
        if ((auth3_cip[2] == 4) && (auth3_cip[3] == 1) && (auth3_cip[4] == 3))
        {
            // deszyfrowanie i porównanie wiadomoœci 3

            byte[] auth3_unc = copy_array(auth3_cip);
            decryptor.TransformBlock(auth3_cip, 5, 16, auth3_unc, 5);

            // The handshake is accepted only if message 3 echoes both halves: the 8 bytes this
            // side added at 13 and the peer's own 8 bytes at 5.
            if ((compare_array(auth3_unc, 13, auth2_unc, 13, 8) == 0) && (compare_array(auth3_unc, 5, auth1_unc, 5, 8) == 0))
            {
                CreateSession(auth3_unc);
            }
            else
            {
                throw (new Exception("Autoryzacja nie powiod³a siê (niezgodnoœæ kluczy)"));
            }
        }
        else
        {
            throw (new Exception("Odebrano niespodziewany komunikat (4)"));
        }
    }

    //----------------------------------------------------------------------------------------------

    private void AuthActive(byte[] auth1_unc)
    {
        // Taken when our message 1 compared smaller, so the peer plays the passive role and
        // answers with message 2 (type byte 2).
        byte[] auth3_cip = ReadMessage(auth_message_read_timeout);
        
        if (auth3_cip.Length < 21)
        {
            throw (new Exception("Odebrano niespodziewany komunikat (5)"));
        }

        if ((auth3_cip[2] == 4) && (auth3_cip[3] == 1) && (auth3_cip[4] == 2))
        {
            // deszyfrujemy wiadomoœæ 2, porównujemy z nasz¹ 1
            byte[] auth2_unc = copy_array(auth3_cip);
            encryptor.TransformBlock(auth3_cip, 5, 16, auth2_unc, 5);

            // Only bytes 5..12 can be checked against our message 1, because the peer replaced
            // bytes 13..20 with its own random bytes.
            if( compare_array(auth1_unc,5,auth2_unc,5,8) != 0 )
            {
                throw (new Exception("Autoryzacja nie powiod³a siê (niezgodnoœæ kluczy)"));
            }

            // tworzymy wiadomoœæ 3 (ustawiamy typ wiadomoœci na 3, szyfrujemy i wysyœmy)

            byte[] auth3_unc = copy_array(auth2_unc);
            // Message 3 is message 2 with only the type changed, so both sides later call
            // CreateSession on the same 16 bytes.
            auth3_unc[4] = 3;

            byte[] auth3_cip_ = copy_array(auth3_unc);
            encryptor.TransformBlock(auth3_unc, 5, 16, auth3_cip_, 5);

            nstream.Write(auth3_cip_, 0, auth3_cip_.Length);
            // The session transforms replace the handshake ones only after message 3 has been sent
            // under the handshake encryptor.
            CreateSession(auth3_unc);
        }
        else
        {
            throw (new Exception("Odebrano niespodziewany komunikat (6)"));
        }
    }

    //----------------------------------------------------------------------------------------------

    private void CreateSession(byte[] auth3_unc)
    {
        // tworzymy R/T klucz oraz wektor inicjuj¹cy szyfrowanie

        byte[] k = new byte[16];
        byte[] iv = new byte[16];

        // Key and IV both come from the 16 agreed bytes in four 4-byte chunks A (5..8), B (9..12),
        // C (13..16) and D (17..20). The key is A B C D and the IV is A C B D.
        Array.Copy(auth3_unc, 5, k, 0, 16);

        Array.Copy(auth3_unc, 5, iv, 0, 4);
        Array.Copy(auth3_unc, 13, iv, 4, 4);
        Array.Copy(auth3_unc, 9, iv, 8, 4);
        Array.Copy(auth3_unc, 17, iv, 12, 4);

        //---------------------------------------------------

        aes_tx = new RijndaelManaged();
        aes_tx.BlockSize = 128;
        aes_tx.KeySize = 128;
        aes_tx.Mode = System.Security.Cryptography.CipherMode.CBC;
        aes_tx.Padding = System.Security.Cryptography.PaddingMode.Zeros;
        aes_tx.Key = k;
        aes_tx.IV = iv;

        //----------------------------------------------------
        encryptor = aes_tx.CreateEncryptor(aes_tx.Key, aes_tx.IV);

        aes_rx = new RijndaelManaged();
        aes_rx.BlockSize = 128;
        aes_rx.KeySize = 128;
        aes_rx.Mode = System.Security.Cryptography.CipherMode.CBC;
        aes_rx.Padding = System.Security.Cryptography.PaddingMode.Zeros;
        aes_rx.Key = k;
        aes_rx.IV = iv;

        //----------------------------------------------------

        decryptor = aes_tx.CreateDecryptor(aes_rx.Key, aes_rx.IV);
        // The counters restart here so that the first frame of the session is number 0 on both
        // sides.
        tx_snum = 0;
        rx_snum = 0;

        if (f_OnLog != null)
        {
            f_OnLog(this, "Autoryzacja pomyœlna, nawi¹zano szyfrowane po³¹czenie");
        }
    }

    //----------------------------------------------------------------------------------------------

    [return: MarshalAs(UnmanagedType.U1)]
    protected override Boolean Initial(object obj)
    {
        // Called before any connection attempt, on the thread that runs Initial.
        if (f_OnThreadStart != null)
        {
            f_OnThreadStart(this);
        }

        // Non-null only after the host and port constructor. The passive constructor leaves it
        // null and skips connecting.
        if (f_remote_host != null) // dla aktywnego, czyli lub ³¹czymy siê z urz¹dzeniem.
        {
            if (f_OnLog != null)
            {
                f_OnLog(this, "£¹czenie z hostem " + f_remote_host + ":" + f_remote_port.ToString() + "...");
            }

            f_Client = new TcpClient();
            try
            {
                f_Client.Connect(f_remote_host, f_remote_port);
            }
            catch (Exception ex)
            {
                if (f_OnLog != null)
                {
                    f_OnLog(this, "B£¥D, wyj¹tek " + ex.Message);
                }

                // Connection failure is logged and reported by returning false. IsConnected stays
                // false.
                return false;
            }

            if (f_OnLog != null)
            {
                f_OnLog(this, "Po³¹czono z hostem " + f_remote_host + ":" + f_remote_port.ToString());
            }
        }

        // In passive mode f_Client must already be assigned through Client, because these endpoint
        // reads sit outside any try block.
        Int32 remote_port = ((System.Net.IPEndPoint)f_Client.Client.RemoteEndPoint).Port;
        f_remote_endpoint = System.Net.IPAddress.Parse(((System.Net.IPEndPoint)f_Client.Client.RemoteEndPoint).Address.ToString())
                            + ":" + remote_port.ToString();

        Int32 local_port = ((System.Net.IPEndPoint)f_Client.Client.LocalEndPoint).Port;
        f_local_endpoint = System.Net.IPAddress.Parse(((System.Net.IPEndPoint)f_Client.Client.LocalEndPoint).Address.ToString())
                            + ":" + local_port.ToString();

        // IsConnected becomes true before the handshake while IsAuthorized stays false until
        // Authorize returns, so the two differ during authorization.
        f_isConnected = true;

        try
        {
            nstream = f_Client.GetStream();

            // Any handshake exception, whether a timeout, an unexpected message, a key mismatch or
            // ten ties, is logged and makes Initial return false.
            Authorize();
        }
        catch (Exception ex)
        {
            if (f_OnLog != null)
            {
                f_OnLog(this, "B£¥D podczas autoryzacji. Opis b³êdu: " + ex.Message);
            }

            return false;
        }

        f_isAuthorized = true;

        // OnConnected is raised only after a successful handshake.
        if (f_OnConnected != null)
        {
            f_OnConnected(this);
        }

        return true;
    }

    //----------------------------------------------------------------------------------------------

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    protected override Boolean Loop(object obj)
    {
        try
        {
            UInt32 read_len = 0;

            // Socket reads pause while fewer than 128 bytes are free in the decrypted buffer, so a
            // slow Read caller holds incoming data back in the socket. A read is also limited to
            // the contiguous free space in raw_rxbuf, and 0 skips the read for this pass.
            if ((rxbuf_unciphered.FreeCount >= (0 + 128)) && (nstream.DataAvailable))
            {
                read_len = raw_rxbuf.DirectWriteCount;
                if (read_len != 0)
                {
                    // DataAvailable is already true, so the 1 ms timeout only bounds the wait for
                    // the bytes that are already there.
                    nstream.ReadTimeout = 1;

                    read_len = (UInt32)nstream.Read(raw_rxbuf.DirectWriteBuffer, (Int32)raw_rxbuf.DirectWriteOffset, (Int32)read_len);
                    if (read_len != 0)
                    {
                        raw_rxbuf.DirectWriteFinish(read_len);
                    }
                }
            }

            // Runs on every pass, even when nothing new was read, so data left from earlier reads
            // keeps being drained.
            manage_rawrx();

            UInt32 msg_cnt = 0;
            // At most one posted message, such as a queued Write, is executed per pass,
            // interleaved with socket reads.
            CConnThreadMsg msg = (CConnThreadMsg)ReceiveMsg(0);
            if (msg != null)
            {
                msg_cnt++;
                msg.Execute(); // dzialamy od wewnatrz mojego obiektu
            }

            if (Manage() == false)
            {
                // Returning false here is the path taken when Manage sees that the peer has closed
                // the link.
                return false;
            }

            // The 1 ms sleep happens only on a pass that read nothing and ran no message, so busy
            // traffic is handled back to back without spinning when idle.
            if ((read_len == 0) && (msg_cnt == 0))
            {
                Thread.Sleep(1);
            }

            {
                if (send_idle_req)
                {
                    // The idle APDU goes out only on a pass that read nothing and ran no message.
                    // Otherwise the request stays pending for a later pass.
                    if( read_len == 0 )
                    {
                        if (msg_cnt == 0)
                        {
                            send_idle_req = false;

                            if (f_OnLog != null)
                            {
                                f_OnLog(this, "\nCONN: idle activity");
                            }

                            UalpApdu idle_apdu = new UalpApdu();
                            idle_apdu.trt = 1;
                            idle_apdu.pno = 3;
                            idle_apdu.timeout = 500;

                            SendApdu(idle_apdu);
                            Thread.Sleep(1);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception during a pass, including frame errors thrown from manage_rawrx, is
            // logged and turned into a false return.
            if (f_OnLog != null)
            {
                f_OnLog(this, "B£¥D, wyj¹tek " + ex.Message);
            }

            return false;
        }

        return true;
    }

    //----------------------------------------------------------------------------------------------

    protected override void Final(object obj)
    {
        // Flags are cleared before the stream is closed and before OnDisconnected, so the handler
        // already sees the link as down.
        f_isAuthorized = false;
        f_isConnected = false;

        try
        {
            if (nstream != null)
            {
                nstream.Close();
            }
        }
        catch (Exception ex)
        {
            if (f_OnLog != null)
            {
                f_OnLog(this, "B£¥D, wyj¹tek " + ex.Message);
            }
        }

        if (f_OnDisconnected != null)
        {
            f_OnDisconnected(this);
        }
    }

    //----------------------------------------------------------------------------------------------

    protected Int32 compare_array(byte[] a, Int32 aidx, byte[] b, Int32 bidx, Int32 cnt)
    {
        if (cnt != 0)
        {
            // Compares cnt bytes of a from aidx and b from bidx in order; a_b + bidx walks a in
            // step with b. It returns -1 or 1 at the first differing byte and 0 if all match or
            // cnt is 0. For example, {3,5} against {3,7} gives -1.
            Int32 a_b = aidx - bidx;

            byte a_i, b_i;

            do
            {
                cnt -= 1;
                a_i = a[a_b + bidx];
                b_i = b[bidx];
                bidx += 1;

                if (a_i < b_i)
                {
                    return -1;
                }
                else if (a_i > b_i)
                {
                    return 1;
                }

            } while (cnt != 0);
        }

        return 0;
    }

    //----------------------------------------------------------------------------------------------

    protected byte[] copy_array(byte[] a)
    {
        // Copies the array, including header bytes 0..4, so a transform can write its 16 output
        // bytes into the copy at offset 5 while the header stays intact.
        byte[] res = new byte[a.Length];
        Array.Copy(a, res, res.Length);

        return res;
    }

    //----------------------------------------------------------------------------------------------

    protected String stringify_array(byte[] a)
    {
        return stringify_array(a, 0, (UInt32)a.Length);
    }

    //----------------------------------------------------------------------------------------------

    protected String stringify_array(byte[] a, UInt32 offset, UInt32 count)
    {
        // Each byte becomes two uppercase hex digits, so {0x0A, 0xFF} gives "0AFF", and a count of
        // 0 gives an empty string.
        String res = "";

        if (count != 0)
        {
            do
            {
                count -= 1;
                byte tmp = a[offset];
                offset += 1;

                res += tmp.ToString("X2");
            } while (count != 0);
        }

        return res;
    }

    //----------------------------------------------------------------------------------------------

    protected void Authorize()
    {
        if (f_OnLog != null)
        {
            f_OnLog(this, "Autoryzacja...");
        }

        Int32 attempts = 0; // liczba prób zestawienia sesji

        while (true)
        {
            // wys³anie 1 i odebranie 2 (zaszyfrowanej w³asnym kluczem) oraz 3 (zaszyfrowanej uzyskanym kluczem)

            byte[] auth1_unc = new byte[5 + 16];            // nieszyfrowana wiadomoœæ 1
            CMbw m_auth1_unc = new CMbw(auth1_unc);

            byte[] auth1_cip;          // szyfrowana wiadomoœæ 1

            byte[] auth2_cip;          // szyfrowana wiadomoœæ 2

            // pakujemy wiadomoœæ 1 (nieszyfrowan¹, czyli do szyfrowania)

            m_auth1_unc.Put(16 + 2, 2, CMbw.Endianness.Little); 

            m_auth1_unc.Put(4);

            m_auth1_unc.Put(1);
            m_auth1_unc.Put(1);

            gen_random(m_auth1_unc.DirectBuffer, (Int32)m_auth1_unc.DirectOffset, 16);

            // ustawienia konfigurowania szyfrowania klienta i urz¹dzenia

            aes_tx = new RijndaelManaged();
            aes_tx.BlockSize = 128;
            aes_tx.KeySize = 128;
            // The handshake uses ECB under the pre-shared key. ECB ignores the IV, so the zero IV
            // has no effect until CreateSession switches to CBC.
            aes_tx.Mode = System.Security.Cryptography.CipherMode.ECB;
            aes_tx.Padding = System.Security.Cryptography.PaddingMode.Zeros;
            aes_tx.Key = f_crypto_key;
            aes_tx.IV = new byte[16];

            encryptor = aes_tx.CreateEncryptor(aes_tx.Key, aes_tx.IV);

            aes_rx = new RijndaelManaged();
            aes_rx.BlockSize = 128;
            aes_rx.KeySize = 128;
            aes_rx.Mode = System.Security.Cryptography.CipherMode.ECB;
            aes_rx.Padding = System.Security.Cryptography.PaddingMode.Zeros;
            aes_rx.Key = f_crypto_key;
            aes_rx.IV = new byte[16];

            decryptor = aes_tx.CreateDecryptor(aes_rx.Key, aes_rx.IV);

            auth1_cip = copy_array(auth1_unc);
            encryptor.TransformBlock(auth1_unc, 5, 16, auth1_cip, 5);

            nstream.WriteTimeout = 10000;
            // Both ends send message 1 without waiting, so the first message read back is the
            // peer's own message 1 with type 1.
            nstream.Write(auth1_cip, 0, auth1_cip.Length);

            auth2_cip = ReadMessage(auth_message_read_timeout);

            if (auth2_cip.Length < 21)
            {
                throw (new Exception("Odebrano niespodziewany komunikat (1)"));
            }

            if ((auth2_cip[2] == 4) && (auth2_cip[3] == 1) && (auth2_cip[4] == 1)) // ktos odpowiedzial na pierwsza wiadomosc
            {
                byte[] auth2_unc__ = copy_array(auth2_cip);

                decryptor.TransformBlock(auth2_cip, 5, 16, auth2_unc__, 5);

                // Each side compares the same two ciphertexts from its own point of view, so one
                // sees a smaller value and becomes active while the other becomes passive. A tie
                // makes both sides start over with fresh random bytes, and the tenth tie ends the
                // handshake with an exception.
                Int32 cr_res = compare_array(auth1_cip, 5, auth2_cip, 5, 16); // porownujemy auth1 oraz auth2
                if (cr_res == 0)
                {
                    attempts++;
                    if (attempts >= 10)
                    {
                        throw ( new Exception("Nie mo¿na zestawiæ sesji, przekroczono dopuszczaln¹ liczbê prób negocjacji") );
                    }
                    continue; // wiadomoœci identyczne, negocjujemy od nowa
                }

                if (cr_res < 0) 
                {
                    // AuthActive gets our own plaintext so it can check the echo. AuthPassive gets
                    // the peer's decrypted message 1 so it can build message 2 from it.
                    AuthActive(auth1_unc);    // jako drugi autoryzujemy siê w trybie aktywnym.
                }
                else 
                {
                    AuthPassive(auth2_unc__);  // jako pierwszy autoryzujemy siê w trybie pasywnym.
                }
                break;
            }
            else
            {
                throw (new Exception("Odebrano niespodziewany komunikat (2)"));
            }

        } // while (true)

        return;
    }

    //----------------------------------------------------------------------------------------------
    //  publick interface
    //----------------------------------------------------------------------------------------------


    protected CCircBuffer RxBuffer
    {
        get
        {
            return rxbuf_unciphered;
        }
    }

    //----------------------------------------------------------------------------------------------

    public UInt32 GenApduMid()
    {
        // Takes the same lock on this as Read. Starting from 0, the first call returns 1. After
        // 16383 has been returned, the next call sets 16384, wraps it to 0 and returns 0, so ids
        // stay in 0..16383.
        Monitor.Enter(this);
        UInt32 mid = this.apdu_mid + 1;
        this.apdu_mid = mid;
        if (mid >= 16384)
        {
            this.apdu_mid = 0;
        }
        mid = this.apdu_mid;
        Monitor.Exit(this);

        return mid;
    }

    //-----------------------------------------------------
    //  konstruktory i destruktory
    //-----------------------------------------------------

    public ConnThread( byte[] aCryptoKey, String aRemoteHost, Int32 port )
    {
        Boolean ok = false;
        try
        {
            rng = System.Security.Cryptography.RandomNumberGenerator.Create();

            // The active link gets a 4096-byte ciphertext buffer and a 16384-byte plaintext
            // buffer, while the passive constructor below uses 65536 bytes for both.
            raw_rxbuf = new CCircBuffer(4096);

            head_buffer = new CMbw( 3 );
            curr_rxframe = null;

            f_crypto_key = aCryptoKey;
            f_remote_host = aRemoteHost;
            f_remote_port = port;

            f_connMode = ConnMode.Active;
            f_isConnected = false;
            f_isAuthorized = false;

            rxbuf_unciphered = new CCircBuffer(16384);

            framesynclayer = new FSL_L();
            framesynclayer.OnFrameReceived += new FSL_L.OnFrameReceivedDlg(OnFSLFrameReceived);

            ok = true;
        }
        finally
        {
            if (!ok)
            {
                // When a step above throws, the base task is disposed before the exception leaves
                // the constructor.
                base.Dispose(true);
            }
        }

        return;
    }

    //----------------------------------------------------------------------------------------------

    public ConnThread(byte[] aCryptoKey)
    {
        Boolean ok = false;
        try
        {
            rng = System.Security.Cryptography.RandomNumberGenerator.Create();

            raw_rxbuf = new CCircBuffer(65536);

            head_buffer = new CMbw(3);
            curr_rxframe = null;

            f_crypto_key = aCryptoKey;

            f_remote_host = null;
            f_remote_port = 0;
            f_connMode = ConnMode.Passive;
            f_isConnected = false;
            f_isAuthorized = false;

            rxbuf_unciphered = new CCircBuffer(65536);

            framesynclayer = new FSL_L();
            framesynclayer.OnFrameReceived += new FSL_L.OnFrameReceivedDlg(OnFSLFrameReceived);

            ok = true;
        }
        finally
        {
            if (!ok)
            {
                base.Dispose(true);
            }
        }

        return;
    }

    //----------------------------------------------------------------------------------------------

    public ConnThread(DeviceType aDevType)
    {
        return;
    }

    //----------------------------------------------------------------------------------------------

    public void send_idle_msg()
    {
        // Only sets the flag. Loop sends the idle APDU on its next pass that finds no traffic.
        send_idle_req = true;
    }

    //-----------------------------------------------------
    //  odpytania, nastawy i inne
    //-----------------------------------------------------

    public Int32 Read(byte[] arr, UInt32 offset, UInt32 cnt, UInt32 timeout)
    {
        UInt32 read_cnt = cnt;

        if (cnt != 0)
        {
            do
            {
                UInt32 cnt_;

                Monitor.Enter(this);

                // Reads under the lock on this, the same lock OnFSLFrameReceived takes while
                // adding payloads, and takes as much as is buffered, up to what is still wanted.
                cnt_ = rxbuf_unciphered.UsedCount;                // ile jest danych w kolistym buforze (czyli ile mozemy wziac za jednym razem)
                if (cnt_ > read_cnt)                  // jezeli chce wiecej niz moge dostac, to korzystam z tego co mogê dostac
                {
                    cnt_ = read_cnt;
                }
                if (cnt_ != 0)                        // realizacja odczytu, czyli pobranie z mojego bufora danych.
                {
                    rxbuf_unciphered.Get(arr, offset, cnt_);
                }

                Monitor.Exit(this);

                if (cnt_ != 0)
                {
                    read_cnt -= cnt_;
                    offset += cnt_;

                    continue;
                }

                // czekamy tak dlugo, jak polaczenie jest aktywne

                MyTask.ThreadState st = this.State;
                // With no data buffered and the task no longer starting or running, waiting could
                // never end, so Read throws.
                if ((st != MyTask.ThreadState.Startup) && (st != MyTask.ThreadState.Running))
                {
                    throw (new System.Exception("Próba odczytu z zakoñczonego po³¹czenia"));
                }

                // timeout counts passes that found no data, each followed by a 1 ms sleep, and 0
                // means wait without limit. With timeout 3, the empty passes count down to 2 and
                // then 1 with a sleep after each, and the third empty pass reaches 0 and throws.
                // Any pass that finds data does not count.
                if (timeout != 0)
                {
                    timeout -= 1;
                    if (timeout == 0)
                    {
                        throw (new System.Exception("Przekroczono czas oczekiwania na dane"));
                    }
                }
                Thread.Sleep(1);
                continue;
            } while (read_cnt != 0);
        }

        // Returns 0 only after all cnt bytes have been copied into arr. Failures surface as
        // exceptions.
        return 0;
    }

    //----------------------------------------------------------------------------------------------

    public void Write(byte[] arr, UInt32 offset, UInt32 cnt)
    {
        UInt32 tx_len;
        MyTask.ThreadState st = this.State;
        if ((st != MyTask.ThreadState.Startup) && (st != MyTask.ThreadState.Running))
        {
            throw (new System.Exception("Próba zapisu do zakoñczonego po³¹czenia"));
        }

        // A call from another thread posts a copy of the data and returns before anything is sent,
        // so later send errors surface in Loop rather than here.
        if (!this.IsInMyThread) // wszystkie operacje musze dzialac z watku mojego zarzadcy
        {
            CConnThreadMsg msg = new CConnThreadMsgWrite(this, arr, offset, cnt);
            this.PostMsg(msg);
            return;
        }

        tx_len = cnt;
        if (cnt != 0)
        {
            do
            {
                UInt32 frame_cnt = tx_len;
                // Data is sent in frames of at most 122 bytes. For example, 300 bytes go out as
                // 122, 122 and 56.
                if (tx_len > 122)
                {
                    frame_cnt = 122;
                }

                SendDataFrame(arr, offset, frame_cnt);

                offset += frame_cnt;
                tx_len -= frame_cnt;
            } while (tx_len != 0);
        }

        return;
    }

    //----------------------------------------------------------------------------------------------

    //----------------------------------------------------------------------------------------------
    //  properties
    //----------------------------------------------------------------------------------------------

    public TcpClient Client
    {
        // The setter is how a passive connection receives its accepted TcpClient, and it must be
        // used before Initial runs.
        get
        {
            return this.f_Client;
        }

        set
        {
            this.f_Client = value;
        }
    }

    public OnLogDlg OnLog
    {
        get
        {
            return this.f_OnLog;
        }

        set
        {
            this.f_OnLog = value;
        }
    }
    public ConnThreadDlg OnThreadStart
    {
        get
        {
            return this.f_OnThreadStart;
        }

        set
        {
            this.f_OnThreadStart = value;
        }
    }
    public ConnThreadDlg OnConnected
    {
        get
        {
            return this.f_OnConnected;
        }

        set
        {
            this.f_OnConnected = value;
        }
    }

    public ConnThreadDlg OnDisconnected
    {
        get
        {
            return this.f_OnDisconnected;
        }

        set
        {
            this.f_OnDisconnected = value;
        }
    }

    public OnApduDlg OnRxApdu
    {
        get
        {
            return this.f_OnRxApdu;
        }

        set
        {
            this.f_OnRxApdu = value;
        }
    }

    public ConnMode connMode
    {
        get
        {
            return this.f_connMode;
        }
    }

    public Boolean IsConnected
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return this.f_isConnected;
        }

        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            this.f_isConnected = value;
        }
    }

    public Boolean IsAuthorized
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return this.f_isAuthorized;
        }

        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            this.f_isAuthorized = value;
        }
    }

    public String RemoteEndpoint
    {
        get
        {
            return this.f_remote_endpoint;
        }
    }

    public String LocalEndpoint
    {
        get
        {
            return this.f_local_endpoint;
        }
    }

    //----------------------------------------------------------------------------------------------

    public UalpApdu ApduCall(UalpApdu apdu)
    {
        return null;
    }
}
