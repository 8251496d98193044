/*
 * Carries a finished search's found devices and local end point to OnSearchFinish handlers; the
 * list is the searcher's own instance, not a copy.
 */
using System;
using System.Collections.Generic;

namespace QuadeDor.torbenia_run
{
    internal class TorbeniaNewDeviceEventArgs: EventArgs
    {
        internal List<TorbeniaNewDeviceInfo> NewDeviceList { get; private set; }
        internal string LocalEndPoint { get; private set; }

        internal TorbeniaNewDeviceEventArgs(List<TorbeniaNewDeviceInfo> newDeviceList, string endPoint)
        {
            NewDeviceList = newDeviceList;
            LocalEndPoint = endPoint;
        }
    }
}
