/*
 * Keeps the set of active state names for one server object and sends the whole set as that
 * object's state after every change, with CONTROL present whenever nothing else is.
 */
#region

using System;
using System.Collections;
using System.Collections.Concurrent;
using SharpUtils;
using System.Linq;
using SharpUtils.Extensions;

#endregion

namespace QuadeDor.run.Utils
{
    internal class States : IEnumerable
    {
        private readonly string typeDevice;
        private readonly string idDevice;
        private readonly ConcurrentDictionary<string, bool> states = new ConcurrentDictionary<string, bool>();

        internal States(string typeDevice, string idDevice)
        {
            this.typeDevice = typeDevice;
            this.idDevice = idDevice;
            // Removing the empty name changes nothing, so this only adds CONTROL and sends the
            // first state.
            RebuildStates(string.Empty, false);
        }

        internal void RebuildStates(string typeEvent, bool status)
        {
            // A true status adds the name and a false one removes it; adding a name already
            // present or removing an absent one changes nothing.
            if (!status)
                states.TryRemove(typeEvent, out status);
            else
                states.TryAdd(typeEvent, status);

            SwitchControlMode(true);
            SendStates();
        }

        /// <summary>
        /// Если не осталось ни одгного состояния, добавляем контрол режим
        /// </summary>
        /// <param name="status">Статус</param>
        private void SwitchControlMode(bool status)
        {
            // All is true for an empty set, so removing FAULT from {FAULT} leaves {} and CONTROL
            // is added; adding ALARM to {CONTROL} then removes CONTROL.
            if (states.Keys.All(x => x.Equals("CONTROL")))
            {
                states.TryAdd("CONTROL", status);
                return;
            }

            states.Keys
                .Where(x => x.Equals("CONTROL"))
                .ForEach(x => states.TryRemove(x, out status));
        }

        private void SendStates()
        {
            TreeBase.SendMessage(
                CoreMessageHelper.GetSetStateMessage(typeDevice, idDevice, states.Keys.ToArray()));
        }

        public IEnumerator GetEnumerator()
        {
            return states.GetEnumerator();
        }
    }
}
