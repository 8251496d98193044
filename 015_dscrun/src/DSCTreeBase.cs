/*
 * Base class for the tree nodes of this program, built on TreeBase. Static fields hold what all
 * nodes share: the serial transport, the code password, the operator name and the registry of
 * child ids in use. Each node keeps a list of states: UpdateStates(State) changes it, and
 * UpdateStates() prunes it and publishes it as a "|"-joined string. Syncing with the configuration
 * works as mark and sweep. UncheckedAll clears IsChecked across the subtree, and UpdateDevicesTree
 * marks or creates the nodes that match the config and then deletes any left unmarked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ITV.Misc;
using SharpHandlers;
using SharpUtils;
using SharpUtils.Extensions;
using dsc.run.Connection;
using dsc.run.Config;
using dsc.run.Extension;
using dsc.run.Notices;
using dsc.run.Protocol.IT100;
using dsc.run.Properties;
namespace dsc.run
{
    internal abstract class DSCTreeBase : TreeBase
    {
        /// <summary>
        /// Shared by every node, so all commands go out over one serial connection.
        /// </summary>
        protected static PortWorker PortWorker;
        protected static string Password;

        protected internal int Id { get; set; }

        protected ConnectionState Connected { get; set; }

        protected internal static string Name { get; protected set; }

        internal int Number { get; set; }

        protected static string Operator = "";

        internal bool IsChecked { get; set; }

        /// <summary>
        /// Ids handed out by GetFreeId or registered by UpdateField, shared by all nodes and
        /// released when a node is deleted.
        /// </summary>
        internal static List<string> UsingIDs = new List<string>(); 

        internal DSCTreeBase(string id, CreateChildDelegate creator) : base(id, creator, true, false)
        {
            IsChecked = true;
        }

        internal DSCTreeBase(Msg prms) : base(prms)
        {
            IsChecked = true;
        }

        /// <summary>
        /// Each node starts with the TRIG state CONNECTION_LOSS. UpdateStates() never prunes TRIG
        /// entries, and a new TRIG replaces the old one.
        /// </summary>
        protected List<State> MultiStates = new List<dsc.run.Notices.State>
        {
            new State("CONNECTION_LOSS", TypeOfStates.TRIG)
        };

        internal virtual void UpdateField(Msg message)
        {
            UpdateUsingId(CoreId);
        }

        /// <summary>
        /// Has to run before UpdateDevicesTree. Nodes are created with IsChecked set to true, so
        /// without this step the sweep finds nothing to delete.
        /// </summary>
        internal void UncheckedAll()
        {
            IsChecked = false;
            FindAllChildren<DSCTreeBase>().ForEach(c =>
            {
                c.UncheckedAll();
            });
        }

        protected override void onDelete()
        {
            ClearUsingId(CoreId);
        }

        /// <summary>
        /// Empty params are left out of the message; only date and time are always added.
        /// </summary>
        internal void SendMessage(string action, DateTime dateTime, string param0 = "", string param1 = "")
        {
            Dictionary<string, object> p = new Dictionary<string, object>();
            if (!string.IsNullOrEmpty(param0))
            {
                p["param0"] = param0;
            }
            if (!string.IsNullOrEmpty(param1))
            {
                p["param1"] = param1;
            }
            p["date"] = dateTime.ToString("dd-MM-yy");
            p["time"] = dateTime.ToString("HH:mm:ss");
            SendMessage(action, p);
        }

        internal void SendStateMessage(string state)
        {
            SendMessage(CoreMessageHelper.GetSetStateMessage(CoreType, CoreId, state));
        }
        internal void SendNameMessage(string name)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            // For name "Hall" and id "1.2" the resulting name is "Hall [1.2]".
            dict.Add("name", string.Format("{0} [{1}]", name, CoreId));
            SendMessage(CoreMessageHelper.GetUpdateObjectMessage(CoreType, CoreId, dict));
        }

        public virtual void UpdateStatesAllChildren(State state)
        {
            FindAllChildren<DSCTreeBase>().ForEach(c =>
            {
                c.UpdateStates(state);
                c.UpdateStatesAllChildren(state);
            }
             );
        }

        /// <summary>
        /// Inactive states that have been acknowledged are dropped by UpdateStates(), so an ended
        /// alarm stays listed until acknowledged. The event carries the localized operator label
        /// and the stored operator name.
        /// </summary>
        public virtual void Acknowledge()
        {
            MultiStates.FindAll(s => s.IsNeedToAcknowledge == true ).ForEach(s => s.IsAcknowledge = true);
            UpdateStates();
            SendMessage("ACKNOWLEDGED", DateTime.Now, dsc.run.Properties.Resources.Operator, Operator);
        }

        /// <summary>
        /// Uses State.ToString for each entry: a TRIG "CONNECTION_LOSS" and an active "X" give
        /// "CONNECTION_LOSS|X".
        /// </summary>
        private string CreateUpdateStateMessage()
        {
            return string.Join("|", MultiStates);
        }

        public virtual void UpdateStates()
        {
            // Keeps TRIG states, active states and inactive states still waiting for
            // acknowledgement; everything else is removed before publishing.
            MultiStates.RemoveAll(s => s.Type != TypeOfStates.TRIG && s.IsActive == false && (s.IsNeedToAcknowledge == false || s.IsAcknowledge == true));
            var message = CreateUpdateStateMessage();
            SendStateMessage(message);
        }

        /// <summary>
        /// TRIG replaces any earlier TRIG. ON reactivates an entry with the same name or adds the
        /// new state. OFF deactivates an entry with the same name and ignores unknown names. OTHER
        /// changes nothing. In every case the list is then pruned and published.
        /// </summary>
        public virtual void UpdateStates(State state)
        {
            if (state.Type == TypeOfStates.TRIG)
            {
                MultiStates.RemoveAll(s => s.Type == TypeOfStates.TRIG);
                MultiStates.Add(state);
            }
            else if(state.Type == TypeOfStates.ON)
            {
                var s = MultiStates.Find(s1 => s1.Name == state.Name);
                if (s != null)
                {
                    s.IsActive = true;
                }
                else
                {
                    MultiStates.Add(state);
                }
            }
            else if(state.Type == TypeOfStates.OFF)
            {
                var s = MultiStates.Find(s1 => s1.Name == state.Name);
                if (s != null)
                {
                    s.IsActive = false;
                }
            }
            UpdateStates();
        }

        internal virtual void ProcessingState(State state, string param0 = "")
        {
            // Non-OTHER states send an event named like "IN_ALARM_ON" and also update the
            // published list. OTHER states only send an event named after the state.
            if(state.Type != TypeOfStates.OTHER)
            {
                SendMessage(state.GetEventName(), param0);
                UpdateStates(state);
            }
            else
            {
                SendMessage(state.ToString(), param0);
            }
        }

        /// <summary>
        /// Marks this node, lets each config child remove its number from sibling nodes and then
        /// match or create a child here, and finally deletes the children still unmarked.
        /// </summary>
        public virtual void UpdateDevicesTree(ConfigTree tree)
        {
            IsChecked = true;

            foreach (ConfigTree child in tree.Children)
            {
                CheckForDelete(child);
                CheckForEdit(child);
            }
            FindAllChildren<DSCTreeBase>(c => c.IsChecked == false).ForEach(c=> c.DeleteDevice());
        }

        public virtual void CheckForDelete(ConfigTree tree)
        {
            // A number now configured under this node is deleted from every other child of the
            // parent, so a device moved between nodes ends up only here.
            if (GetParent<DSCTreeBase>() != null)
            {
                GetParent<DSCTreeBase>().FindAllChildren<DSCTreeBase>(c => c != this).SelectMany(i => 
                    i.FindAllChildren<DSCTreeBase>(c => c.Number == tree.Number)).ForEach(c => c.DeleteDevice());
            }
        }

        internal void DeleteDevice()
        {
            // Marked as checked so the sweep in UpdateDevicesTree does not select it again.
            IsChecked = true;
            DeleteObject();
            ClearUsingId(CoreId);
        }

        public virtual void CheckForEdit(ConfigTree tree)
        {
            // Only the first node with this number is kept and synced recursively, and the others
            // are deleted. If there is no match, the config entry creates a new node under this
            // node's id.
            var freeDevices = FindAllChildren<DSCTreeBase>(c => c.Number == tree.Number);
            if (freeDevices.Count > 0)
            {
                freeDevices.Skip(1).ForEach(c => c.DeleteDevice());
                freeDevices[0].UpdateDevicesTree(tree);
            }
            else
            {
                tree.Create(CoreId);
            }
        }

        /// <summary>
        /// For parentId "3" it tries "3.1", "3.2" and so on up to MAX_DEVICE_SIZE, reserves the
        /// first unused id and returns it. If all are taken it returns an empty string.
        /// </summary>
        internal static string GetFreeId(string parentId)
        {
            for (int i = 1; i <= Notices.Consts.MAX_DEVICE_SIZE; i++)
            {
                string newId = string.Format("{0}.{1}", parentId, i);
                if (UsingIDs.Contains(newId) == false)
                {
                    UsingIDs.Add(newId);
                    return newId;
                }
            }
            return string.Empty;
        }

        internal void ClearUsingId(string id)
        {
            UsingIDs.Remove(id);
        }

        internal void UpdateUsingId(string id)
        {
            // Skips ids already registered, so repeated UpdateField calls add no duplicates and a
            // single Remove frees the id.
            if(UsingIDs.Contains(id) == false)
            {
                UsingIDs.Add(id);
            }
        }
    }
}
