/*
 * Base for every node of the device tree. OnMessage handles messages of the node's own type
 * through virtual hooks and routes child types to a child found or created by id, so a message
 * walks down the tree one stage at a time. Each node keeps a current state list and reports it,
 * along with events and system messages, to the core through CoreSenderSingleton. Link and reset
 * changes spread down to all children.
 */
using ITV.Misc;
using QuadeDor.fenvabex_run.Properties;
using SharpHandlers;
using SharpUtils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeDor
{
    /// <summary>
    /// Базовый класс объектов дерева
    /// </summary>
    internal abstract class TreeBase : IntellectMessageHandler
    {
        /// <summary>
        /// The creating message, replaced on SET_PARAMS; it supplies the type, id and parameters of
        /// every message this node sends.
        /// </summary>
        protected Msg _params;
        protected TreeBase _parent;
        /// <summary>
        /// Item1 is the child's source type, matched against the type from isMyChildType; Item2 is
        /// the child's source id; Item3 is the node.
        /// </summary>
        protected List<Tuple<string, string, TreeBase>> _childs;
        /// <summary>
        /// Created fresh on INIT or ENABLE_OBJ, so it is null before then; an empty list is
        /// reported as NORM.
        /// </summary>
        protected List<string> _currentStates;
        /// <summary>
        /// The number of consecutive link failures allowed before going offline; _failConnect
        /// counts them.
        /// </summary>
        protected int _countReconnect;
        protected int _failConnect;

        protected abstract int getAddressStage();

        internal abstract void ProcessEvent(DeviceEvent e);

        internal TreeBase(string id)
            : base(id)
        {
            _childs = new List<Tuple<string, string, TreeBase>>();
        }

        internal string GetCoreId()
        {
            return _params.SourceId;
        }

        internal TreeBase(Msg prms, TreeBase parent)
            : base(prms.SourceId)
        {
            _params = prms;
            _parent = parent;
            _childs = new List<Tuple<string, string, TreeBase>>();
        }

        protected void notifyCmdDoneWithOp(Msg sourceReaction, string info)
        {
            if (!string.IsNullOrWhiteSpace(info))
            {
                Msg message = new Msg(_params.SourceType, _params.SourceId, "SYSTEM_MESSAGE");
                message.SetParam("param0", string.Format("{0}: {1}.", Resources.OpEchoCmdDone, info));
                if (sourceReaction.ContainsParam("operator"))
                {
                    message.SetParam("param1", sourceReaction.GetParam("operator"));
                }
                CoreSenderSingleton.SendToCore(message);
            }
        }

        /// <summary>
        /// Adds or removes st and sends the states only when the list changes. sendIfNotChanged
        /// controls the event ev: null never sends it, true always does, and false only when the
        /// state changed, so adding a state already present with false sends nothing.
        /// </summary>
        internal void ChangeStateWithEvent(bool isRemove, string st, string ev, bool? sendIfNotChanged = true, string param0 = "")
        {
            bool hasThisState = _currentStates.Contains(st);            
            bool needSendState = true;            
            if (isRemove && hasThisState)
            {
                _currentStates.Remove(st);                
                sendStates();
            }
            else if (!isRemove && !hasThisState)
            {                
                _currentStates.Add(st);                
                sendStates();                
            }
            else            
                needSendState = false;            
            if (!sendIfNotChanged.HasValue || !sendIfNotChanged.Value && !needSendState) return;            
            sendMessage(ev, param0);
        }

        protected void doLinkRoutine(bool link, string param0 = "")
        {
            if (!link)
            {
                // With _countReconnect at 2, the first and second failures return here and the
                // third goes offline; any success resets the count.
                _failConnect++;
                if (_failConnect <= _countReconnect) return;
            }
            _failConnect = 0;
            // Going online drops OFFLINE and adds NORM, going offline drops NORM and adds OFFLINE,
            // and other states stay. States are sent only when one of these changed.
            bool state = _currentStates.Remove(link ? "OFFLINE" : "NORM");
            if (!_currentStates.Contains(link ? "NORM" : "OFFLINE"))
            {
                _currentStates.Add(link ? "NORM" : "OFFLINE");
                state = true;
            }
            if (state)
                sendStates();
            // Only the root reports LINK_OK or LINK_LOST; children just update their states.
            if (this is FenvabexRoot)
            {
                sendMessage(link ? "LINK_OK" : "LINK_LOST", param0);
            }
            // Each child applies its own failure count, so it can go offline later than this node.
            _childs.ForEach(c => c.Item3.doLinkRoutine(link));
        }

        internal void SendSysMessage(string message)
        {
            CoreSenderSingleton.SendToCore(new Msg(_params.SourceType, _params.SourceId, "SYSTEM_MESSAGE", string.Format("param0<{0}>", message)));
        }

        protected void sendStates()
        {            
            CoreSenderSingleton.SendToCore(CoreMessageHelper.GetSetStateMessage(
                _params.SourceType, 
                _params.SourceId, 
                _currentStates.Count == 0 ? new string[] { "NORM" } : _currentStates.ToArray()));
        }

        protected void sendMessage(string action, string param0 = "")
        {
            Msg msg = new Msg(_params.SourceType, _params.SourceId, action);
            if (!string.IsNullOrEmpty(param0))
                msg.SetParam("param0", param0);
            CoreSenderSingleton.SendToCore(msg);
        }

        internal int Number
        {
            get
            {
                // The root, of type FENVABEX, is numbered by its port, and every other node by its
                // number parameter.
                return _params.SourceType == "FENVABEX" ? _params.GetParamAsInt32("port") : _params.GetParamAsInt32("number");
            }
        }

        /// <summary>
        /// Walks up the parents and returns the first whose type is exactly T, not a subclass, or
        /// null when none matches.
        /// </summary>
        internal T GetParent<T>()
            where T : class
        {
            if (_parent == null) return null;
            if (_parent.GetType() == typeof(T))
                return _parent as T;
            return _parent.GetParent<T>();
        }

        protected virtual bool isMyChildType(string type, out string parentType)
        {
            parentType = string.Empty;
            return false;
        }

        protected virtual void onInit(Msg message)
        {
        }

        protected virtual void onSetParams(Msg message)
        {
        }

        protected virtual void onMessage(Msg message)
        {
        }

        protected virtual void onDelete()
        {
        }

        public override void Release() { }        
        
        /// <summary>
        /// Adds a non-empty new state and drops NORM; nothing happens when the state is empty or
        /// already present.
        /// </summary>
        protected void injectStateAndSend(string state)
        {
            if (!string.IsNullOrEmpty(state) && !_currentStates.Contains(state))
            {
                if (_currentStates.Contains("NORM"))
                    _currentStates.Remove("NORM");
                _currentStates.Add(state);
                sendStates();
            }
        }

        internal void ProcessReset()
        {
            // Skips the send when the list is already just NORM, but still resets every child.
            if (_currentStates.Count() != 1 || !_currentStates.Contains("NORM"))
            {
                _currentStates.Clear();
                _currentStates.Add("NORM");
                sendStates();
            }
            _childs.ForEach(c => c.Item3.ProcessReset());
        }

        public override void OnMessage(ref Msg msg)
        {
            string nearestParentType;
            if (msg.SourceType == "FENVABEX" && msg.Action == "INIT")// запоминаю порт сразу же, корень дерева или ветка
                _params = msg;
            // For messages of this node's own type, INIT and ENABLE_OBJ break out of the switch to
            // rebuild the state list below; the other actions return after their hook.
            if (msg.SourceType == _params.SourceType)
            {
                switch (msg.Action)
                {
                    case "INIT":
                        break;
                    case "ENABLE_OBJ":
                        break;
                    case "SET_PARAMS":
                        // The hook sees the new message while _params still holds the old one.
                        onSetParams(msg);
                        _params = msg;
                        return;
                    case "DELETE":
                    case "DISABLE_OBJ":
                        onDelete();
                        return;
                    default:
                        onMessage(msg);
                        return;
                }
                _currentStates = new List<string>();
                if (msg.ContainsParam("initial_state"))
                {
                    // For example, initial_state "FIRE+FAULT" gives the list FIRE, FAULT.
                    _currentStates.AddRange(msg.GetParam("initial_state").Split(new char[] { '+' }, StringSplitOptions.RemoveEmptyEntries));
                }
                onInit(msg);
            }
            else if (isMyChildType(msg.SourceType, out nearestParentType))
            {
                // The child id is the source id cut to one stage deeper than this node, so
                // messages for grandchildren reach the child on their path.
                string childId = FenvabexUtils.GetIdByStage(msg.SourceId, getAddressStage() + 1);
                Tuple<string, string, TreeBase> receiver = _childs.FirstOrDefault(x => x.Item1 == nearestParentType && x.Item2 == childId);
                // Only INIT creates a child. Any other action for an unknown child throws, and so
                // does INIT with an unlisted type.
                if (receiver == null && msg.Action == "INIT")
                {
                    TreeBase child;
                    switch (msg.SourceType)
                    {
                        case "FENVABEX_INPUT":
                            child = new FenvabexInput(msg, this);
                            break;
                        case "FENVABEX_OUTPUT":
                            child = new FenvabexOutput(msg, this);
                            break;
                        case "FENVABEX_LOOP":
                            child = new FenvabexLoop(msg, this);
                            break;
                        case "FENVABEX_SENSOR":
                            child = new FenvabexSensor(msg, this);
                            break;
                        case "FENVABEX_AREA":
                            child = new FenvabexArea(msg, this);
                            break;
                        case "FENVABEX_ZONE":
                            child = new FenvabexZone(msg, this);
                            break;
                        default:
                            throw new InvalidOperationException(Resources.IncorrectTree);
                    }
                    receiver = new Tuple<string, string, TreeBase>(msg.SourceType, msg.SourceId, child);
                    _childs.Add(receiver);
                }
                else if (receiver == null && msg.Action != "INIT")
                    throw new InvalidOperationException(Resources.IncorrectTree);
                if (receiver != null)
                {
                    receiver.Item3.OnMessage(ref msg);
                    // The child is removed only when the DELETE is for the child itself, not for
                    // one of its descendants.
                    if (msg.Action == "DELETE" && receiver.Item2 == msg.SourceId)
                        _childs.Remove(receiver);
                }
            }
        }
    }
}
