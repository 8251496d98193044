/*
 * Mirrors native access-control records as managed classes with plain properties: access groups,
 * access levels, door schedules, and relay, output-port, display, sound, LED, buzzer and lift
 * actions. Each class pairs an internal From method with a To method. The From method copies a
 * native struct behind a pointer into an existing managed object, and the To method writes it back
 * field by field. Nested records are converted by calling the inner class's own converters on the
 * address of the embedded native field, so signals and door schedules are filled in place.
 * Fixed-size native arrays map to fixed-length containers created in the constructors, and the
 * converters walk every slot, not only the counted ones.
 */
using System;
using System.Diagnostics.CodeAnalysis;


namespace BS2Net
{
    /// <summary>
    /// Holds an access group as an ID, a name and up to 128 access level IDs. NumAccessLevels is
    /// stored beside the array, but nothing in this class keeps the two consistent.
    /// </summary>
    public class BS2NetAccessGroup
    {
        private uint m_id;                              // 0:  access group ID
        private string m_name;                          // 4:  access group name :  144
        private byte m_numAccessLevels;                 // 148: number of valid access levels
        /// <summary>
        /// Created once in the constructor and never replaced, because the property below has no
        /// setter. Its length therefore stays at 128, matching the native array the converters
        /// index.
        /// </summary>
        private BS2NetValueArray<uint> m_accessLevels;  // 152: array of access level IDs : 128 : UInt32[128] - 512

        public BS2NetAccessGroup()
        {
            this.m_id = 0;
            this.m_name = String.Empty;
            this.m_numAccessLevels = 0;
            this.m_accessLevels = new BS2NetValueArray<uint>(128);
        }

        /// <summary>
        /// Overwrites every field of a result object the caller already owns; source must point to
        /// a complete native struct. All 128 level IDs are copied whatever numAccessLevels holds,
        /// so a count of 2 still brings over slots 2 to 127.
        /// </summary>
        internal unsafe static void FromBS2AccessGroup(BS2AccessGroup* source, BS2NetAccessGroup result)
        {
            result.m_id = (uint)source->id;
            // The name comes from a fixed 144-byte native buffer and is decoded by the shared
            // helper into the out field.
            BS2NetUtils.CharArrayToString(source->name, 144, out result.m_name);
            result.m_numAccessLevels = source->numAccessLevels;
            // The bound is the managed array's length (128), not the native count, so the native
            // accessLevels field must hold at least 128 entries.
            for (int i = 0; i < result.m_accessLevels.Count; i++)
            {
                result.m_accessLevels[i] = (uint)source->accessLevels[i];
            }
        }
        /// <summary>
        /// Writes fields in the same shape FromBS2AccessGroup reads them. A From followed by a To
        /// returns the ID, the count and all 128 level IDs unchanged.
        /// </summary>
        internal unsafe static void ToBS2AccessGroup(BS2NetAccessGroup source, BS2AccessGroup* result)
        {
            result->id = (uint)source.m_id;
            // Encodes the name with code page 1252 into the 144-byte buffer through
            // StringToCharArray.
            BS2NetUtils.StringToCharArray(source.m_name, result->name, 144);
            result->numAccessLevels = source.m_numAccessLevels;
            for (int i = 0; i < source.m_accessLevels.Count; i++)
            {
                result->accessLevels[i] = (uint)source.m_accessLevels[i];
            }
        }

        public uint Id { get { return this.m_id; } set { this.m_id = value; } }
        public string Name { get { return this.m_name; } set { this.m_name = value; } }
        public byte NumAccessLevels { get { return this.m_numAccessLevels; } set { this.m_numAccessLevels = value; } }
        public BS2NetValueArray<uint> AccessLevels { get { return this.m_accessLevels; } }
    }

    /// <summary>
    /// One door paired with one schedule ID. Access levels keep 128 of these and convert them one
    /// native element at a time.
    /// </summary>
    public class BS2NetDoorSchedule
    {
        private uint m_doorId;      // 0: door ID to limit access to (entry)
        private uint m_scheduleId;  // 4: schedule ID of the doorLimit

        public BS2NetDoorSchedule()
        {
            this.m_doorId = 0;
            this.m_scheduleId = 0;
        }

