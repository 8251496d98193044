namespace Velocity.Run;

using System.Collections.Generic;
using global::Velocity.Run.Intellect;
using ITV.Misc;
using SharpHandlers;

internal enum VelocityDoorState
{
    NONE, ALARM_DOOR, DOTL, FORCED_ENTRY, DOOR_SECURE, RELOCK_GRANTED, UNLOCK_GRANTED, ACCESS_GRANTED, REQ_GRANTED, MOMENTARY_ACCESS, DOOR_CLOSED
}

/// <summary>
/// A platform object mirrored from a server device (Id, Address). It holds the ids of the active alarms on its
/// address: in ALARM while one is held, back to NORMAL when the last is cleared or acknowledged.
/// </summary>
internal class VelocityObject
{
    private readonly IntellectMessageHandler _messageSender;

    internal VelocityObject(string intellectType, string intellectId, string parentIntellectId, int id, string address, IntellectMessageHandler messageSender)
    {
        IntellectType = intellectType;
        IntellectId = intellectId;
        Id = id;
        Address = address;
        _messageSender = messageSender;
    }

    internal string IntellectType { get; }
    internal string IntellectId { get; }
    internal int Id { get; }
    internal string Address { get; }
    internal VelocityObjectState State { get; private set; }
    internal List<int> AlarmIds { get; } = new List<int>();

    internal void SetNormalState()
    {
        State = VelocityObjectState.NORMAL;
        updateStateInIntellect();
    }

    internal void OnAlarmActive(int alarmId, string address, int eventId)
    {
        if (address != Address)
            return;
        AlarmIds.Add(alarmId);
        State = VelocityObjectState.ALARM;
        updateStateInIntellect();
    }

    internal void OnAlarmClearedOrAcknowledged(int alarmId)
    {
        if (AlarmIds.Remove(alarmId) && AlarmIds.Count == 0)
            SetNormalState();
    }

    protected virtual void updateStateInIntellect()
    {
        sendEvent(SharpUtils.CoreMessageHelper.GetSetStateMessage(IntellectType, IntellectId, State.ToString()));
    }

    protected void sendEvent(Msg msg)
    {
        _messageSender.SendMsg(ref msg);
    }
}
