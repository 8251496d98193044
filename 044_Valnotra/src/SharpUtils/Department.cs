/*
 * Builds read-only department records from either a separator-delimited text record or a message,
 * returning false rather than throwing when required fields are missing. Both parsers also read
 * the extra department fields listed in SprParser.Get().ExtDepParams. In that map each key is a
 * position and each value becomes a key of ExtendedParams.
 */
using ITV.Misc;
using System.Collections.Generic;

namespace SharpUtils
{
    sealed class Department
    {
        static readonly int DEFAULT_PARAMS_COUNT = 5;
        internal readonly int Type;
        internal readonly string Id;
        internal readonly string Name;
        internal readonly string OwnerId;
        internal readonly IReadOnlyList<int> LevelList;
        internal readonly IReadOnlyDictionary<string, string> ExtendedParams;

        private Department(
            string id, 
            string name, 
            int type, 
            string ownerId,
            List<int> levelsList,
            Dictionary<string, string> extendedParams)
        {
            Id = id;
            Name = name;
            Type = type;
            OwnerId = ownerId;
            LevelList = levelsList;
            ExtendedParams = extendedParams;
        }

        /// <summary>
        /// Fields are id, name, type, owner id and levels list, followed by the extra fields. With
        /// ExtDepParams {0: "x"}, the value for "x" is field 5, so the record needs at least six
        /// fields or the whole parse fails.
        /// </summary>
        internal static bool TryParse(string depString, out Department destination)
        {
            destination = null;
            var depParams = depString.Split(SeparatorConfig.SEPARATOR2);
            if (depParams.Length < DEFAULT_PARAMS_COUNT || string.IsNullOrEmpty(depParams[0]))
                return false;

            int type;
            // A missing or non-numeric type becomes 0 rather than failing the parse.
            if (!int.TryParse(depParams[2], out type))
                type = 0;
            
            var levels = User.ParseLevelsList(depParams[4]);
            // An empty levels list gets the single entry -2, so LevelList is never empty for
            // records parsed from text.
            if (levels.Count == 0)
                levels.Add(-2);

            var exParams = new Dictionary<string, string>();
            foreach (var edKvp in SprParser.Get().ExtDepParams)
            {
                if (DEFAULT_PARAMS_COUNT + edKvp.Key >= depParams.Length)
                    return false;
                exParams[edKvp.Value] = depParams[DEFAULT_PARAMS_COUNT + edKvp.Key];
            }

            destination = new Department(depParams[0], depParams[1], type, depParams[3], levels, exParams);

            return true;
        }

        /// <summary>
        /// Only department and name are required. Unlike the text form, an empty level list is kept
        /// as it is. Each extra field is read from the message parameter with the same name.
        /// </summary>
        internal static bool TryParse(Msg message, out Department destination)
        {
            var id = message.GetParam("department");
            var name = message.GetParam("name");
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(name))
            {
                destination = null;
                return false;
            }

            int type;
            if (!int.TryParse(message.GetParam("type"), out type))
                type = 0;

            var exParams = new Dictionary<string, string>();
            foreach (var edKvp in SprParser.Get().ExtDepParams)
                exParams[edKvp.Value] = message.GetParam(edKvp.Value);

            destination = new Department(
                id,
                name,
                type,
                message.GetParam("owner_id"),
                User.ParseLevelsList(message.GetParam("level_id")),
                exParams);

            return true;
        }
    }
}
