/*
 * Common base for every device node: each gets a DeviceState whose change event republishes the
 * full state list to the core, plus hooks for location matching and packet delivery.
 */
using ITV.Misc;
using System;
using SharpUtils;
using QuadeDor.Protocol;


namespace QuadeDor
{
    abstract class AbstractTreeBase : TreeBase
    {
        internal abstract Location GetLocation();
        internal int Address
        {
            // Read from the "address" parameter on every access rather than cached.
            get { return ItvParams.GetParamAsInt32("address"); }
        }

        protected internal DeviceState DeviceState { get; protected set; }

        public AbstractTreeBase(string id, CreateChildDelegate creator) : base(id, creator, false, false)
        {
            DeviceState = new DeviceState();
            DeviceState.OnChangeStates += OnSetState;
        } 
        public AbstractTreeBase(Msg prms, string status = "") : base(prms)
        {
            DeviceState = new DeviceState();
            DeviceState.OnChangeStates += OnSetState;

            // The handler is already subscribed, so a non-empty initial status triggers OnSetState
            // and is sent to the core during construction.
            if (!string.IsNullOrEmpty(status)) 
            	DeviceState.SetMainState(status);
        }
        
        protected virtual void OnSetState(object sender, EventArgs e)
        {
            // Sends all states at once, primary first, not just the one that changed.
            Msg setStateMsg = CoreMessageHelper.GetSetStateMessage(CoreType, CoreId, DeviceState.GetStates());
            SendMessage(setStateMsg);
        }
        /// <summary>
        /// Nodes that do not override this ignore every packet routed to them.
        /// </summary>
        internal virtual void ReceiveEvent(QuadeDor.Protocol.Packet partCommand) { }
        
    }
}
