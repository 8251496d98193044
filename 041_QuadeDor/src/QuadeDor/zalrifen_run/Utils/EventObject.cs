namespace QuadeDor.zalrifen_run.Utils
{
    /// <summary>What a device log event is about (EventHelper.GetEventObject); it tells how its data reads.</summary>
    internal enum EventObject
    {
        Device,
        Door,
        Zone,
        ZoneIntrusionAlarm,
        ZoneInterlockAlarm,
        IODevice,
        User,
        UserAndTnaKey,
        Relay,
    }

    /// <summary>Face entry flags: a raw photo entry still to be turned into templates, or an enrolled face.</summary>
    internal enum FaceFlag : byte
    {
        FACE_FLAG_NONE = 0,
        FACE_FLAG_ENROLLED = 1,
    }
}
