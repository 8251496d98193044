/*
 * Holds the IP address and port for its devices and gets the BacnetClient for that IP from the
 * root. When parameters change, the root is asked to reconnect from the old IP to the new one. If
 * that succeeds, every direct TorbeniaDevice child refetches its objects. If it fails, the panel
 * sends INVALID_SET and writes the old ip_addr and ip_port back through UpdateObject.
 */
using System.IO.Bacnet;
using QuadeDor.torbenia_run.BacnetLibrary;
using QuadeDor.torbenia_run.Utils;
using SharpUtils;

namespace QuadeDor.torbenia_run.TorbeniaDevices
{
    internal class TorbeniaPanel : TorbeniaTreeBase
    {
        #region fields

        /// <summary>
        /// Set before writing the old settings back, so the next onSetParams call returns without
        /// asking the root to reconnect again.
        /// </summary>
        private volatile bool _isSettingsRevert = false;

        #endregion

        #region properties

        internal BacnetClient BacnetClient
        {
            // Looked up on every access, so callers get the client for the current IP.
            get { return GetParent<TorbeniaRoot>().GetSuitableBacnetClient(IpAddress); }
        }

        internal string IpAddress 
        { 
            get { return ItvParams.GetParam("ip_addr"); }
        }

        internal int IpPort 
        {
            get { return ItvParams.GetParamAsInt32("ip_port"); }
        }

        #endregion

        #region ctor

        public TorbeniaPanel(string id, CreateChildDelegate creator, bool deleteOnDisable = true)
            : base(id, creator, deleteOnDisable)
        { }

        public TorbeniaPanel(ITV.Misc.Msg prms)
            : base(prms)
        { }

        #endregion

        protected override void onSetParams(ITV.Misc.Msg oldParams)
        {
            base.onSetParams(oldParams);

            if (_isSettingsRevert)
            {
                _isSettingsRevert = false;
                return;
            }

            if (GetParent<TorbeniaRoot>().ReinitConnectionSettings(oldParams.GetParam("ip_addr"), IpAddress))
            {
                FindAllChildren<TorbeniaDevice>(false).ForEach(d => d.UpdateIpAddress());
                return;
            }

            _isSettingsRevert = true;

            CoreMessageSender.Send(CoreType, CoreId, "INVALID_SET");
            var settings = new System.Collections.Generic.Dictionary<string, object>();
            settings["ip_addr"] = oldParams.GetParam("ip_addr");
            settings["ip_port"] = oldParams.GetParam("ip_port");
            UpdateObject(settings);
        }

        internal void OnEmptyBacnetClient(string senderCoreType, string senderCoreId)
        {
            // The sender's type and id go into the message text, so the report names which object
            // had no client.
            CoreMessageSender.Send(CoreType, CoreId, "NOT_INIT_BACNET",
                $"{senderCoreType}: {senderCoreId}");
        }
    }
}
