/*
 * Helpers shared across the Salto module. They build Intellect Msg objects, including
 * CREATE_OBJECT and UPDATE_OBJECT messages from the SALTO source. They translate timezone values
 * and door commands between Intellect and Salto notation, form XPath child paths and child ids,
 * and classify event names. The lookup tables for commands and events are built on first use and
 * kept in static fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Salto.Run.Types;
using ITV.Misc;
using Salto.Properties;

namespace Salto.Run
{
    public class Utils
    {
        /// <summary>
        /// Null until the first call to GetSaltoDoorCommand, which fills it.
        /// </summary>
        private static Dictionary<string, string> _commandDictionary = null;

        /// <summary>
        /// Display strings of access events and of door close events, built from resources on first
        /// use.
        /// </summary>
        private static HashSet<string> _accessEvents = null;

        private static HashSet<string> _doorCloseEvents = null;

        /// <summary>
        /// Создание сообщения
        /// </summary>
        /// <param name="sourceType">тип источника</param>
        /// <param name="sourceId">id источника</param>
        /// <param name="action">действие</param>
        /// <param name="param0">параметр 0</param>
        /// <param name="param1">параметр 1</param>
        /// <param name="parameters">параментры name/param</param>
        /// <returns>созданное сообщение</returns>
        public static Msg CreateMsg(string sourceType, string sourceId, string action, string param0, string param1, Dictionary<string, string> parameters, DateTime time)
        {
            // The fourth constructor argument is left empty; every other value is added as a named
            // parameter.
            var result = new Msg(sourceType, sourceId, action, string.Empty);
            // param0 is cut to 255 characters and param1 to 60, e.g. a 300-character param0 keeps
            // its first 255; a null or empty value is not set at all.
            if (!string.IsNullOrEmpty(param0))
                result.SetParam("param0", param0.Length > 255 ? param0.Substring(0, 255) : param0);

            if (!string.IsNullOrEmpty(param1))
                result.SetParam("param1", param1.Length > 60 ? param1.Substring(0, 60) : param1);

            // Date and time use the invariant culture, with a two-digit day, month and year and a
            // 24-hour clock.
            result.SetParam("date", time.ToString("dd-MM-yy", System.Globalization.CultureInfo.InvariantCulture));
            result.SetParam("time", time.ToString("HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));

            // The extra parameters are set last, after param0, param1, date and time; a null
            // dictionary is skipped.
            if (parameters != null)
                foreach (var param in parameters)
                    result.SetParam(param.Key, param.Value);
            return result;
        }

        public static Msg CreateMsg(string sourceType, string sourceId, string action, string param0, DateTime time)
        {
            return CreateMsg(sourceType, sourceId, action, param0, string.Empty, new Dictionary<string, string>(), time);
        }

        public static Msg CreateMsg(string sourceType, string sourceId, string action, DateTime time)
        {
            return CreateMsg(sourceType, sourceId, action, string.Empty, string.Empty, new Dictionary<string, string>(), time);
        }

        public static Msg CreateMsg(Dictionary<string, string> parameters)
        {
            // Uses the current local time, with an empty source, id and action.
            return CreateMsg(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, parameters, DateTime.Now);
        }

        internal static Msg CreateCreateMessage(string rootId, string objectType, string parentId, Dictionary<string, string> parameters)
        {
            // A CREATE_OBJECT message from source SALTO with id rootId; parent_id and objtype are
            // set before the caller's parameters.
            var msg = new Msg("SALTO", rootId, "CREATE_OBJECT", string.Empty);
            msg.SetParam("parent_id", parentId);
            msg.SetParam("objtype", objectType);
            foreach (var data in parameters)
            {
                msg.SetParam(data.Key, data.Value);
            }
            return msg;
        }

        internal static Msg CreateUpdateMessage(string rootId, string objectType, string objectId, Dictionary<string, string> parameters)
        {
            // The UPDATE_OBJECT message names the target by objid instead of a parent; it is
            // otherwise built like CreateCreateMessage.
            var msg = new Msg("SALTO", rootId, "UPDATE_OBJECT", string.Empty);
            msg.SetParam("objid", objectId);
            msg.SetParam("objtype", objectType);
            foreach (var data in parameters)
            {
                msg.SetParam(data.Key, data.Value);
            }
            return msg;
        }

        internal static string GetInnerNodeName(string parentNode, string childNode)
        {
            // Forms a relative XPath child step, e.g. list A and entry B give A/B.
            return string.Format("{0}/{1}", parentNode, childNode);
        }

        internal static string CreateIntellectChildId(string sourceId, int newIntId)
        {
            // Example: source 5 and number 2 give 5.2.
            return string.Format("{0}.{1}", sourceId, newIntId);
        }

        internal static string GetSaltoTimezone(string intellectTimezone)
        {
            // Intellect * becomes Salto 0, and both - and empty become -1, the values of
            // SHIP.TIMEZONE_ALWAYS and TIMEZONE_NEVER; any other value, such as 3, passes through
            // unchanged.
            switch(intellectTimezone)
            {
                case "*" : return "0";
                case "" :
                case "-" : return "-1";
                default: return intellectTimezone;
            }
        }

        internal static string GetIntellectTimezone(string saltoTimezone)
        {
            // Reverses GetSaltoTimezone, except that -1 always maps back to empty, so an Intellect
            // - comes back as empty after a round trip.
            switch(saltoTimezone)
            {
                case "0" : return "*";
                case "-1" : return "";
                default: return saltoTimezone;
            }
        }

        internal static bool IsPredefinedAccessLevel(string levelIntellectId)
        {
            // These are the same two markers that GetSaltoTimezone turns into 0 and -1.
            return levelIntellectId == "*" || levelIntellectId == "-";
        }

        internal static string GetSaltoDoorCommand(string intellectCommand)
        {
            // The table is built on the first call, and lookups are case-sensitive: OPEN gives
            // Open, while open gives an empty string.
            if (_commandDictionary == null)
            {
                _commandDictionary = new Dictionary<string, string>()
                {
                    { "EMERGENCY_CLOSE", SHIP.COMMAND_EMERGENCY_CLOSE },
                    { "EMERGENCY_OFF", SHIP.COMMAND_EMERGENCY_OFF },
                    { "EMERGENCY_OPEN", SHIP.COMMAND_EMERGENCY_OPEN },
                    { "OPEN", SHIP.COMMAND_OPEN }
                };
            }
            string result;
            if (!_commandDictionary.TryGetValue(intellectCommand, out result))
            {
                // An unknown action gives an empty string instead of an exception.
                return string.Empty;
            }
            return result;
        }

        internal static bool IsAccessEvent(string eventName)
        {
            if (_accessEvents == null)
            {
                // Events are compared by their resource text, not by enum name. The set holds the
                // strings of seven door-open and three door-close events, so eventName must come
                // from the same resources.
                _accessEvents = new HashSet<string>()
                {
                    Resources.ResourceManager.GetString(EventType.DoorOpen_Key.ToString()),
                    Resources.ResourceManager.GetString(EventType.DoorOpen_KeyAndKeypad.ToString()),
                    Resources.ResourceManager.GetString(EventType.DoorOpen_MultipleGuestKey.ToString()),
                    Resources.ResourceManager.GetString(EventType.DoorOpen_UniqueOpening.ToString()),
                    Resources.ResourceManager.GetString(EventType.DoorOpen_MechanicalKey.ToString()),
                    Resources.ResourceManager.GetString(EventType.DoorOpen_Keyboard.ToString()),
                    Resources.ResourceManager.GetString(EventType.DoorOpen_SpareCard.ToString()),
                    Resources.ResourceManager.GetString(EventType.DoorClosed_Key.ToString()),
                    Resources.ResourceManager.GetString(EventType.DoorClosed_KeyAndKeyboard.ToString()),
                    Resources.ResourceManager.GetString(EventType.DoorClosed_Keyboard.ToString())
                };
            }
            return _accessEvents.Contains(eventName);
        }

        internal static bool IsDoorCloseEvent(string eventName)
        {
            if (_doorCloseEvents == null)
            {
                // The three door-close strings here also appear in the access event set, so a
                // close by key or keyboard counts as both.
                _doorCloseEvents = new HashSet<string>() 
                { 
                    Resources.ResourceManager.GetString(EventType.DoorClosed_Key.ToString()), 
                    Resources.ResourceManager.GetString(EventType.DoorClosed_KeyAndKeyboard.ToString()), 
                    Resources.ResourceManager.GetString(EventType.DoorClosed_Keyboard.ToString()) 
                };
            }
            return _doorCloseEvents.Contains(eventName);
        }
    }
}
