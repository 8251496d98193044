/*
 * Maps objects to the type name, id and token that Core works with, and builds parameter
 * dictionaries from web API detail records. The type names double as table names in Indexer and as
 * match keys in Core's waiting handlers, so a change here affects both. Boolean values travel as
 * "1"/"0" strings in both directions.
 */
namespace QuadeDor
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using SharpUtils;
    using WebAPI;
    internal static class CoreExtension
    {
        internal static string GetCoreType(this object obj)
        {
            if (obj == null) throw new ArgumentNullException("obj");
            // Accepts either a Type or an instance. Matching is by exact type, so a subclass of
            // any listed type throws NotSupportedException.
            var t = obj as Type ?? obj.GetType();
            if (t == typeof(Root))
                return "TORTAVIK_ROOT";
            if (t == typeof(Device))
                return "TORTAVIK_DEVICE";
            if (t == typeof(Door))
                return "TORTAVIK_DOOR";
            if (t == typeof(Timezone))
                return "TIME_ZONE";
            if (t == typeof(Department))
                return "DEPARTMENT";
            if (t == typeof(Level))
                return "LEVEL";
            if (t == typeof(SharpUtils.User))
                return "PERSON";
            throw new NotSupportedException(string.Format("Core type is unknown for {0}", t.Name));
        }

        internal static string GetCoreId(this object obj)
        {
            if (obj == null) throw new ArgumentNullException("obj");
            // TreeBase is checked first and returns its own CoreId. Timezone, Department and Level
            // turn a numeric Number or Id into text, while the user Id is returned as it is.
            if (obj is TreeBase)
                return ((TreeBase)obj).CoreId;
            if (obj is Timezone)
                return ((Timezone)obj).Number.ToString();
            if (obj is Department)
                return ((Department)obj).Id.ToString();
            if (obj is Level)
                return ((Level)obj).Number.ToString();
            if (obj is SharpUtils.User)
                return ((SharpUtils.User)obj).Id;
            throw new NotSupportedException(string.Format("Core id is unknown for {0}", obj.GetType().Name));
        }

        /// <summary>
        /// Returns 0 when there is no token. In a dictionary, "token" wins over "tortavik_token",
        /// and a value that is neither int nor numeric text makes int.Parse throw. Other objects
        /// are read through a reflected ExtendedParams field, using only "tortavik_token";
        /// unparseable text gives 0.
        /// </summary>
        internal static int GetToken(this object obj)
        {
            const string TOKEN_NAME = "token";
            const string TOKEN_ALTNAME = "tortavik_token";
            if (obj == null) throw new ArgumentNullException("obj");
            // Tree objects read "token" from their parameters; the dictionary and reflection rules
            // below never apply to them.
            if (obj is CommonTreeBase)
                return ((CommonTreeBase)obj).ItvParams.GetParamAsInt32(TOKEN_NAME);
            if (obj is Dictionary<string, object>)
            {
                object value = null;
                var dict = (Dictionary<string, object>)obj;
                // A null value under either key reaches value.ToString() and throws
                // NullReferenceException. For example, {"token": 12L} is not int, so it is parsed
                // from the text "12".
                if (dict.TryGetValue(TOKEN_NAME, out value) || dict.TryGetValue(TOKEN_ALTNAME, out value))
                    return value is int ? (int)value : int.Parse(value.ToString());
                return 0;
            }
            // GetField finds only a field, not a property. Without such a field, or when its value
            // is not an IDictionary<string,string>, the result is 0.
            var fi = obj.GetType().GetField("ExtendedParams", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            var dict2 = fi != null ? fi.GetValue(obj) as IDictionary<string, string> : null;
            string value2;
            if (dict2 != null && dict2.TryGetValue(TOKEN_ALTNAME, out value2))
            {
                int token;
                if (int.TryParse(value2, out token))
                    return token;
            }
            return 0;
        }

        #region TORTAVIK WebAPI specific

        /// <summary>
        /// Uses the key "token", so GetToken on the result reads the Token value back through that
        /// key.
        /// </summary>
        internal static Dictionary<string, object> GetParams(this Details details)
        {
            return new Dictionary<string, object>
            {
                { "token", details.Token },
                { "name", details.Name }
            };
        }

        internal static Dictionary<string, object> GetParams(this DeviceDetails deviceDetails)
        {
            return new Dictionary<string, object>
            {
                { "token", deviceDetails.Token },
                { "name", deviceDetails.Name },
                { "serial", deviceDetails.Serial },
            };
        }

        internal static Dictionary<string, object> GetParams(this DoorDetails doorDetails)
        {
            if (doorDetails == null)
                throw new ArgumentNullException("doorDetails");
            return new Dictionary<string, object>
            {
                { "token", doorDetails.Token },
                { "name", doorDetails.Name },
                { "entrancetoken", doorDetails.EntranceToken },
                { "exittoken", doorDetails.ExitToken },
                { "pintime", doorDetails.PINTime },
                { "doortime", doorDetails.DoorTime },
                { "unknowncardsalarm", doorDetails.UnknownCardsAlarm },
                { "antipassbackmode", doorDetails.AntipassbackMode },
                { "doorforcedalarmenabled", doorDetails.DoorForcedAlarmEnabled.GetBoolParam() },
                { "doorleftopenalarmenabled", doorDetails.DoorLeftOpenAlarmEnabled.GetBoolParam() },
            };
        }

        internal static string GetBoolParam(this bool value)
        {
            return value ? "1" : "0";
        }

        internal static bool GetBoolParam(this string value)
        {
            // Only exactly "1" is true; "true", " 1" and null all give false.
            return value == "1";
        }

        #endregion
    }
}
