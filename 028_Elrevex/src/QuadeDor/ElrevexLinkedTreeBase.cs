/*
 * Gives each linked node two asynchronous paths to Elrevex, both added to the Root ancestor's task
 * list rather than run inline. One path refreshes status: it calls GetHardwareStatus and turns the
 * returned Status into state names. The other runs named methods and reports the outcome as a
 * system message. Subclasses supply the type name, the property map that addresses the device, and
 * the mapping from status to states. A GET_STATUS message starts a refresh.
 */
using ITV.Misc;
using Elrevex;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace QuadeDor
{
    /// <summary>
    /// Node linked to a Elrevex object type, with status refresh and method calls queued through the
    /// Root task list.
    /// </summary>
    abstract class ElrevexLinkedTreeBase : LNLTreeBase
    {
        abstract protected string elrevexTypeName { get; }

        abstract protected object getControlPropValueMap();

        abstract protected IEnumerable<string> getStatesByStatus(long? status);

        internal ElrevexLinkedTreeBase(Msg prms) : base(prms)
        {
        }

        #region Status

        /// <summary>
        /// Every status change made this way goes through CompareAndSendNewStates with the mapped
        /// list, whether it comes from a refresh or from a subclass.
        /// </summary>
        internal void SetupStates(long? status) => CompareAndSendNewStates(getStatesByStatus(status).ToList(), "SetupStates");

        protected override void onMessage(Msg message)
        {
            switch (message.Action)
            {
                case "GET_STATUS":
                    RefreshStates();
                    break;
            }
        }

        /// <summary>
        /// Returns as soon as the task is queued. The states change later, when Root runs the task
        /// with its session.
        /// </summary>
        internal void RefreshStates()
            => GetParent<Root>().AddTask((s, t) => refreshStates(s));


        private async Task refreshStates(IElrevexSession session)
        {
            try
            {
                ExecuteMethodResults result = await session.ExecuteMethodAsync(elrevexTypeName, "GetHardwareStatus", getControlPropValueMap());
                var outputJson = result.Out_parameter_value_map as JObject;
                // Assumes the output map is a JObject. Only Elrevex errors are caught here, so other
                // failures leave the states unchanged.
                SetupStates(outputJson.ToObject<CfgObjects.Misc.LNLStatus>().Status);
            }
            catch (ElrevexOnGuard<Elrevex.Error> ex)
            {
                Trace.WriteLine($"Error (l) during refresh status: {ex.Result.Error1.Message}");
            }
        }

        #endregion


        #region Методы

        private async Task executeMethodAsync(IElrevexSession session, string elrevexTypeName, string methodName, object inputArgumentsObject = null)
        {
            try
            {
                // The same control map addresses the device, and inputArgumentsObject carries any
                // extra arguments, such as an arm mode. Failures are reported as system messages
                // and are not rethrown.
                ExecuteMethodResults result = await session.ExecuteMethodAsync(elrevexTypeName, methodName, getControlPropValueMap(), inputArgumentsObject);
                SendSysMessage($"Method '{methodName}' executed");
            }
            catch (ElrevexOnGuard<Elrevex.Error> ex)
            {
                SendSysMessage(ex.Result.Error1.Message);
            }
            catch (Exception ex)
            {
                SendSysMessage(ex.Message);
            }
        }

        protected void executeMethod(string methodName, object inputArgumentsObject = null)
        {
            // A blank type name throws at once, before anything is queued.
            if (string.IsNullOrWhiteSpace(elrevexTypeName)) throw new InvalidOperationException("Execute method for object without Elrevex Type Name!");
            GetParent<Root>().AddTask((s, t) => executeMethodAsync(s, elrevexTypeName, methodName, inputArgumentsObject));
        }

        #endregion
    }
}
