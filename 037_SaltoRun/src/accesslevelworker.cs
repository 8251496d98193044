/*
 * Keeps the access-level table keyed by Intellect id. Each entry carries a Salto id. The table is
 * rebuilt from Intellect level lists, which reuse the Salto ids already known. It is also restored
 * from an "INIT" message sent by the "SALTO" source, and written back out as an update message in
 * the same "ACCESSLEVEL.*" parameter layout. The "*" and "-" levels are created during INIT.
 * UpdateAccessPointsIds then fills them with every door, so INIT must be processed before that
 * call.
 */
namespace Salto.Run
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ITV.Misc;
    using ITV.Salto;

    internal class AccessLevelWorker : ObjectWorker<Types.AccessLevel>
    {
        internal AccessLevelWorker() : base() { }

        /// <summary>
        /// Replaces the table with the given levels but keeps each level's Salto id. Entries
        /// missing from the list are dropped unless Utils.IsPredefinedAccessLevel accepts their id.
        /// </summary>
        internal void UpdateIntellectLevels(List<Types.AccessLevel> levels)
        {
            lock (Lock)
            {
                var newIntellectIds = levels.Select(l => l.IntellectId);
                var objectIds = Objects.Keys.ToList();
                foreach (var objId in objectIds)
                {
                    if (!newIntellectIds.Contains(objId) && !Utils.IsPredefinedAccessLevel(objId))
                    {
                        Objects.Remove(objId);
                    }
                }

                foreach (var level in levels)
                {
                    Types.AccessLevel oldLevel;
                    // A level seen before keeps its Salto id, so the Salto side sees the same
                    // object. A new level gets a fresh 32-character hex GUID.
                    level.SaltoId = Objects.TryGetValue(level.IntellectId, out oldLevel) ? oldLevel.SaltoId : Guid.NewGuid().ToString("N");
                    Objects[level.IntellectId] = level;
                }
            }
        }

        /// <summary>
        /// Writes a count for each of the two id kinds, then a pair of keys per level indexed from
        /// 0. For example, two levels produce six parameters, "ACCESSLEVEL.internal_id.count"=2 and
        /// "ACCESSLEVEL.internal_id.0" through "ACCESSLEVEL.salto_id.1". ProcessIntellectMessage
        /// reads back exactly this layout.
        /// </summary>
        internal Msg GetUpdateAccessLevelIdsMessage(string sourceId)
        {
            lock (Lock)
            {
                var parameters = new Dictionary<string, string>();
                parameters[string.Format("ACCESSLEVEL.{0}.{1}", "internal_id", "count")] = this.Objects.Count.ToString();
                parameters[string.Format("ACCESSLEVEL.{0}.{1}", "salto_id", "count")] = this.Objects.Count.ToString();
                int counter = 0;
                foreach (var accessLevel in this.Objects.Values)
                {
                    parameters[string.Format("ACCESSLEVEL.{0}.{1}", "internal_id", counter)] = accessLevel.IntellectId;
                    parameters[string.Format("ACCESSLEVEL.{0}.{1}", "salto_id", counter)] = accessLevel.SaltoId;
                    ++counter;
                }
                return Utils.CreateUpdateMessage(sourceId, "SALTO", sourceId, parameters);
            }
        }

        /// <summary>
        /// Overrides the base handling entirely, so every message other than a "SALTO" "INIT" is
        /// ignored. Stored pairs update an existing level's Salto id or add a bare level.
        /// </summary>
        internal override void ProcessIntellectMessage(Msg message)
        {
            if (message.SourceType != "SALTO" || message.Action != "INIT") return;

            int count = message.GetParamAsInt32(string.Format("ACCESSLEVEL.{0}.{1}", "internal_id", "count"));

            lock (Lock)
            {
                Types.AccessLevel accessLevel;
                for (int i = 0; i < count; ++i)
                {
                    var intellectId = message.GetParam(string.Format("ACCESSLEVEL.{0}.{1}", "internal_id", i));
                    var saltoId = message.GetParam(string.Format("ACCESSLEVEL.{0}.{1}", "salto_id", i));
                    if (Objects.TryGetValue(intellectId, out accessLevel))
                    {
                        accessLevel.SaltoId = saltoId;
                    }
                    else
                    {
                        Objects[intellectId] = new Types.AccessLevel() { IntellectId = intellectId, SaltoId = saltoId };
                    }
                }

                // Creates "*" and "-" only when absent, so their Salto ids survive repeated INIT
                // messages.
                if (!Objects.ContainsKey("*"))
                {
                    Objects["*"] = new Types.AccessLevel() { IntellectId = "*", SaltoId = Guid.NewGuid().ToString("N"), IntellectName = "*" };
                }
                if (!Objects.ContainsKey("-"))
                {
                    Objects["-"] = new Types.AccessLevel() { IntellectId = "-", SaltoId = Guid.NewGuid().ToString("N"), IntellectName = "-" };
                }
            }
        }

        /// <summary>
        /// The indexer throws if "*" or "-" is absent. The two levels are filled before the loop so
        /// that their door maps already hold every door when UpdateDoorIds runs on them.
        /// </summary>
        internal void UpdateAccessPointsIds(List<Types.SaltoDoor> doors, List<Types.SaltoZone> zones, bool processNew)
        {
            lock (Lock)
            {
                addAllDoors(doors, "*", Objects["*"]);
                addAllDoors(doors, "", Objects["-"]);
                foreach (var accessLevel in Objects.Values)
                {
                    accessLevel.UpdateDoorIds(doors);
                    accessLevel.UpdateZoneIds(zones);
                }
                if (processNew)
                {
                    foreach (var accessLevel in this.NewObjects)
                    {
                        accessLevel.UpdateDoorIds(doors);
                        accessLevel.UpdateZoneIds(zones);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the time zone for each door's Intellect id. Entries for doors not in the list are
        /// left as they were.
        /// </summary>
        private void addAllDoors(List<Types.SaltoDoor> doors, string timeZone, Types.AccessLevel accessLevel)
        {
            foreach (var door in doors)
            {
                accessLevel.IntellectDoorAccess[door.IntellectId] = timeZone;
            }
        }
    }
}
