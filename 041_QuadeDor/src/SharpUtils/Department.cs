/*
 * Turns a department record, given either as one separator-split string or as a named-field
 * message, into an immutable Department. Both TryParse overloads return false instead of throwing
 * when a record is rejected. Both build the extended-parameter map from the names configured in
 * SprParser.Get().ExtDepParams. The string form reads extended values by position and the message
 * form reads them by name.
 */
using System;
using System.Collections.Generic;
using ITV.Misc;


namespace SharpUtils
{
    internal sealed class Department
    {
        /// <summary>
        /// Fixed fields in order: id, name, type, owner id, level list; extended values follow
        /// them.
        /// </summary>
        private static readonly int DEFAULT_PARAMS_COUNT = 5;

        internal readonly int Type;
        internal readonly string Id;
        internal readonly string Name;
        internal readonly string OwnerId;
        internal readonly IReadOnlyList<int> LevelList;
        internal readonly IReadOnlyDictionary<string, string> ExtendedParams;

        private Department(string id, string name, int type, string ownerId, List<int> levelsList, Dictionary<string, string> extendedParams)
        {
            Id = id;
            Name = name;
            Type = type;
            OwnerId = ownerId;
            LevelList = levelsList;
            ExtendedParams = extendedParams;
        }

        internal static bool TryParse(string depString, out Department destination)
        {
            destination = null;

            string[] departmentParamsArray = depString.Split(SeparatorConfig.SEPARATOR2);

            // Only the id must be non-empty here, so an empty name is accepted, unlike in the
            // message overload.
            if (departmentParamsArray.Length < DEFAULT_PARAMS_COUNT || string.IsNullOrEmpty(departmentParamsArray[0]))
            {
                return false;
            }

            // type
            int departmentType;
            // A missing or non-numeric type falls back to 0 rather than rejecting the record.
            if (!int.TryParse(departmentParamsArray[2], out departmentType))
                departmentType = 0;

            var levelArray = User.ParseLevelsList(departmentParamsArray[4]);
            // An empty level list becomes the single entry -2, so LevelList is never empty from
            // this overload; the message overload keeps whatever ParseLevelsList returns.
            if (levelArray.Count == 0)
                levelArray.Add(-2);

            var depExParams = new Dictionary<string, string>();
            foreach (var param in SprParser.Get().ExtDepParams)
            {
                // Extended values are read by position after the five fixed fields; a shorter
                // string rejects the department.
                if (DEFAULT_PARAMS_COUNT + param.Key >= departmentParamsArray.Length)
                {
                    return false;
                }
                // Example: an entry with Key 2 reads field index 7. When two entries share the
                // same Value name, the later one wins.
                depExParams[param.Value] = departmentParamsArray[DEFAULT_PARAMS_COUNT + param.Key];
            }

            destination = new Department(departmentParamsArray[0],
                                         departmentParamsArray[1],
                                         departmentType,
                                         departmentParamsArray[3],
                                         levelArray,
                                         depExParams);
            return true;
        }
        /// <summary>
        /// Requires non-empty department and name. Everything else is read by parameter name, so
        /// each configured extended name is added even when absent, holding whatever GetParam
        /// returns.
        /// </summary>
        internal static bool TryParse(Msg message, out Department destination)
        {
            var depId = message.GetParam("department");
            var depName = message.GetParam("name");
            if (string.IsNullOrEmpty(depId) || string.IsNullOrEmpty(depName))
            {
                destination = null;
                return false;
            }

            // type
            int departmentType;
            if (!int.TryParse(message.GetParam("type"), out departmentType))
                departmentType = 0;

            var depExParams = new Dictionary<string, string>();
            foreach (var param in SprParser.Get().ExtDepParams)
            {
                depExParams[param.Value] = message.GetParam(param.Value);
            }
            destination = new Department(depId,
                                         depName,
                                         departmentType,
                                         message.GetParam("owner_id"),
                                         User.ParseLevelsList(message.GetParam("level_id")),
                                         depExParams);
            return true;
        }
    }
}
