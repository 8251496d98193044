/*
 * Base class for relay output modules. It keeps the relay states as a bitmask, turns requests from
 * child relays into outgoing poll data, and reads relay states and tamper back from poll replies.
 * After a change, the next four polls are skipped so that readback does not overwrite the new
 * states. Subclasses supply the size of the relay data and how to read and pack it.
 */
using ITV.Misc;
using SharpUtils;
using System;
using System.Collections.Generic;

namespace QuadeDor
{
    abstract class IntrepidROM : IntrepidDeviceObj
    {
        /// <summary>
        /// Number of relay-state bytes; the tamper byte follows them in the reply, and ExtPollData
        /// starts with this many zero bytes.
        /// </summary>
        protected abstract byte DataRequestPacketSize { get; }

        protected ushort RelayStates { get; set; }
        /// <summary>
        /// Polls skipped since the last change; int.MaxValue means no change is pending.
        /// </summary>
        protected int RelayChangeTries { get; set; }

        protected abstract ushort GetUserDataFromPacket(IntrepidPacket pollPacket);

        protected abstract void UpdateExtPollData(IntrepidPacket pollPacket);

        protected abstract List<byte> ConvertRelayStatesToByteList();

        internal IntrepidROM(Msg message): base(message)
        {
            // Starting at int.MaxValue means polls are processed from the first one.
            RelayChangeTries = int.MaxValue;
            // The relay status parameter is required, and construction fails without it.
            if (!message.ContainsParam(IntrepidParams.RelayStatus))
            {
                throw new ArgumentException(intrepid3_run.Properties.Resources.RelayStatesError);
            }
            RelayStates = (ushort)message.GetParamAsInt32(IntrepidParams.RelayStatus);
            ExtPollData.AddRange(new byte[DataRequestPacketSize]);
        }

        public void ChangeRelayStates(byte relayNumber, bool shouldToTurnOn)
        {
            // Example: relay 3 gives mask 8; if RelayStates is 0x05 and the relay is to be turned
            // on, it becomes 0x0D.
            int currentStatus = 1 << relayNumber;
            var isOnNow = (RelayStates & currentStatus) != 0;
            if (isOnNow == shouldToTurnOn)
            {
                return;
            }

            RelayChangeTries = 0;
            if (shouldToTurnOn)
            {
                RelayStates |= (ushort)currentStatus;
            }
            else
            {
                // Subtracting clears the bit here because the check above proved the bit is set.
                RelayStates -= (ushort)currentStatus;
            }
            // Replaces the outgoing data with the packed new states.
            ExtPollData = ConvertRelayStatesToByteList();
        }

        protected void processRelayStatus(ushort newStatuses)
        {
            if (RelayStates == newStatuses)
            {
                return;
            }

            RelayStates = newStatuses;
            // Only a real change is reported to the core, as an object update carrying the new
            // relay status.
            TreeBase.SendMessage(CoreMessageHelper.GetUpdateObjectMessage(CoreType, CoreId, new Dictionary<string, object> { { IntrepidParams.RelayStatus, RelayStates } }));
        }

        protected override void processPollEvent(IntrepidPacket pollAnswer)
        {
            // After a change sets tries to 0, values 0 through 3 each skip a poll, so four polls
            // are skipped and the fifth is processed.
            if (RelayChangeTries <= 3)
            {
                RelayChangeTries++;
                return;
            }

            MultiState.ChangeSubState(SubStateMasks.Tamper, pollAnswer.PacketUserData[DataRequestPacketSize] > 0);
            MultiState.ComparePrevAndProcessToCore();
            processRelayStatus(GetUserDataFromPacket(pollAnswer));
            // Copies the states the device reported into the outgoing data, so later polls resend
            // them.
            UpdateExtPollData(pollAnswer);
        }
    }
}
