/*
 * Runs a list of card jobs against a HID-attached reader, one command at a time, and writes each
 * result back into the Job objects. DLSync opens the device and dispatches each job by its
 * functionType to a command builder. It stops early once a job's Info holds "ERROR" after its
 * first character. Each builder formats an ASCII command, and SerialWrite wraps it in a 64-byte
 * report, writes it, then polls for a reply report until the job's timeout expires. The shared
 * text _smsg and progress posts through the AsyncOperation report which stage is running.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.ComponentModel;
using WCLHidDevice;
using HID = WCLHidDevice.HID;

namespace IM1100URW
{
    /// <summary>
    /// One instance holds a job list and one timer that every command reuses, so commands on an
    /// instance must not overlap; objLock in DLSync keeps them in sequence.
    /// </summary>
    public class IM1100UDevice : DLBase
    {
        private string _ComPortNo;
        public string ComPortNo
        {
            get { return _ComPortNo; }
            set { _ComPortNo = value; }
        }
        /// <summary>
        /// Restarted by each SerialWrite call with the current job's FunctionTimeout; its timedout
        /// flag ends the reply polling loop.
        /// </summary>
        IM1100UTimer imTimer = new IM1100UTimer();
        #region "Constructor"
        public IM1100UDevice()
        {

        }
        /// <summary>
        /// The list is held by reference, and the jobs are assigned to in a foreach, so Job is a
        /// class and the caller sees uid, Info, status and retblockValue written into its own
        /// objects.
        /// </summary>
        public IM1100UDevice( string ComPortNo, List<Job> JOBS)
        {
            _ComPortNo = ComPortNo;
            _JOBS = JOBS;
        }
        #endregion
        /// <summary>
        /// Guards DLSync so two runs on the same instance cannot interleave commands or share
        /// imTimer at once.
        /// </summary>
        object objLock = new object();
        #region "DL Business"
        public override void DLSync(AsyncOperation async)
        {
            lock (objLock)
            {
                ProgressChangedEventArgs arg = null;
                HID.HIDBrowse.Browse();
                HID.HIDInfo info = null;
                HID.HIDDev dev = new HID.HIDDev();
                // info is filled through the ref argument; whether the device can be used is
                // decided by the Open call below.
                FindIM1100U.doGetHID(ref info);
                try
                {
                    if (dev.Open(info))
                    {
                        //do jobs
                        foreach (Job jobobj in _JOBS)
                        {
                            // A functionType matching no case sends nothing, and the job keeps
                            // whatever Info it already had.
                            switch (jobobj.functionType)
                            {
                                case "SelectCard":
                                    SelectCard(dev, jobobj, async);
                                    break;
                                case "LoginKey":
                                    LoginSector(dev, jobobj, async);
                                    break;
                                case "WriteKey":
                                    WriteKey(dev, jobobj, async);
                                    break;
                                case "ReadBlock":
                                    ReadBlock(dev, jobobj, async);
                                    break;
                                case "WriteBlock":
                                    WriteBlock(dev, jobobj, async);
                                    break;
                            }
                            // Every failure text built below starts with "Login", "Read" or
                            // "Write", so "ERROR" is never at index 0 and the > 0 test catches it;
                            // later jobs are then skipped.
                            if (jobobj.Info.IndexOf("ERROR") > 0)
                                break;
                        }
                        dev.Close();
                        // "OK." only means the device opened and the loop finished; success or
                        // failure of each job is in that job's Info.
                        _smsg = "OK.";
                    }
                    else
                    {
                        _smsg = "OpenHID Error.";
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions raised by the builders also land here, for example an Array.Copy
                    // on a keyValue shorter than 12 bytes in WriteKey.
                    _smsg = "OpenHID Error." + ex.Message;
                    dev.Close();
                }
                // Runs on every path, so the caller always gets a final progress post carrying the
                // last _smsg.
                arg = new DLSyncProgressChangedEventArgs(1, 100, async.UserSuppliedState);
                async.Post(onProgressReportDelegate, arg);
                Thread.Sleep(0);
            }
        }
        /// <summary>
        /// Sends the select command and converts the returned card id; status is set only when the
        /// reply has the expected length.
        /// </summary>
        private void SelectCard(HID.HIDDev dev, Job jobobj, AsyncOperation async)
        {
            //Sent cmd=s uid;for example;suid03e0b3bd<CR> s is function code, <CR>=0x0D
            string strsend = "s";
            byte[] bsend = System.Text.Encoding.ASCII.GetBytes(strsend);
            byte[] bread = new byte[256];
            int len = SerialWrite(dev, async, jobobj, bsend, 1, ref bread);
            if (len > 0)
            {
                string strret = System.Text.Encoding.ASCII.GetString(bread, 0, len);

                // Only a 10-character reply is accepted. Its first 8 characters are taken as four
                // pairs in reverse order, so "03e0b3bd" plus two more characters becomes
                // "bdb3e003" before conversion, and the number is padded to 10 digits.
                if (strret.Length == 10)
                {
                    string strretx = strret.Substring(6, 2) + strret.Substring(4, 2) + strret.Substring(2, 2) + strret.Substring(0, 2);
                    jobobj.uid = Functions.bhextoint(strretx).ToString("0000000000");
                    jobobj.Info = "Select Success";
                    jobobj.status = "Complete";
                }
            }
        }
        /// <summary>
        /// Sends "l", the sector field, keyType, keyValue and CR, then marks the job Complete
        /// whether the login passed or not.
        /// </summary>
        private void LoginSector(HID.HIDDev dev, Job jobobj, AsyncOperation async)
        {
            //Sent cmd=l sector no, key type A(a/A), B(b,B) or EE, key value and <CR>; l is function code, <CR>=0x0D
            string sSecNo = Functions.inttoHex(jobobj.sectorNo).Substring(6, 2);
            // Characters 6 and 7 of the inttoHex result form the two-character sector field.
            string strsend = "l" + sSecNo + jobobj.keyType + jobobj.keyValue + System.Convert.ToString(System.Convert.ToChar(13));
            byte[] bsend = System.Text.Encoding.ASCII.GetBytes(strsend);
            byte[] bread = new byte[256];
            int len = SerialWrite(dev, async, jobobj, bsend, 18, ref bread);
            if (len > 0)
            {
                //Login Sector
                string strret = System.Text.Encoding.ASCII.GetString(bread, 0, len);
                // Any "L" anywhere in the reply counts as a successful login.
                int ipos = strret.IndexOf("L", 0, strret.Length);
                if (ipos >= 0)
                {
                    jobobj.Info = "Login Sector " + jobobj.sectorNo.ToString("00") + " OK" + System.Convert.ToChar(13) + System.Convert.ToChar(10);
                }
                else
                {
                    jobobj.Info = "Login Sector " + jobobj.sectorNo.ToString("00") + " ERROR" + System.Convert.ToChar(13) + System.Convert.ToChar(10);
                }
            }
            else
            {
                jobobj.Info = "Login Sector " + jobobj.sectorNo.ToString("00") + " ERROR" + System.Convert.ToChar(13) + System.Convert.ToChar(10);
            }
            jobobj.status = "Complete";
        }
        /// <summary>
        /// Reads one block and, on success, copies its 32 data bytes into retblockValue, which must
        /// already hold at least 32 bytes.
        /// </summary>
        private void ReadBlock(HID.HIDDev dev, Job jobobj, AsyncOperation async)
        {
            //Sent cmd=r block no;for example,r01<CR> r is function code, addr=block no and <CR>=0x0D
            string sBlockNo = Functions.inttoHex(jobobj.blockNo).Substring(6,2);
            string strsend = "r" + sBlockNo + System.Convert.ToString(System.Convert.ToChar(13));
            byte[] bsend = System.Text.Encoding.ASCII.GetBytes(strsend);
            byte[] bread = new byte[256];
            int len = SerialWrite(dev, async, jobobj, bsend, 4, ref bread);
            if (len > 0)
            {
                string strret = System.Text.Encoding.ASCII.GetString(bread, 0, len);
                int ipos = strret.IndexOf("R" + sBlockNo, 0, strret.Length);
                // A valid reply has "R" plus the block field in 3 bytes, then 32 data bytes, so at
                // least 35 bytes are needed before the copy from offset 3.
                if (ipos >= 0 && len >= 35)
                {
                    jobobj.Info = "Read Block" + jobobj.blockNo.ToString("00") + " OK" + System.Convert.ToChar(13) + System.Convert.ToChar(10);
                    System.Array.Copy(bread, 3, jobobj.retblockValue, 0, 32);   
                }
                else{
                    jobobj.Info = "Read Block" + jobobj.blockNo.ToString("00") + " ERROR" + System.Convert.ToChar(13) + System.Convert.ToChar(10);
                }
            }
            else
            {
                jobobj.Info = "Read Block" + jobobj.blockNo.ToString("00") + " ERROR" + System.Convert.ToChar(13) + System.Convert.ToChar(10);
            }
            jobobj.status = "Complete";
        }
        /// <summary>
        /// Writes 32 bytes from blockValue to one block; the reply is checked like a read reply,
        /// and its echoed data goes into retblockValue.
        /// </summary>
        private void WriteBlock(HID.HIDDev dev, Job jobobj, AsyncOperation async)
        {
            //Sent cmd=w addr data;for example,w0102030405060708090a0b0c0d0e0f10111213141516171819＊＊1a1b1c1d1e1f<CR>
            //function code=w, data=Max 32H, addr=00 to 63 d, <CR>=0x0D          
            //e.g. w10000102030405060708090a0b0c0d0e0f101112131415161718191a1b1c1d1e1f<CR>
            string sBlockNo = Functions.inttoHex(jobobj.blockNo).Substring(6,2);
            // Frame layout: bytes 0 to 2 are "w" and the block field, 3 to 34 the data, 35 is CR,
            // giving 36 bytes.
            byte[] bsend = new byte[36];
            string strsend = "w" + sBlockNo;
            byte[] btemp = System.Text.Encoding.ASCII.GetBytes(strsend);
            System.Array.Copy(btemp, 0, bsend, 0, 3);
            // blockValue must hold at least 32 bytes, or Array.Copy throws and DLSync reports it
            // as an open error.
            System.Array.Copy(jobobj.blockValue, 0, bsend, 3, 32);
            bsend[35] = System.Convert.ToByte(13);
            byte[] bread = new byte[256];
            int len = SerialWrite(dev, async, jobobj, bsend, 36, ref bread);
            if (len > 0)
            {
                string strret = System.Text.Encoding.ASCII.GetString(bread, 0, len);
                int ipos = strret.IndexOf("W" + sBlockNo, 0, strret.Length);
                if (ipos >= 0 && len >= 35)
                {
                    jobobj.Info = "Write Block" + jobobj.blockNo.ToString("00") + " OK" + System.Convert.ToChar(13) + System.Convert.ToChar(10);
                    System.Array.Copy(bread, 3, jobobj.retblockValue, 0, 32);
                }
                else
                {
                    jobobj.Info = "Write Block" + jobobj.blockNo.ToString("00") + " ERROR" + System.Convert.ToChar(13) + System.Convert.ToChar(10);
                }
            }
            else
            {
                jobobj.Info = "Write Block" + jobobj.blockNo.ToString("00") + " ERROR" + System.Convert.ToChar(13) + System.Convert.ToChar(10);
            }
            jobobj.status = "Complete";
        }
        /// <summary>
        /// Changes a sector's key by reading its trailer block, replacing the first 12 data
        /// characters with keyValue and writing the block back with the remaining 20 kept.
        /// </summary>
        private void WriteKey(HID.HIDDev dev, Job jobobj, AsyncOperation async)
        {
            // The trailer is the last block of a 4-block sector; for example, sector 2 gives block
            // 2 * 4 + 3 = 11.
            int iKeyBlockNo = jobobj.sectorNo * 4 + 3;
            string sBlockNo = Functions.inttoHex(iKeyBlockNo).Substring(6,2);
            //Read SectorKey Block
            //Sent cmd=r block no;for example,r01<CR> r is function code, addr=block no and <CR>=0x0D
            string strsend = "r" + sBlockNo + System.Convert.ToString(System.Convert.ToChar(13));
            byte[] bsend = System.Text.Encoding.ASCII.GetBytes(strsend);
            byte[] bread = new byte[256];
            int len = SerialWrite(dev, async, jobobj, bsend, 4, ref bread);
            if (len > 0)
            {
                string strret = System.Text.Encoding.ASCII.GetString(bread, 0, len);
                int ipos = strret.IndexOf("R" + sBlockNo, 0, strret.Length);
                if (ipos >= 0 && len >= 35)
                {
                    // The write frame reuses the read reply: bytes 0 to 2 become "w" and the block
                    // field, 3 to 14 the new key, 15 to 34 the reply's bytes 15 to 34, and byte 35
                    // CR.
                    bsend = new byte[36];
                    System.Array.Copy(bread, 3, bsend, 0, 32);
                    string strsend2 = "w" + sBlockNo;
                    byte[] btemp = System.Text.Encoding.ASCII.GetBytes(strsend2);
                    System.Array.Copy(btemp, 0, bsend, 0, 3);

                    byte[] bkey = System.Text.Encoding.ASCII.GetBytes(jobobj.keyValue);
                    // Exactly 12 bytes are taken from keyValue, so it must be at least 12 ASCII
                    // characters long.
                    System.Array.Copy(bkey, 0, bsend, 3, 12);
                    System.Array.Copy(bread, 15, bsend, 15, 20);
                    bsend[35] = System.Convert.ToByte(13);
                    bread = new byte[256];
                    len = SerialWrite(dev, async, jobobj, bsend, 36, ref bread);
                    if (len > 0)
                    {
                        strret = System.Text.Encoding.ASCII.GetString(bread, 0, len);
                        ipos = strret.IndexOf("W" + sBlockNo, 0, strret.Length);
                        if (ipos >= 0 && len >= 35)
                        {
                            jobobj.Info = "Write Sector" + jobobj.sectorNo.ToString("00") + " KeyBlock" + iKeyBlockNo.ToString("00") + " OK" + System.Convert.ToChar(13) + System.Convert.ToChar(10);
                            System.Array.Copy(bread, 3, jobobj.retblockValue, 0, 32);
                        }
                        else
                        {
                            jobobj.Info = "Write Sector" + jobobj.sectorNo.ToString("00") + " KeyBlock" + iKeyBlockNo.ToString("00") + " ERROR" + System.Convert.ToChar(13) + System.Convert.ToChar(10);
                        }
                    }
                    else
                    {
                        jobobj.Info = "Write Sector" + jobobj.sectorNo.ToString("00") + " KeyBlock" + iKeyBlockNo.ToString("00") + " ERROR" + System.Convert.ToChar(13) + System.Convert.ToChar(10);
                    }
                }else{
                    // The "Read" prefix separates a failed trailer read from a failed write, which
                    // uses "Write".
                    jobobj.Info = "Read Sector" + jobobj.sectorNo.ToString("00") + " KeyBlock" + iKeyBlockNo.ToString("00") + " ERROR" + System.Convert.ToChar(13) + System.Convert.ToChar(10);
                }
            }
            else
            {
                jobobj.Info = "Read Sector" + jobobj.sectorNo.ToString("00") + " KeyBlock" + iKeyBlockNo.ToString("00") + " ERROR" + System.Convert.ToChar(13) + System.Convert.ToChar(10);
            }
            jobobj.status = "Complete";
        }
        /// <summary>
        /// Sends one command report and waits for a reply report of type 2; returns the payload
        /// length copied into bread, or 0 when the device is closed or no such reply arrived before
        /// the timeout.
        /// </summary>
        private int SerialWrite(HID.HIDDev dev, AsyncOperation async, Job jobobj, byte[] bsend, int isendLen, ref byte[] bread)
        {
            int retLen = 0;
            ProgressChangedEventArgs arg = null;
            if (dev.IsOpen)
            {
                //send SC Command
                _smsg = "Send " + jobobj.functionType + " Command to IM1000...";
                arg = new DLSyncProgressChangedEventArgs(1, 100, async.UserSuppliedState);
                async.Post(onProgressReportDelegate, arg);
                Thread.Sleep(0);
                byte[] bSendHID = doHIDSendData(bsend);
                dev.Write(bSendHID);
                bSendHID = new byte[64];
                //waiting for response
                imTimer.Start(jobobj.FunctionTimeout);
                while (!imTimer.timedout)
                {
                    // The reply is read into a fresh 64-byte report, not into the sent frame.
                    dev.Read(bSendHID);
                    if (bSendHID.Length > 0)
                    {
                        if (bSendHID[0] == 2)
                        {
                            break;
                        }
                    }
                    Thread.Sleep(10);
                }
                // After a timeout the buffer may still hold a report of another type; only a
                // type-2 report is copied out.
                if (bSendHID.Length > 0)
                {
                    if( bSendHID[0]==2)
                    {
                        // Byte 1 of the report is the payload length; bread receives the payload.
                        System.Array.Copy(bSendHID, 2, bread, 0, bSendHID[1]);
                        retLen = bSendHID[1];
                    }
                }
            }
            // Callers treat 0 as failure and write an ERROR result without parsing bread.
            return retLen;

        }
        /// <summary>
        /// Builds the 64-byte report: type byte 1, the command length, then the command. For example,
        /// "r0b"+CR of 4 bytes becomes 1, 4, "r0b"+CR.
        /// </summary>
        private byte[] doHIDSendData( byte[] bSend)
        {
            // The report is always 64 bytes; unused trailing bytes stay zero.
            byte[] bHID = new byte[64];
            bHID[0] = 1;
            bHID[1] = System.Convert.ToByte(bSend.Length);
            // The command must fit in the 62 bytes after the two header bytes, or Array.Copy
            // throws; the longest frame built here is 36 bytes.
            System.Array.Copy(bSend, 0, bHID, 2, bSend.Length);
            System.Array.Resize(ref bSend, bSend.Length + 1);     //增加一個TYPE1_DATA
            return bHID;
        }
        #endregion
    }
}