        internal unsafe static void FromBS2DoorSchedule(BS2DoorSchedule* source, BS2NetDoorSchedule result)
        {
            result.m_doorId = (uint)source->doorId;
            result.m_scheduleId = (uint)source->scheduleId;
        }
        internal unsafe static void ToBS2DoorSchedule(BS2NetDoorSchedule source, BS2DoorSchedule* result)
        {
            result->doorId = (uint)source.m_doorId;
            result->scheduleId = (uint)source.m_scheduleId;
        }

        public uint DoorId { get { return this.m_doorId; } set { this.m_doorId = value; } }
        public uint ScheduleId { get { return this.m_scheduleId; } set { this.m_scheduleId = value; } }
    }

    /// <summary>
    /// Holds an access level as an ID, a name and up to 128 door/schedule pairs, with
    /// NumDoorSchedules stored separately from the array.
    /// </summary>
    public class BS2NetAccessLevel
    {
        private uint m_id;                              // 0:  access level ID
        private string m_name;                          // 4:  access level name :  144
        private byte m_numDoorSchedules;                // 148: number of doorLimits and their schedule
        /// <summary>
        /// All 128 BS2NetDoorSchedule objects exist from construction onward. The converters read
        /// and overwrite those objects rather than allocating new ones.
        /// </summary>
        private BS2NetRefArray<BS2NetDoorSchedule> m_doorSchedules;  // 152: array of doorLimits with their schedule : 128 : BS2_DoorSchedule[128] - 1024

        public BS2NetAccessLevel()
        {
            this.m_id = 0;
            this.m_name = String.Empty;
            this.m_numDoorSchedules = 0;
            this.m_doorSchedules = new BS2NetRefArray<BS2NetDoorSchedule>(128);
        }

        /// <summary>
        /// No schedule objects are allocated here. The address of each native element goes to
        /// FromBS2DoorSchedule, which overwrites the pre-created object at the same index, so any
        /// reference a caller already holds to DoorSchedules[i] sees the new values.
        /// </summary>
        internal unsafe static void FromBS2AccessLevel(BS2AccessLevel* source, BS2NetAccessLevel result)
        {
            result.m_id = (uint)source->id;
            BS2NetUtils.CharArrayToString(source->name, 144, out result.m_name);
            result.m_numDoorSchedules = source->numDoorSchedules;
            for (int i = 0; i < result.m_doorSchedules.Count; i++)
            {
                BS2NetDoorSchedule.FromBS2DoorSchedule(&source->doorSchedules[i], result.m_doorSchedules[i]);
            }
        }
        /// <summary>
        /// Mirrors FromBS2AccessLevel. Each of the 128 schedule objects is written into the native
        /// element at the same index, whatever value numDoorSchedules has.
        /// </summary>
        internal unsafe static void ToBS2AccessLevel(BS2NetAccessLevel source, BS2AccessLevel* result)
        {
            result->id = (uint)source.m_id;
            BS2NetUtils.StringToCharArray(source.m_name, result->name, 144);
            result->numDoorSchedules = source.m_numDoorSchedules;
            for (int i = 0; i < source.m_doorSchedules.Count; i++)
            {
                BS2NetDoorSchedule.ToBS2DoorSchedule(source.m_doorSchedules[i], &result->doorSchedules[i]);
            }
        }

        public uint Id { get { return this.m_id; } set { this.m_id = value; } }
        public string Name { get { return this.m_name; } set { this.m_name = value; } }
        public byte NumDoorSchedules { get { return this.m_numDoorSchedules; } set { this.m_numDoorSchedules = value; } }
        public BS2NetRefArray<BS2NetDoorSchedule> DoorSchedules { get { return this.m_doorSchedules; } }
    }

    /// <summary>
    /// A timing pattern embedded in both relay and output-port actions. All five fields are copied
    /// unchanged in both directions.
    /// </summary>
    public class BS2NetSignal
    {
        private uint m_signalId;    // 0: signal ID
        private ushort m_count;     // 4: on and off count
        private ushort m_onDuration;// 6: on duration
        private ushort m_offDuration; // 8: off duration
        private ushort m_delay;     // 10: delayed time before run this signal;

        public BS2NetSignal()
        {
            m_signalId = 0;
            m_count = 0;
            m_onDuration = 0;
            m_offDuration = 0;
            m_delay = 0;
        }

