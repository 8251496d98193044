/*
 * Drives a HID card reader with short ASCII commands. Each card method builds a command, and
 * SerialWrite wraps it in a 64-byte report, writes it and polls for the reply until imTimer
 * expires. The method then checks the reply for an expected prefix or length. Connect must open
 * the device first; while it is closed, SerialWrite returns 0 and each card method returns false.
 * MifareParam carries the inputs in and carries results such as uid and blockValue back. Block and
 * sector numbers enter commands as the two characters at positions 6 and 7 of the result of
 * Functions.inttoHex.
 */
using WCLHidDevice.HID;
using System.Text;
using System;

namespace IM1100URW
{
    public class DirectIM1100U
    {
        private IM1100UTimer imTimer = new IM1100UTimer();
        private HIDDev _hiddev = new HIDDev();
        private HIDInfo _hidinfo;
        public void Connect(HIDInfo inHidInfo)
        {
            _hidinfo = inHidInfo;
            _hiddev.Open(inHidInfo);
        }
        public void DisConnect()
        {
            _hiddev.Close();
        }
        /// <summary>
        /// Mifare Card Function
        /// </summary>
        public bool SelectCard(MifareParam mpara)
        {
            // Sends the single byte "s", and any reply counts as success. A 10-character reply has
            // its first eight characters reversed in pairs for uid, so "1A2B3C4D" plus two more
            // characters gives "4D3C2B1A"; any other reply is stored as uid unchanged.
            bool result = false;

            string ocCommand = "s";
            byte[] ocValue = System.Text.Encoding.ASCII.GetBytes(ocCommand);
            byte[] incomeBytes = new byte[256];
            int iLength = SerialWrite(ocValue, 1, ref incomeBytes, mpara.FunctionTimeout);
            if (iLength > 0)
            {
                string receivedDataStr = Encoding.ASCII.GetString(incomeBytes, 0, iLength);
                if (receivedDataStr.Length == 10)
                {
                    result = true;
                    mpara.uid = receivedDataStr.Substring(6, 2) + receivedDataStr.Substring(4, 2) + receivedDataStr.Substring(2, 2) + receivedDataStr.Substring(0, 2);
                    return result;
                }
                else
                {
                    result = true;
                    mpara.uid = receivedDataStr;
                    return result;
                }

            }
            else
            {
                return result;
            }

        }
        public bool LoginSector(MifareParam mpara)
        {
            // Sends "l", the sector characters, keyType, keyValue and a carriage return; success
            // means only that the reply contains an "L" somewhere.
            string hexSectorno = Functions.inttoHex(mpara.sectorNo).Substring(6, 2);
            string str = "l" + hexSectorno + mpara.keyType + mpara.keyValue + System.Convert.ToString(System.Convert.ToChar(0x0D));
            byte[] ocValue = System.Text.Encoding.ASCII.GetBytes(str);
            bool result = false;
            byte[] incomeBytes = new byte[256];
            int iLength = SerialWrite(ocValue, 18, ref incomeBytes, mpara.FunctionTimeout);
            if (iLength > 0)
            {
                string receivedDataStr = Encoding.ASCII.GetString(incomeBytes, 0, iLength);
                int start = receivedDataStr.IndexOf("L", 0, receivedDataStr.Length);
                if (start >= 0)
                {
                    result = true;
                }
            }
            return result;
        }
        public bool ReadBlock(MifareParam mpara)
        {
            // The reply must contain "R" plus the block characters and be at least 35 characters
            // long. blockValue then gets the hex text after the first three characters and before
            // the last two, so a 37-character reply passes 32 characters to HexStrToBytes.
            string hexblockno = Functions.inttoHex(mpara.blockNo).Substring(6, 2);
            string ocCommand = "r" + hexblockno + System.Convert.ToString(System.Convert.ToChar(0x0D));
            byte[] ocValue = System.Text.Encoding.ASCII.GetBytes(ocCommand);
            bool result = false;
            byte[] incomeBytes = new byte[256];
            int iLength = SerialWrite(ocValue, 4, ref incomeBytes, mpara.FunctionTimeout);
            if (iLength > 0)
            {
                string receivedDataStr = Encoding.ASCII.GetString(incomeBytes, 0, iLength);
                int start = receivedDataStr.IndexOf("R" + hexblockno, 0, receivedDataStr.Length);
                if (start >= 0)
                {
                    if (iLength >= 35)
                    {
                        mpara.blockValue = Functions.HexStrToBytes(receivedDataStr.Substring(3, receivedDataStr.Length - 5));
                        result = true;
                    }
                }
            }
            return result;
        }
        public bool WriteBlock(MifareParam mpara)
        {
            bool result = false;
            string hexblockno = Functions.inttoHex(mpara.blockNo).Substring(6, 2);

            // The command is always 36 bytes: "w" and the block characters, then 32 raw bytes of
            // blockValue, then a carriage return at index 35. A blockValue shorter than 32 bytes
            // makes Array.Copy throw.
            byte[] ocValue = new byte[36];
            string str = "w" + hexblockno;
            byte[] writeCommand = System.Text.Encoding.ASCII.GetBytes(str);
            Array.Copy(writeCommand, 0, ocValue, 0, 3);
            Array.Copy(mpara.blockValue, 0, ocValue, 3, 32);
            ocValue[35] = System.Convert.ToByte((System.Convert.ToChar(0x0D)));
            byte[] incomeBytes = new byte[256];
            int iLength = SerialWrite(ocValue, 36, ref incomeBytes, mpara.FunctionTimeout);
            if (iLength > 0)
            {
                string receivedDataStr = Encoding.ASCII.GetString(incomeBytes, 0, iLength);
                int start = receivedDataStr.IndexOf("W" + hexblockno, 0, receivedDataStr.Length);
                if (start >= 0)
                {
                    if (iLength >= 35)
                    {
                        result = true;
                    }

                }
            }
            return result;
        }
        public bool WriteKey(MifareParam mpara)
        {
            bool result = false;
            // Changes the key bytes of the sector's fourth block, sectorNo * 4 + 3, so sector 2
            // gives block 11. After a read that passes the same checks as ReadBlock, it writes the
            // block back. Reply characters 3 to 14 are replaced by the first 12 ASCII bytes of
            // keyValue, and characters 15 to 34 are kept.
            int trailerblockno = mpara.sectorNo * 4 + 3;
            string hextrailerblockno = Functions.inttoHex(trailerblockno).Substring(6, 2);
            string ocCommand = "r" + hextrailerblockno + System.Convert.ToString(System.Convert.ToChar(0x0D));
            byte[] ocValue = System.Text.Encoding.ASCII.GetBytes(ocCommand);
            byte[] incomeBytes = new byte[256];
            int iLength = SerialWrite(ocValue, 4, ref incomeBytes, mpara.FunctionTimeout);
            if (iLength > 0)
            {
                string receivedDataStr = Encoding.ASCII.GetString(incomeBytes, 0, iLength);
                int start = receivedDataStr.IndexOf("R" + hextrailerblockno, 0, receivedDataStr.Length);
                if (start >= 0)
                {
                    if (iLength >= 35)
                    {
                        //get r32 data
                        ocValue = new byte[36];
                        Array.Copy(incomeBytes, 3, ocValue, 0, 32);
                        string str = "w" + hextrailerblockno;
                        byte[] writeCommand = System.Text.Encoding.ASCII.GetBytes(str);
                        Array.Copy(writeCommand, 0, ocValue, 0, 3);
                        byte[] bypt = System.Text.Encoding.ASCII.GetBytes(mpara.keyValue);
                        // keyValue needs at least 12 characters, or this copy throws.
                        Array.Copy(bypt, 0, ocValue, 3, 12);
                        Array.Copy(incomeBytes, 15, ocValue, 15, 20);
                        ocValue[35] = System.Convert.ToByte((System.Convert.ToChar(0x0D)));
                        incomeBytes = new byte[256];
                        iLength = SerialWrite(ocValue, 36, ref incomeBytes, mpara.FunctionTimeout);
                        if (iLength > 0)
                        {
                            receivedDataStr = Encoding.ASCII.GetString(incomeBytes, 0, iLength);
                            start = receivedDataStr.IndexOf("W" + hextrailerblockno, 0, receivedDataStr.Length);
                            if (start >= 0)
                            {
                                if (iLength >= 35)
                                {
                                    result = true;
                                }

                            }
                        }

                    }
                }
            }

            return result;

        }
        public bool Beep(MifareParam mpara)
        {
            bool result = false;
            // Ocout comes from the Occontrol setter of MifareParam. Success needs a reply of
            // exactly 10 characters, whose first eight are pair-reversed into uid as in
            // SelectCard.
            string ocCommand = "oc"+mpara.Ocout+"\r";
            byte[] ocValue = System.Text.Encoding.ASCII.GetBytes(ocCommand);
            byte[] incomeBytes = new byte[256];
            int iLength = SerialWrite(ocValue, ocValue.Length, ref incomeBytes, mpara.FunctionTimeout);
            if (iLength > 0)
            {
                string receivedDataStr = Encoding.ASCII.GetString(incomeBytes, 0, iLength);
                if (receivedDataStr.Length == 10)
                {
                    result = true;
                    mpara.uid = receivedDataStr.Substring(6, 2) + receivedDataStr.Substring(4, 2) + receivedDataStr.Substring(2, 2) + receivedDataStr.Substring(0, 2);
                    return result;
                }
            }

            return result;
        }
        /// <summary>
        /// Returns the reply length, or 0 when the device is closed or when no report with first
        /// byte 2 arrives before iTimeout milliseconds pass. Such a report holds the length in byte
        /// 1 and the data from byte 2. The data goes into bread, which is then resized to that
        /// length, so callers use a fresh buffer each time.
        /// </summary>
        public int SerialWrite(byte[] bsend, int isendLen, ref byte[] bread, double iTimeout)
        {
            int iLength = 0;
            if (_hiddev.IsOpen)
            {
                System.Threading.Thread.Sleep(0);

                byte[] bSend = doHIDSendData(bsend);
                byte[] bReceivedData = new byte[64];

                _hiddev.Write(bSend);
                imTimer.Start(iTimeout);
                // Reads a report and stops at a first byte of 2; otherwise it sleeps 10 ms and
                // tries again, until the shared timer sets timedout.
                while (!imTimer.timedout)
                {
                    _hiddev.Read(bReceivedData);
                    if (bReceivedData.Length > 0)
                    {
                        if (bReceivedData[0] == 2)
                        {
                            break;
                        }
                    }
                    System.Threading.Thread.Sleep(10);
                }

                if (bReceivedData.Length > 0)
                    if (bReceivedData[0] == 2)
                    {
                        // A stated length above 62 reaches past the 64-byte report and makes
                        // Array.Copy throw.
                        int ilen = bReceivedData[1];
                        Array.Copy(bReceivedData, 2, bread, 0, ilen);
                        Array.Resize(ref bread, ilen);
                        iLength = ilen;
                    }
            }
            return iLength;
        }

        /// <summary>
        /// Byte 0 is 0x01 and byte 1 is the payload length; the payload follows from byte 2, and
        /// the rest stays zero. A four-byte command gives 0x01, 0x04, its four bytes and 58 zeros.
        /// A payload over 62 bytes makes Array.Copy throw.
        /// </summary>
        public byte[] doHIDSendData(byte[] bSend)
        {
            byte[] bTemp = new byte[64];

            bTemp[0] = 0x01;
            bTemp[1] = System.Convert.ToByte(bSend.Length);
            Array.Copy(bSend, 0, bTemp, 2, bSend.Length);
            Array.Resize(ref bSend, bSend.Length + 2);
            return bTemp;
        }
        
    }
}
