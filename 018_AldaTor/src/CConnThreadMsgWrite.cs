/*
 * A message that, when executed, hands its byte array and count to the bound thread's Write,
 * starting at offset zero.
 */
using System;

partial class CConnThreadMsgWrite : CConnThreadMsg
{
    private byte[] arr;
    private UInt32 cnt;

    //---------------------------------------------------
    //  metody publiczne
    //---------------------------------------------------

    public override void Execute()
    {
        this.thr.Write(arr, 0, cnt);
    }
};