        internal unsafe static void FromBS2Signal(BS2Signal* source, BS2NetSignal result)
        {
            result.m_signalId = (uint)source->signalId;
            result.m_count = source->count;
            result.m_onDuration = source->onDuration;
            result.m_offDuration = source->offDuration;
            result.m_delay = source->delay;
        }
        internal unsafe static void ToBS2Signal(BS2NetSignal source, BS2Signal* result)
        {
            result->signalId = (uint)source.m_signalId;
            result->count = source.m_count;
            result->onDuration = source.m_onDuration;
            result->offDuration = source.m_offDuration;
            result->delay = source.m_delay;
        }

        public uint SignalId { get { return this.m_signalId; } set { this.m_signalId = value; } }
        public ushort Count { get { return this.m_count; } set { this.m_count = value; } }
        public ushort OnDuration { get { return this.m_onDuration; } set { this.m_onDuration = value; } }
        public ushort OffDuration { get { return this.m_offDuration; } set { this.m_offDuration = value; } }
        public ushort Delay { get { return this.m_delay; } set { this.m_delay = value; } }
    }

    public class BS2NetRelayAction
    {
        private byte m_relayIndex;  // 0: ID of relay to control
        /// <summary>
        /// Built in the constructor and exposed without a setter, so the converters always have an
        /// object to fill and callers can change the signal's values but not replace it.
        /// </summary>
        private BS2NetSignal m_signal;

        public BS2NetRelayAction()
        {
            this.m_relayIndex = 0;
            this.m_signal = new BS2NetSignal();
        }

        internal unsafe static void FromBS2RelayAction(BS2RelayAction* source, BS2NetRelayAction result)
        {
            result.m_relayIndex = source->relayIndex;
            // Passes the address of the embedded native signal, so the nested struct is read
            // directly from the parent record.
            BS2NetSignal.FromBS2Signal(&source->signal, result.m_signal);
        }
        internal unsafe static void ToBS2RelayAction(BS2NetRelayAction source, BS2RelayAction* result)
        {
            result->relayIndex = source.m_relayIndex;
            // Writes the signal straight into the native parent's embedded field, in the same
            // layout FromBS2RelayAction reads it.
            BS2NetSignal.ToBS2Signal(source.m_signal, &result->signal);
        }

        public byte RelayIndex { get { return this.m_relayIndex; } set { this.m_relayIndex = value; } }
        public BS2NetSignal Signal { get { return this.m_signal; } }
    }

    public class BS2NetOutputPortAction
    {
        private byte m_portIndex;  // ID of output port to control
        /// <summary>
        /// Same ownership rule as the relay action's signal: created once, filled in place, never
        /// swapped.
        /// </summary>
        private BS2NetSignal m_signal;

        public BS2NetOutputPortAction()
        {
            this.m_portIndex = 0;
            this.m_signal = new BS2NetSignal();
        }

        internal unsafe static void FromBS2OutputPortAction(BS2OutputPortAction* source, BS2NetOutputPortAction result)
        {
            result.m_portIndex = source->portIndex;
            // Same nested conversion as the relay action, so both action kinds share one signal
            // converter.
            BS2NetSignal.FromBS2Signal(&source->signal, result.m_signal);
        }
        internal unsafe static void ToBS2OutputPortAction(BS2NetOutputPortAction source, BS2OutputPortAction* result)
        {
            result->portIndex = source.m_portIndex;
            BS2NetSignal.ToBS2Signal(source.m_signal, &result->signal);
        }

        public byte PortIndex { get { return this.m_portIndex; } set { this.m_portIndex = value; } }
        public BS2NetSignal Signal { get { return this.m_signal; } }
    }

    public class BS2NetDisplayAction
    {
        private byte m_duration;    // duration (in seconds) to show the message
        private uint m_displayId;   // display type ID
        private uint m_resourceId;  // resource ID

        public BS2NetDisplayAction()
        {
            this.m_duration = 0;
            this.m_displayId = 0;
            this.m_resourceId = 0;
        }

        /// <summary>
        /// Duration is a byte on both sides, so it is copied without any widening or narrowing.
        /// </summary>
        internal unsafe static void FromBS2DisplayAction(BS2DisplayAction* source, BS2NetDisplayAction result)
        {
            result.m_duration = source->duration;
            result.m_displayId = (uint)source->displayId;
            result.m_resourceId = (uint)source->resourceId;
        }
        internal unsafe static void ToBS2DisplayAction(BS2NetDisplayAction source, BS2DisplayAction* result)
        {
            result->duration = source.m_duration;
            result->displayId = (uint)source.m_displayId;
            result->resourceId = (uint)source.m_resourceId;
        }

