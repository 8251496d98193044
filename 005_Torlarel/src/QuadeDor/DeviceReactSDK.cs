/*
 * Carries one device command together with the tree object that asked for it, an echo string and
 * at most one payload. Each constructor overload fills Initiator, Command and Echo plus the
 * payload it takes, and leaves the other payload properties at their defaults. Command and
 * Initiator can be set only by the constructors. Echo and the payload properties stay writable, so
 * later code can fill them in.
 */
using System.Collections.Generic;
using System.Net;
using static TorlaRel.DeviceSDK;

namespace QuadeDor
{
    internal class DeviceReactSDK
    {
        internal readonly DeviceCommands Command;
        internal BsTreeBase Initiator { get; private set; }
        internal string Echo { get; set; }
        internal DSDK_USER_DATA UserData { set; get; }
        internal List<DSDK_USER_TEMPLATE> UserTemplates { set; get; }
        internal DSDK_SCHEDULE_DATA ScheduleData { get; set; }
        internal IPAddress IdentServerIP { get; set; }
        /// <summary>
        /// The port is paired with IdentServerIP, and both are set only by the last overload.
        /// </summary>
        internal ushort IdentSereverPort { get; set; }
        /// <summary>
        /// Used for commands with no payload. Echo defaults to an empty string.
        /// </summary>
        internal DeviceReactSDK(BsTreeBase initiator, DeviceCommands command, string echo = "")
        {
            Initiator = initiator;
            Command = command;
            Echo = echo;
        }

        internal DeviceReactSDK(BsTreeBase initiator, DeviceCommands command, DSDK_SCHEDULE_DATA schedule, string echo = "")
        {
            Initiator = initiator;
            Command = command;
            ScheduleData = schedule;
            Echo = echo;
        }

        internal DeviceReactSDK(BsTreeBase initiator, DeviceCommands command, DSDK_USER_DATA userData, string echo = "")
        {
            Initiator = initiator;
            Command = command;
            UserData = userData;
            Echo = echo;
        }

        internal DeviceReactSDK(BsTreeBase initiator, DeviceCommands command, DSDK_USER_DATA userData, List<DSDK_USER_TEMPLATE> userTemplates, string echo = "")
        {
            Initiator = initiator;
            Command = command;
            UserData = userData;
            UserTemplates = userTemplates;
            Echo = echo;
        }

        internal DeviceReactSDK(BsTreeBase initiator, DeviceCommands command, IPAddress identIP, ushort identPort, string echo = "")
        {
            Initiator = initiator;
            Command = command;
            IdentServerIP = identIP;
            IdentSereverPort = identPort;
            Echo = echo;
        }
    }
}
