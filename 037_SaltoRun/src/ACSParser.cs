using System;
using System.Collections.Generic;
using System.Linq;
using ITV.Misc;
using Salto.Run.Types;

namespace Salto.Run
{
    /// <summary>
    /// The platform's access configuration (acs_param decoded): one message a line in the platform's text
    /// form. PERSON lines are users (params as REAL_SETUP_PERSON), TIMEZONE lines as SETUP_TIMEZONE,
    /// a HOLIDAY line as SETUP_HOLIDAY, LEVEL lines access levels (name, ext_door.N with ext_timezone.N,
    /// ext_zone.N with ext_zonetimezone.N).
    /// </summary>
    internal class ACSParser
    {
        private List<Msg> _msgs = new List<Msg>();

        /// <summary>False when there are no lines or a line lacks a type or id.</summary>
        public bool Parse(string text)
        {
            _msgs = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => new Msg(l.Trim())).ToList();
            return _msgs.Count > 0 && _msgs.All(m => m.SourceType != string.Empty && m.SourceId != string.Empty);
        }

        public Msg[] GetUsers() { return of("PERSON"); }

        public Msg[] GetTimezones() { return of("TIMEZONE"); }

        public Msg GetCalendar() { return of("HOLIDAY").FirstOrDefault() ?? new Msg("HOLIDAY", string.Empty, string.Empty); }

        public List<AccessLevel> GetAccessLevels()
        {
            return of("LEVEL").Select(m =>
            {
                var level = new AccessLevel { IntellectId = m.SourceId, IntellectName = m.GetParam("name") };
                for (int i = 0; m.ContainsParam("ext_door." + i); i++)
                    level.IntellectDoorAccess[m.GetParam("ext_door." + i)] = m.GetParam("ext_timezone." + i);
                for (int i = 0; m.ContainsParam("ext_zone." + i); i++)
                    level.IntellectZoneAccess[m.GetParam("ext_zone." + i)] = m.GetParam("ext_zonetimezone." + i);
                return level;
            }).ToList();
        }

        private Msg[] of(string type) { return _msgs.Where(m => m.SourceType == type).ToArray(); }
    }
}