        public byte Duration { get { return this.m_duration; } set { this.m_duration = value; } }
        public uint DisplayId { get { return this.m_displayId; } set { this.m_displayId = value; } }
        public uint ResourceId { get { return this.m_resourceId; } set { this.m_resourceId = value; } }
    }

    public class BS2NetSoundAction
    {
        private byte m_count;       // reserve
        private ushort m_soundIndex; // sound index to play
        private ushort m_delay;     // reserve

        public BS2NetSoundAction()
        {
            this.m_count = 0;
            this.m_soundIndex = 0;
            this.m_delay = 0;
        }

        /// <summary>
        /// Count and delay are copied like soundIndex, so values stored there round-trip even
        /// though the field comments mark them as reserved.
        /// </summary>
        internal unsafe static void FromBS2SoundAction(BS2SoundAction* source, BS2NetSoundAction result)
        {
            result.m_count = source->count;
            result.m_soundIndex = source->soundIndex;
            result.m_delay = source->delay;
        }
        internal unsafe static void ToBS2SoundAction(BS2NetSoundAction source, BS2SoundAction* result)
        {
            result->count = source.m_count;
            result->soundIndex = source.m_soundIndex;
            result->delay = source.m_delay;
        }

        public byte Count { get { return this.m_count; } set { this.m_count = value; } }
        public ushort SoundIndex { get { return this.m_soundIndex; } set { this.m_soundIndex = value; } }
        public ushort Delay { get { return this.m_delay; } set { this.m_delay = value; } }
    }

    public class BS2NetLedSignal
    {
        private byte m_color;       // element of BS2LedColor
        private ushort m_duration;
        private ushort m_delay;

        public BS2NetLedSignal()
        {
            this.m_color = 0;
            this.m_duration = 0;
            this.m_delay = 0;
        }

        internal unsafe static void FromBS2LedSignal(BS2LedSignal* source, BS2NetLedSignal result)
        {
            // The color travels as a raw byte and is not checked against the BS2LedColor values.
            result.m_color = (byte)source->color;
            result.m_duration = source->duration;
            result.m_delay = source->delay;
        }
        internal unsafe static void ToBS2LedSignal(BS2NetLedSignal source, BS2LedSignal* result)
        {
            result->color = (byte)source.m_color;
            result->duration = source.m_duration;
            result->delay = source.m_delay;
        }

        public byte Color { get { return this.m_color; } set { this.m_color = value; } }
        public ushort Duration { get { return this.m_duration; } set { this.m_duration = value; } }
        public ushort Delay { get { return this.m_delay; } set { this.m_delay = value; } }
    }

    public class BS2NetLedAction
    {
        /// <summary>
        /// Count is copied as given, while the converters always walk all three signal slots. A
        /// count of 1 therefore still copies the two unused slots.
        /// </summary>
        private ushort m_count;    // indicate how many signal are valid. Maximum value is 3.
        private BS2NetRefArray<BS2NetLedSignal> m_signal; // array of led

        public BS2NetLedAction()
        {
            this.m_count = 0;
            // Three slots, each holding its own pre-built BS2NetLedSignal.
            this.m_signal = new BS2NetRefArray<BS2NetLedSignal>(3);
        }

        /// <summary>
        /// Fills the three existing signal objects in place from the native elements at the same
        /// indices.
        /// </summary>
        internal unsafe static void FromBS2LedAction(BS2LedAction* source, BS2NetLedAction result)
        {
            result.m_count = (ushort)source->count;
            for (int i = 0; i < result.m_signal.Count; i++)
            {
                BS2NetLedSignal.FromBS2LedSignal(&source->signal[i], result.m_signal[i]);
            }
        }
        /// <summary>
        /// Writes all three signal objects back into the native elements, whatever the count says.
        /// </summary>
        internal unsafe static void ToBS2LedAction(BS2NetLedAction source, BS2LedAction* result)
        {
            result->count = (ushort)source.m_count;
            for (int i = 0; i < source.m_signal.Count; i++)
            {
                BS2NetLedSignal.ToBS2LedSignal(source.m_signal[i], &result->signal[i]);
            }
        }

        public ushort Count { get { return this.m_count; } set { this.m_count = value; } }
        public BS2NetRefArray<BS2NetLedSignal> Signal { get { return this.m_signal; } }
    }

