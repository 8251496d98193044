/*
 * Partition node: turns core actions into IT-100 partition commands and command-output commands,
 * sent over the shared PortWorker and addressed by the partition number. Number is reloaded from
 * the partition_number parameter on init and on every parameter change. It adds one rule to state
 * handling: any trigger state clears an active IN_ALARM entry before the base class processes the
 * state.
 */
using System;
using SharpHandlers;
using SharpUtils;
using ITV.Misc;
using dsc.run.Config;
using dsc.run.Notices;
using dsc.run.Protocol.IT100;
using dsc.run.Protocol;
namespace dsc.run.Devices
{
    internal class Partition : DSCTreeBase
    {
        internal Partition(Msg prms) : base(prms)
        {
        }

        protected override void onInit(Msg message)
        {            
            UpdateField(message);
        }       

        protected override void onMessage(Msg message)
        {
            // Actions not listed here are ignored.
            switch (message.Action)
            {
                case "ACKNOWLEDGE":
                    // Kept in the static field, so the name reported is the operator of the most
                    // recent acknowledgement on any node.
                    Operator = message.GetParam("operator");
                    Acknowledge();
                    break;
                case "ARM_AWAY":
                    PortWorker.Send(Messager.GeneratePartitionControl(Number, PartitionCommand.AWAY));                  
                    break;
                case "ARM_STAY":
                    PortWorker.Send(Messager.GeneratePartitionControl(Number, PartitionCommand.STAY));
                    break;
                case "ARM_WITH_CODE":
                    // Commands that need a code use the shared Password.
                    PortWorker.Send(Messager.GeneratePartitionControl(Number, PartitionCommand.ARM_WITH_CODE, Password));
                    break;
                case "DISARM_WITH_CODE":
                    PortWorker.Send(Messager.GeneratePartitionControl(Number, PartitionCommand.DISARM_WITH_CODE, Password));
                    break;
                case "NO_ENTRY_DELAY":
                    PortWorker.Send(Messager.GeneratePartitionControl(Number, PartitionCommand.NO_ENTRY_DELAY));
                    break;
                case "OUTPUT_CONTROL_1":
                    // The partition number is passed along with the selected output.
                    PortWorker.Send(Messager.GenerateCommandOutput(Number, CommandOutput.COMMAND_1));
                    break;
                case "OUTPUT_CONTROL_2":
                    PortWorker.Send(Messager.GenerateCommandOutput(Number, CommandOutput.COMMAND_2));
                    break;
                case "OUTPUT_CONTROL_3":
                    PortWorker.Send(Messager.GenerateCommandOutput(Number, CommandOutput.COMMAND_3));
                    break;
                case "OUTPUT_CONTROL_4":
                    PortWorker.Send(Messager.GenerateCommandOutput(Number, CommandOutput.COMMAND_4));
                    break;
            }                        
        }

        internal override void UpdateField(Msg message)
        {
            base.UpdateField(message);
            Number = message.GetParamAsInt32("partition_number");
        }

        protected override void onSetParams(Msg oldParams)
        {
            // Reads the current parameters again; oldParams is not used.
            UpdateField(ItvParams);
        }

        public override void UpdateStates(State state)
        {
            var inAlarm = MultiStates.Find(s => s.Name == "IN_ALARM");
            // The base UpdateStates() then drops the inactive IN_ALARM entry unless it is still
            // waiting for acknowledgement.
            if(inAlarm != null && state.Type == TypeOfStates.TRIG)
            {
                inAlarm.IsActive = false;
            }
            base.UpdateStates(state);
        }
    }
}
