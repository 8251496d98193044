/*
 * Represents a BACnet program object in the tree. The core actions ENABLE_PROG and DISABLE_PROG
 * write out_of_serv and change the monitoring state. HALT, LOAD, READY, RESTART, RUN and UNLOAD
 * write the matching enumerated value to program_change and echo the action back as an event.
 * ReadAllProperties reads the object's properties from the device, mirrors out_of_serv into the
 * ENABLE_PR or DISABLE_PR state, and updates the core parameter only when it differs.
 */
using System.IO.Bacnet;
using ITV.Misc;
using QuadeDor.torbenia_run.BacnetLibrary;
using QuadeDor.torbenia_run.Utils;
using SharpUtils;
using System.Linq;
using System.Collections.Generic;

namespace QuadeDor.torbenia_run.TorbeniaDevices
{
    class TorbeniaProgram : TorbeniaEquipmentBase
    {
        /// <summary>
        /// Declaration order fixes the numbers written to program_change, Ready 0 through Unload 5,
        /// so reordering the members changes what the device receives.
        /// </summary>
        private enum ProgramState
        {
            Ready,
            Load,
            Run,
            Halt,
            Restart,
            Unload
        }

        public TorbeniaProgram(string id, CreateChildDelegate creator, bool deleteOnDisable = true) : base(id, creator, deleteOnDisable)
        {
        }

        public TorbeniaProgram(Msg prms) : base(prms) 
        { 
        }

        protected override void InitPresentValueRange()
        {
            // A program object has no present value range.
            PresentValueRange = null;
        }

        protected override void onMessage(Msg message)
        {
            // Base handling runs first for every message, before the program-specific actions
            // below.
            base.onMessage(message);

            switch (message.Action)
            {
                case "ENABLE_PROG":
			    case "DISABLE_PROG":
                {
                    // DISABLE_PROG passes true and ENABLE_PROG passes false.
                    setUnavailability(message.Action == "DISABLE_PROG"); 
                } 
                break;

                case "HALT":
                    {
                        // Each program command writes the property and then sends the event,
                        // whatever the current state.
                        changeProgramState(ProgramState.Halt, "HALT");
                    }
                break;

			    case "LOAD":
                    {
                       changeProgramState(ProgramState.Load, "LOAD");
                    } 
                break;

			    case "READY":
                    {
                        changeProgramState(ProgramState.Ready, "READY");
                    } 
                break;

			    case "RESTART":
                    {
                        changeProgramState(ProgramState.Restart, "RESTART");
                    } 
                break;

			    case "RUN":
                    {
                        changeProgramState(ProgramState.Run, "RUN");
                    } 
                break;

                case "UNLOAD":
                    {
                       changeProgramState(ProgramState.Unload, "UNLOAD");
                    } 
                break;
            }
        }

        internal override void ReadAllProperties(BacnetObjectId objectId)
        {
            base.ReadAllProperties(objectId);

            if(BacnetClient == null)
            {
                OnEmptyBacnetClient();
                return;
            }

            // Reading stops quietly when the device returns no properties.
            var deviceProperties = BacnetHelper.ReadPropertyForDevice(BacnetClient, BacnetAddress, objectId, Destination, HopCount);


            if(deviceProperties == null || deviceProperties.Count == 0)
            {
                return;
            }

            bool isOutOfService;

            // First expects an out_of_serv entry in the result; a value that does not parse as a
            // boolean is treated as out of service.
            if (!bool.TryParse(deviceProperties.First(p => p.Key == "out_of_serv").Value, 
                              out isOutOfService))
            {
                isOutOfService = true;
            }
            
            setOutOfServiceState(isOutOfService);
            
            var updateDictionary = new Dictionary<string, object> { { "out_of_serv", isOutOfService } };

            // The core object is updated only when the read value differs from the stored
            // parameter, avoiding a redundant update on every read.
            bool isNeedUpdateObject = isOutOfService != ItvParams.GetParamAsBool("out_of_serv");
            if (isNeedUpdateObject)
            {
                UpdateObject(updateDictionary);
            }

        }

        /// <summary>
        /// setState returns true only when the state set changed, so the event is sent only on a
        /// transition between enabled and disabled.
        /// </summary>
        private void setOutOfServiceState(bool isOutOfService)
        {
            if (isOutOfService)
            {               
                if (setState("DISABLE_PR"))
                {
                    CoreMessageSender.Send(CoreType, CoreId, "DISABLE_PR", null);
                }
            }
            else
            {
                if (setState("ENABLE_PR"))
                {
                    CoreMessageSender.Send(CoreType, CoreId, "ENABLE_PR", null);
                }
            }
        }

        private void setUnavailability(bool isDisable)
        {
            string state = isDisable ? "DISABLE_PR" : "ENABLE_PR";
            string evenType = isDisable ? "DISABLE_PR" : "ENABLE_PR";

            // The property write and the event happen only when the state actually changed, so a
            // repeated DISABLE_PROG writes nothing.
            if (setState(state))
            {
                WriteProperty("out_of_serv", isDisable, BacnetApplicationTags.BACNET_APPLICATION_TAG_BOOLEAN, 0u);
                CoreMessageSender.Send(CoreType, CoreId, evenType, null);
            }
        }

        private void changeProgramState(ProgramState state, string eventType)
        {
            // The enum is sent as an enumerated value; for example RUN is written as 2.
            WriteProperty("program_change", (uint)state, BacnetApplicationTags.BACNET_APPLICATION_TAG_ENUMERATED, 0u);
            CoreMessageSender.Send(CoreType, CoreId, eventType, null);
        }

    }
}
