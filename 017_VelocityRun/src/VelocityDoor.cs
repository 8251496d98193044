/*
 * Door variant of VelocityObject that adds a door state, starting at NONE without sending
 * anything. Assigning DoorState always pushes a set-state message to the core with two strings,
 * the inherited object State first and the door state second, even when the value is unchanged.
 */
namespace Velocity.Run;

using System.Collections.Generic;
using ITV.Misc;
using SharpHandlers;

internal class VelocityDoor:VelocityObject
{
    private VelocityDoorState _doorState;

    internal VelocityDoor(string intellectType, string intellectId, string parentIntellectId, int id, string address, IntellectMessageHandler messageSender) :
        base(intellectType, intellectId, parentIntellectId, id, address, messageSender)
    {
        _doorState = VelocityDoorState.NONE;   
    }

    internal VelocityDoorState DoorState
    {
        get
        {
            return _doorState;
        }
        set
        {
            _doorState = value;
            updateStateInIntellect();
        }
    }

    protected override void updateStateInIntellect()
    {
        var stateStrings = new List<string>();
        stateStrings.Add(State.ToString());
        stateStrings.Add(_doorState.ToString());
         Msg msg =  SharpUtils.CoreMessageHelper.GetSetStateMessage(IntellectType, IntellectId, stateStrings.ToArray());
        sendEvent(msg);
        Program.Log.DebugFormat("velocity: {0}", msg.ToString());
    }
}
