/*
 * Diagnostics window that holds one tab per registered controller id, each tab containing an
 * IntrepidDiagControl. AddMTP creates the tab. UpdateSegmentsData and PushCableData route data to
 * the control registered under the given id, and data for an unregistered id is dropped. Closing
 * the window only hides it, so the tabs and their controls persist.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Intrepid3;
using QuadeDor.intrepid3_run;
using ITV.Misc.Utils;
using SharpUtils;

namespace QuadeDor
{
    /*-*///////////////////////////诊断界面/*-*/
    public class NotifyStatusArgs : EventArgs
    {
        #region >>> access & members defination <<< ////////////////////////////////

        internal string Info { get; private set; }

        #endregion
        #region >>>--------------------------- start function defination ---------------------------<<< ////////////////////////////////

        internal NotifyStatusArgs(string info)
        {
            Info = info;
        }

        #endregion
    }

    public partial class PerformanceForm : Form
    {
        #region >>> access & members defination <<< ////////////////////////////////

        /// <summary>
        /// Maps a controller id to its diagnostics control. Entries are only added, never removed.
        /// </summary>
        private Dictionary<string, IntrepidDiagControl> _diagCtrltoMTPIdSync;

        #endregion

        #region >>>--------------------------- start function defination ---------------------------<<< ////////////////////////////////

        public PerformanceForm()
        {
            InitializeComponent();
            _diagCtrltoMTPIdSync = new Dictionary<string, IntrepidDiagControl>();
        }
        internal void AddMTP(string mtpId, string mtpName)
        {
            // A repeated id keeps the existing tab, so calling AddMTP twice does not create a
            // second page.
            if (_diagCtrltoMTPIdSync.ContainsKey(mtpId))
            {
                return;
            }
            //!<创建新的诊断界面:
            var newMTP = new IntrepidDiagControl();
            _diagCtrltoMTPIdSync[mtpId] = newMTP;

            //!<添加到界面中:
            var newTab = new TabPage(mtpName);
            newTab.Controls.Add(newMTP);
            diagTab.TabPages.Add(newTab);
        }
        internal void UpdateSegmentsData(string mtpId, string id, string name, bool isCableA, byte begin, byte end)
        {
            IntrepidDiagControl diagCtrl;
            if (_diagCtrltoMTPIdSync.TryGetValue(mtpId, out diagCtrl))
            {
                diagCtrl.UpdateSegmentData(id, name, isCableA, begin, end);
            }//<! 找到界面
        }
        /// <summary>
        /// Called from device reply handling with 54-byte blocks for MTP and PM controllers.
        /// </summary>
        internal void PushCableData(string mtpId, byte[] rawData)
        {
            IntrepidDiagControl diagCtrl;
            if (_diagCtrltoMTPIdSync.TryGetValue(mtpId, out diagCtrl))
            {
                diagCtrl.PushCableData(rawData);
            }//<! 找到界面
        }
        #endregion

        #region >>>--------------------------- private function defination ---------------------------<<< ////////////////////////////////

        private void onClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close and hiding keeps this instance and its tabs alive, so it can be
            // shown again and still receive data.
            e.Cancel = true;
            Hide();
        }
        #endregion
    }
}
