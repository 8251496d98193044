using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using QuadeDor.jalrofen_run;

namespace SharpUtils
{
    /// <summary>
    /// The Jalrofen members of User (040's person type): its per-device options from jalrofen_user_prms,
    /// its guid, and the access check the verify requests use.
    /// </summary>
    internal static class JalrofenUserExtensions
    {
        private static readonly ConditionalWeakTable<User, Dictionary<Guid, PersonOptions>> _options =
            new ConditionalWeakTable<User, Dictionary<Guid, PersonOptions>>();

        extension(User user)
        {
            internal Dictionary<Guid, PersonOptions> Options => _options.GetValue(user, u =>
            {
                Dictionary<Guid, PersonOptions> opts;
                string text;
                PersonOptionsExtractor.Extract(u.ExtendedParams.TryGetValue("jalrofen_user_prms", out text) && text != null ? text : "", out opts);
                return opts;
            });

            internal Guid UserGUID
            {
                get
                {
                    string text;
                    Guid guid;
                    return user.ExtendedParams.TryGetValue("guid", out text) && Guid.TryParse(text, out guid) ? guid : Guid.Empty;
                }
            }

            /// <summary>Access through the door (time zones of the person's levels, dates, block) and anti-passback into direction.</summary>
            internal AccessState CheckAccessState(string accessPointId, string accessPointType, bool checkTimeZone, bool checkTransitions, string direction) =>
                user.CheckAccessState(accessPointId, accessPointType, true, true, checkTransitions ? direction : "");

            /// <summary>Parses the options once, as the person is loaded.</summary>
            internal static void JalrofenPostParseFunc(User source) => _ = source.Options;
        }
    }
}
