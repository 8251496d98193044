/*
 * Base for objects under a panel; OnEmptyBacnetClient forwards to the nearest TorbeniaPanel, which
 * sends NOT_INIT_BACNET naming this object's type and id.
 */
using SharpUtils;

namespace QuadeDor.torbenia_run.TorbeniaDevices
{
    internal class TorbeniaPanelChildBase : TorbeniaTreeBase 
    {
        #region ctor

        public TorbeniaPanelChildBase(string id, CreateChildDelegate creator, bool deleteOnDisable = true)
            : base(id, creator, deleteOnDisable)
        { }

        public TorbeniaPanelChildBase(ITV.Misc.Msg prms)
            : base(prms)
        { }

        #endregion


        protected void OnEmptyBacnetClient()
        {
            GetParent<TorbeniaPanel>().OnEmptyBacnetClient(CoreType, CoreId);
        }
    }
}
