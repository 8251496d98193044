/*
 * Scans a range of bus addresses on a background thread for devices that answer a node-information
 * request, and reports the outcome through three events. Begin stores the bounds and starts
 * readingCycle on a new thread. readingCycle queries each address in turn through the primary port
 * instance, keeps every non-null reply, and raises ReadingEnd when the range is done or a stop was
 * requested. Stop and the loop share the _readInterrupt flag and the _readingThread reference.
 * ReadingBegin is raised on the caller's thread, while ReadingProgress and ReadingEnd are raised
 * on the worker thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ITV.Misc;
using ITV.Misc.Utils;
using QuaroMex.Utils;
using Logger;
using SharpUtils;
using System.Collections;
using Intrepid3;
using QuadeDor.intrepid3_run;
using ITV.Forms;
using Properties = QuadeDor.intrepid3_run.Properties;

namespace QuadeDor
{
    internal class DeviceFinder
    {
        #region >>> access & members defination <<< ////////////////////////////////

        internal event EventHandler<StatusArgs> ReadingBegin; //!<读取开始事件
        internal event EventHandler<EndReadingArgs> ReadingEnd; //!<读取结束事件
        internal event EventHandler<ProgressArgs> ReadingProgress; //!<进度改变事件

        private bool _readInterrupt;                            //!<读取进度中断请求
        private Thread _readingThread;                          //!<执行设备搜索的线程
        private KeyValuePair<byte, byte> _searchBounds;         //!<搜索下限和上限

        #endregion

        #region >>>--------------------------- private function defination ---------------------------<<< ////////////////////////////////

        protected void beginReading(string description)
        {
            // The delegate is copied first, so a handler removed between the null check and the
            // call cannot leave a null to invoke.
            var beginR = ReadingBegin;
            if (beginR != null)
            {
                beginR(this, new StatusArgs(description, false));
            }
        }

        protected void endReading(bool interrupted, string interruptReason, IList<IntrepidPacket> packets)
        {
            var endR = ReadingEnd;
            if (endR != null)
            {
                // When interrupted is false the reason is always the found-count message, so
                // interruptReason is used only for interrupted searches.
                string reason = interrupted ? interruptReason : string.Format(Properties.Resources.DevicesFounded, packets.Count);
                endR(this, new EndReadingArgs(reason, interrupted, packets));
            }
        }

        protected void setProgress(byte progress)
        {
            var progressR = ReadingProgress;
            if (progressR != null)
            {
                progressR(this, new ProgressArgs(progress));
            }
        }

        private void readingCycle()
        {
            //!<检查下界是否小于等于上界:
            if (_searchBounds.Key > _searchBounds.Value)
            {
                endReading(true, Properties.Resources.IncorrectBounds, new List<IntrepidPacket>());
                return;
            }//<! 设置的上界小于下界

            //!<开始查找:
            var devicesList = new List<IntrepidPacket>();
            // The counter is an int, so an upper bound of 255 ends the loop instead of wrapping
            // the byte. The flag is checked before each address, so a stop takes effect only after
            // the current synchronous request returns.
            for (int curr = _searchBounds.Key; curr <= _searchBounds.Value && !_readInterrupt; ++curr)
            {
                var pollAnswer = PortSingleton.PrimaryInstance.SendPacketSyncToDevice(IntrepidPacket.CreateOutPacket(ProtocolConsts.GetSlaveNodeInfCmd, (byte)curr));
                if (pollAnswer != null)
                {
                    devicesList.Add(pollAnswer);
                }

                // Percent done over the range: for bounds 10..20, address 15 gives (5*100)/10 = 50
                // and address 20 gives 100. A one-address range reports 100 directly, which avoids
                // dividing by zero.
                setProgress(_searchBounds.Value == _searchBounds.Key
                    ? (byte)(100)
                    : (byte)(((curr - _searchBounds.Key) * 100) / (_searchBounds.Value - _searchBounds.Key)));    //<! 发送进度事件
            }

            //!<通知搜索结束:
            endReading(_readInterrupt, Properties.Resources.Interrupted, devicesList);
            _readingThread = null;
        }

        #endregion
        #region >>>--------------------------- start function defination ---------------------------<<< ////////////////////////////////

        internal void Begin(KeyValuePair<byte, byte> bounds)
        {
            // A call while a search is running only raises ReadingBegin with the in-progress
            // message; the running search and its bounds are left unchanged.
            if (_readingThread != null && _readingThread.IsAlive)
            {
                beginReading(Properties.Resources.SearchInProgress);
                return;
            }//<! 线程正在运行

            //!<启动线程开始搜索线程:
            _readInterrupt = false;

            //!<设置搜索边界并且启动线程:
            _searchBounds = bounds;
            _readingThread = new Thread(readingCycle);
            beginReading(string.Empty);
            _readingThread.Start();
        }

        internal void Stop()
        {
            if (_readingThread == null || (!_readingThread.IsAlive && _readingThread.ThreadState != System.Threading.ThreadState.Running))
            {
                return;
            }//<! 线程未运行或未运行

            _readInterrupt = true;
            // The worker normally sees the flag and finishes within the 2000 ms wait. If it does
            // not, Interrupt only breaks it out of a blocking wait, sleep or join.
            if (!_readingThread.Join(2000))
            {
                _readingThread.Interrupt();
            }
            _readingThread = null;
        }

        #endregion
    }
}
