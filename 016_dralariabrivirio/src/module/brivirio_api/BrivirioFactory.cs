/*
 * Converts model objects into Msg instances addressed by root type and id. CreateMsgs picks a
 * per-kind CreateMsg extension by runtime type. Events copy their settings and add timestamps
 * corrected through the time service. States become SETUP_STATES messages listing states to add or
 * remove. The unit_type parameter is the uid text between its last '/' and its last '.'.
 */
using dralaria.primitives.poco.interfaces;
using dralaria.primitives.poco.interfaces.messages;
using dralaria.brivirio.module.services.validation;
using ITV.Misc;
using System.Linq;

namespace dralaria.brivirio.module.brivirio_api;

internal static class BrivirioFactory
{
    /// <summary>
    /// Arms are tried in order, so an object that is already a Msg passes through unchanged. Unit
    /// statuses yield nothing, and any other type throws NotSupportedException.
    /// </summary>
    public static IEnumerable<Msg> CreateMsgs(this IAcfaModel acfaModel, string rootId, string rootType, ITimeCorrectionService timeCorrector) => acfaModel switch
    {
        Msg msg => [msg],
        IEvent ev => [ev.CreateMsg(rootId, rootType, timeCorrector)],
        IState state => state.CreateMsg(rootId, rootType).ToArray(),
        IStates states => states.CreateMsg(rootId, rootType),
        IEvents events => events.CreateMsg(rootId, rootType, timeCorrector),
        IUnitStatus unit => [],
        _ => throw new NotSupportedException()
    };

    public static IEnumerable<Msg> CreateMsg(this IEvents events, string rootId, string rootType, ITimeCorrectionService timeCorrector)
    {
        // Select is lazy, so every enumeration of the result converts the events and corrects
        // their times again.
        return events.EventCollection.Select(x => x.CreateMsg(rootId, rootType, timeCorrector));
    }

    public static Msg CreateMsg(this IEvent ev, string rootId, string rootType, ITimeCorrectionService timeCorrector)
    {
        string type = "";
        if (!string.IsNullOrWhiteSpace(ev.Uid))
        {
            // For "a/b/door.1", start is 3+1=4 and end is 8, giving "door". With no '/', start is
            // already 0. A uid without '.' makes the range throw.
            var start = ev.Uid.LastIndexOf('/') + 1;
            var end = ev.Uid.LastIndexOf('.');
            type = ev.Uid[(start == -1 ? 0 : start)..end];
        }

        var msg = new Msg(rootType, rootId, ev.Id);
        foreach (var key in ev.Settings.Names)
        {
            msg.SetParam(key, ev.Settings[key]);
        }

        msg.SetParam("uid", ev.Uid);
        // The occurrence time is corrected before conversion to local time. The creation time
        // below is only converted.
        msg.SetParamAsDateTime(timeCorrector.CorrectTime(ev.WasOccurred).ToLocalTime(), "date", "time");
        msg.SetParam("unit_type", type);
        msg.SetParamAsDateTime(ev.WasCreated.ToLocalTime(), "local_date", "local_time");
        msg.SetParam("source_guid", ev.ModelUID);
        if (!string.IsNullOrWhiteSpace(ev.Description))
        {
            msg.SetParam("param0", ev.Description);
        }
        return msg;
    }

    public static Msg CreateMsg(this IUnitStatus ev, string rootId, string rootType)
    {
        var start = ev.Uid.LastIndexOf('/') + 1;
        var end = ev.Uid.LastIndexOf('.');
        string type = ev.Uid[start..end];

        // true and false map to ENABLE and DISABLE. Any other value falls to the last arm, and the
        // resulting status becomes the message name.
        string status = (ev.IsActive switch
        {
            true => "ENABLE",
            false => "DISABLE",
            _ => "INDEFINED"
        }).ToString();

        var msg = new Msg(rootType, rootId, status);
        msg.SetParam("uid", ev.Uid);
        msg.SetParam("unit_type", type);
        return msg;
    }

    public static IEnumerable<Msg> CreateMsg(this IStates states, string rootId, string rootType)
    {
        var mss = new List<Msg>();
        // Grouping by uid yields one SETUP_STATES message per unit.
        foreach (var ev in states.StatesCollection.GroupBy(x => x.Uid))
        {
            string type = "";
            if (!string.IsNullOrWhiteSpace(ev.Key))
            {
                var start = ev.Key.LastIndexOf('/') + 1;
                var end = ev.Key.LastIndexOf('.');
                type = ev.Key[(start == -1 ? 0 : start)..end];
            }

            var msg = new Msg(rootType, rootId, "SETUP_STATES");
            msg.SetParam("uid", ev.Key);
            msg.SetParam("unit_type", type);
            // The empty seed makes each state carry a leading '|'. Active A and B give "|A|B", and
            // no match gives "".
            string statesToAdd = ev.Where(x => x.IsActive).Aggregate("", (x, y) => x + '|' + y.State);
            string statesToRemove = ev.Where(x => !x.IsActive).Aggregate("", (x, y) => x + '|' + y.State);
            msg.SetParam("states_to_add", statesToAdd);
            msg.SetParam("states_to_remove", statesToRemove);
            mss.Add(msg);
        }

        return mss;
    }

    /// <summary>
    /// As an iterator this runs only on enumeration. It yields a message named after the state,
    /// then a SETUP_STATES message.
    /// </summary>
    public static IEnumerable<Msg> CreateMsg(this IState ev, string rootId, string rootType)
    {
        var start = ev.Uid.LastIndexOf('/') + 1;
        var end = ev.Uid.LastIndexOf('.');
        string type = ev.Uid[start..end];

        var msg = new Msg(rootType, rootId, ev.State);
        msg.SetParam("uid", ev.Uid);
        msg.SetParam("unit_type", type);
        yield return msg;

        msg = new Msg(rootType, rootId, "SETUP_STATES");
        msg.SetParam("uid", ev.Uid);
        msg.SetParam("unit_type", type);
        // Only one of states_to_add and states_to_remove is set.
        if (ev.IsActive)
        {
            msg.SetParam("states_to_add", "|" + ev.State);
        }
        else
        {
            msg.SetParam("states_to_remove", "|" + ev.State);
        }
        yield return msg;
    }
}
