/*
 * Interfaces that objects implement to expose an SDK byte id and LUN, report a maximum count, and
 * take reader-state or report events.
 */
using System;

using static QuadeDor.SDK;
using DevItems;
using DBOServ;

using AplSDKCntrs;
using P = QuadeDor.Params;

namespace QuadeDor
{
    interface ISDKObject
    {
        byte SDKId { get; }
        SDK.LUNs LUN { get; }
    }

    interface IAplNumbered
    {
        Int32 GetMaxCount();
    }

    interface IReaderScChild
    {
        void ProcessState(AplSDKCntrs.AplSCEvent ev);
    }

    interface IReportObject
    {
        void ProcessReport(AplEvent ev);
    }
}
