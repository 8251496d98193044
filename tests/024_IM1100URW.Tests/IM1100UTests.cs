/*
 * Drives the reader driver classes on a connected device. The constructor marks the reader
 * attached, puts a card with a fixed four-byte UID into it, finds the device by vendor and product
 * id and connects. Tests then select the card, log into sector 1 and read or write blocks through
 * the shared MifareParam, whose fields carry inputs and results both ways. The batch test runs the
 * same steps as a Job list through IM1100UDevice asynchronously.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using IM1100URW;
using WCLHidDevice;
using WCLHidDevice.HID;
using Xunit;

// Jobs through DirectIM1100U/MifareParam as 023_ExtentionLib drives them; the reader is stubs/WCLHidDevice's simulated IM-1100U.
public class IM1100UJobs
{
    readonly DirectIM1100U dev = new DirectIM1100U();
    /// <summary>
    /// Block 5 lies in sector 1, which spans blocks 4 to 7 with four blocks per sector.
    /// </summary>
    readonly MifareParam mp = new MifareParam { FunctionTimeout = 10, keyType = "AA", keyValue = "FFFFFFFFFFFF", sectorNo = 1, blockNo = 5 };

    public IM1100UJobs()
    {
        Im1100UReader.Attached = true;
        // The UID bytes BD B3 E0 03 are reported reversed, as 03E0B3BD.
        Im1100UReader.Card = new MifareCard(new byte[] { 0xBD, 0xB3, 0xE0, 0x03 });
        HIDInfo inf = new HIDInfo("IM-1100U", "", "", "", 1155, 22353);
        // doGetHID fills inf by ref with the found device before Connect uses it.
        Assert.True(FindIM1100U.doGetHID(ref inf));
        dev.Connect(inf);
    }

    static string Hex(byte[] b) => Functions.Bytes2HexStr(b);

    [Fact]
    public void SelectCard_GivesReversedUid_AndNothingAfterDisconnect()
    {
        Assert.True(dev.SelectCard(mp));
        Assert.Equal("03E0B3BD", mp.uid);
        dev.DisConnect();
        Assert.False(dev.SelectCard(mp));
    }

    [Fact]
    public void LoginAndWriteBlock_ThenReadBlock_GivesWrittenBytes()
    {
        Assert.True(dev.SelectCard(mp) && dev.LoginSector(mp));
        // 32 hex characters of text go in, and the read returns the 16 raw bytes. "3030" in the
        // text becomes the bytes 0x30 0x30, which Hex shows as "3030" again.
        mp.blockValue = Encoding.ASCII.GetBytes("30303030343200000000000000000000");
        Assert.True(dev.WriteBlock(mp));
        mp.blockValue = new byte[32];
        Assert.True(dev.ReadBlock(mp));
        Assert.Equal("30303030343200000000000000000000", Hex(mp.blockValue));
    }

    [Fact]
    public void WriteKey_ReplacesKeyA_KeepsAccessBitsAndKeyB()
    {
        dev.SelectCard(mp); dev.LoginSector(mp);
        mp.keyValue = "A1B2C3D4E5F6";
        Assert.True(dev.WriteKey(mp));
        mp.keyValue = "FFFFFFFFFFFF";
        Assert.False(dev.SelectCard(mp) && dev.LoginSector(mp));
        mp.keyValue = "A1B2C3D4E5F6";
        Assert.True(dev.SelectCard(mp) && dev.LoginSector(mp));
        // Block 7 is the sector trailer: key A reads back as zeros, and access bits FF078069 and
        // key B FFFFFFFFFFFF are unchanged.
        mp.blockNo = 7;
        Assert.True(dev.ReadBlock(mp));
        Assert.Equal("000000000000FF078069FFFFFFFFFFFF", Hex(mp.blockValue));
    }

    [Fact]
    public void Beep_SetsBeepOrLed_AndReportsUid()
    {
        // Occontrol "01" sets the beep value and "00" sets the LED value; the uid is filled in as
        // well.
        mp.Ocbeep = "02"; mp.Occontrol = "01";
        Assert.True(dev.Beep(mp));
        mp.Ocled = "03"; mp.Occontrol = "00";
        Assert.True(dev.Beep(mp));
        Assert.Equal("02|03|03E0B3BD", Im1100UReader.Beep + "|" + Im1100UReader.Led + "|" + mp.uid);
    }

    [Fact]
    public void WrongKeyOrNoLogin_RefusesReadAndWrite()
    {
        dev.SelectCard(mp);
        // The card is selected but the sector is not logged in, so the read is refused.
        Assert.False(dev.ReadBlock(mp));
        mp.keyType = "BB"; mp.keyValue = "000000000000";
        Assert.False(dev.LoginSector(mp));
        mp.blockValue = Encoding.ASCII.GetBytes(new string('1', 32));
        Assert.False(dev.WriteBlock(mp));
    }

    [Fact]
    public void NoCard_LoginAndBeepFail()
    {
        Im1100UReader.Card = null;
        // Without a card, both login and beep fail.
        Assert.False(dev.LoginSector(mp));
        Assert.False(dev.Beep(mp));
    }

    [Fact]
    public void Batch_SelectLoginWriteRead_ThroughIM1100UDevice()
    {
        var jobs = new List<Job> { new Job { functionType = "SelectCard" }, new Job { functionType = "LoginKey", sectorNo = 1, keyType = "AA", keyValue = "FFFFFFFFFFFF" },
            new Job { functionType = "WriteBlock", blockNo = 5, blockValue = Encoding.ASCII.GetBytes("30303030343200000000000000000000") }, new Job { functionType = "ReadBlock", blockNo = 5 } };
        var batch = new IM1100UDevice("", jobs);
        var done = new ManualResetEventSlim();
        batch.DLSyncCompleted += (s, e) => done.Set();
        batch.DLSyncAsync();
        Assert.True(done.Wait(10000));
        // The SelectCard job reports the UID as 10 decimal digits: 0x03E0B3BD is 65057725,
        // zero-padded to 0065057725.
        Assert.Equal(new[] { "0065057725", "Select Success", "Login Sector 01 OK\r\n", "Write Block05 OK\r\n", "Read Block05 OK\r\n", "OK." }, new[] { jobs[0].uid }.Concat(jobs.Select(j => j.Info)).Concat(new[] { batch.smsg }));
        Assert.Equal("30303030343200000000000000000000", Encoding.ASCII.GetString(jobs[3].retblockValue));
    }

    [Fact]
    public void Conversions()
    {
        // Numbers become 8 hex digits, binary text is read as base 2 ("101" is 5), and Reverse
        // reverses characters ("0A1F" becomes "F1A0").
        Assert.Equal("0000000B", Functions.inttoHex(11));
        Assert.Equal(0x03E0B3BD, Functions.bhextoint("03E0B3BD"));
        Assert.Equal(5, Functions.bintoint("101"));
        Assert.Equal("00000101", Functions.bytetobin(5));
        Assert.Equal("0A1F", Hex(Functions.HexStrToBytes("0A1F")));
        Assert.Equal("F1A0", Functions.Reverse("0A1F"));
        Assert.Equal(new DateTime(2001, 2, 3, 4, 13, 10), Functions.GetTimeFrom4Bytes(0x4A, 0x43, 0x86, 0x04));
    }

    [Fact]
    public void GetDataFromTxt_HeaderQuotesAndShortRows()
    {
        string f = Path.GetTempFileName();
        // The header row names the columns, the blank line is skipped, and quotes and surrounding
        // spaces are trimmed. The short row's missing field comes back empty.
        File.WriteAllText(f, "uid;name\n\n\"03E0B3BD\" ; Ann \nBB\n");
        string err = "";
        var t = Functions.GetDataFromTxt(f, ';', '"', true, 1, ref err).Tables[0];
        Assert.Equal("name|Ann|BB|", t.Columns[1].ColumnName + "|" + t.Rows[0][1] + "|" + t.Rows[1][0] + "|" + t.Rows[1][1]);
    }
}