    public class BS2NetBuzzerSignal
    {
        private byte m_tone;        // element of BS2BuzzerTone
        /// <summary>
        /// Stored as a managed bool and copied directly to and from the native fadeout field.
        /// </summary>
        private bool m_fadeout;     // 1: fadeout the melody, 0: just play
        private ushort m_duration;
        private ushort m_delay;

        public BS2NetBuzzerSignal()
        {
            this.m_tone = 0;
            this.m_fadeout = false;
            this.m_duration = 0;
            this.m_delay = 0;
        }

        internal unsafe static void FromBS2BuzzerSignal(BS2BuzzerSignal* source, BS2NetBuzzerSignal result)
        {
            result.m_tone = (byte)source->tone;
            result.m_fadeout = source->fadeout;
            result.m_duration = source->duration;
            result.m_delay = source->delay;
        }
        internal unsafe static void ToBS2BuzzerSignal(BS2NetBuzzerSignal source, BS2BuzzerSignal* result)
        {
            result->tone = (byte)source.m_tone;
            result->fadeout = source.m_fadeout;
            result->duration = source.m_duration;
            result->delay = source.m_delay;
        }

        public byte Tone { get { return this.m_tone; } set { this.m_tone = value; } }
        public bool Fadeout { get { return this.m_fadeout; } set { this.m_fadeout = value; } }
        public ushort Duration { get { return this.m_duration; } set { this.m_duration = value; } }
        public ushort Delay { get { return this.m_delay; } set { this.m_delay = value; } }
    }

    public class BS2NetBuzzerAction
    {
        /// <summary>
        /// Same rule as the LED action: a count of up to 3 is stored, but all three slots are
        /// converted every time.
        /// </summary>
        private ushort m_count;    // indicate how many signal are valid. Maximum value is 3.
        private BS2NetRefArray<BS2NetBuzzerSignal> m_signal; // array of buzzer

        public BS2NetBuzzerAction()
        {
            this.m_count = 0;
            this.m_signal = new BS2NetRefArray<BS2NetBuzzerSignal>(3);
        }

        /// <summary>
        /// Each buzzer signal is converted in place through the address of its native element.
        /// </summary>
        internal unsafe static void FromBS2BuzzerAction(BS2BuzzerAction* source, BS2NetBuzzerAction result)
        {
            result.m_count = (ushort)source->count;
            for (int i = 0; i < result.m_signal.Count; i++)
            {
                BS2NetBuzzerSignal.FromBS2BuzzerSignal(&source->signal[i], result.m_signal[i]);
            }
        }
        internal unsafe static void ToBS2BuzzerAction(BS2NetBuzzerAction source, BS2BuzzerAction* result)
        {
            result->count = (ushort)source.m_count;
            for (int i = 0; i < source.m_signal.Count; i++)
            {
                BS2NetBuzzerSignal.ToBS2BuzzerSignal(source.m_signal[i], &result->signal[i]);
            }
        }

        public ushort Count { get { return this.m_count; } set { this.m_count = value; } }
        public BS2NetRefArray<BS2NetBuzzerSignal> Signal { get { return this.m_signal; } }
    }

    public class BS2NetLiftAction
    {
        private uint m_liftId;
        private BS2NetLiftActionType m_type;    // element of BS2LiftActionType

        public BS2NetLiftAction()
        {
            this.m_liftId = 0;
            // ActivateFloors is the default, so a newly built object converts to a named enum
            // member.
            this.m_type = BS2NetLiftActionType.ActivateFloors;
        }

        internal unsafe static void FromBS2LiftAction(BS2LiftAction* source, BS2NetLiftAction result)
        {
            result.m_liftId = (uint)source->liftId;
            // An enum-to-enum cast by underlying number. A native value with no matching member is
            // kept as that number rather than rejected.
            result.m_type = (BS2NetLiftActionType)source->type;
        }
        internal unsafe static void ToBS2LiftAction(BS2NetLiftAction source, BS2LiftAction* result)
        {
            result->liftId = (uint)source.m_liftId;
            // The reverse cast behaves the same way, passing any managed value through
            // numerically.
            result->type = (BS2LiftActionType)source.m_type;
        }

        public uint LiftId { get { return this.m_liftId; } set { this.m_liftId = value; } }
        public BS2NetLiftActionType Type { get { return this.m_type; } set { this.m_type = value; } }
    }
}
