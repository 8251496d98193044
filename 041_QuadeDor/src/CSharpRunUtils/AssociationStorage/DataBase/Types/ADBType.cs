/*
 * Maps CLR values to SQL column types and back. Each class implementing IADBType<T> gives a SQL
 * type string and converts between a T and the object stored in a column. Scalars pass through as
 * boxed values. Composite ids are flattened into text joined by '\n' and parsed back by splitting
 * on '\n' and checking the part count. Unsigned types and sbyte are widened to a larger SQL
 * integer so their whole range fits, and the static ADBType class hands out shared converter
 * instances.
 */
using System;
using System.Globalization;

namespace CSharpRunUtils.AssociationStorage.DataBase.Types
{
    /// <summary>
    /// Adds nothing to ADBInt; it is a separate type with the same int mapping and the same
    /// conversions.
    /// </summary>
    class ADBAccessLevel : ADBInt
    {
    }

    /// <summary>
    /// Stores an AccessPointId as one string "level\ntype\nid"; for example level 5, type "door"
    /// and id "12" become "5\ndoor\n12".
    /// </summary>
    class ADBAccessPoint : IADBType<AccessPointId>
    {
        private string _text;

        public ADBAccessPoint()
        {
            // 40 + 4 + 40 gives nvarchar(84), the width the joined text has to fit in.
            _text = String.Format("nvarchar({0})", 40 + 4 + 40);
        }

        #region IADBType<AccessPointId> Members

        public string SqlType
        {
            get
            {
                return _text;
            }
        }

        public AccessPointId ToValue(object value)
        {
            // Any text that does not split into exactly three parts is rejected, so a Type or Id
            // that contains '\n' cannot be read back.
            string[] values = ((string)value).Split('\n');

            if (values.Length != 3)
            {
                throw new Exception(String.Format("Unknown value \"{0}\".", values));
            }
            else
            {
                try
                {
                    // Only the first part is parsed; a non-numeric level makes int.Parse throw,
                    // and the catch below rethrows with the parse error as the inner exception.
                    int accessLevelId = int.Parse(values[0]);
                    string type = values[1];
                    string id = values[2];

                    return new AccessPointId(accessLevelId, type, id);
                }
                catch (Exception exeption)
                {
                    throw new Exception(String.Format("Unknown value \"{0}\".", values), exeption);
                }
            }
        }

        public object ToObject(AccessPointId value)
        {
            // The parts are written in the same order ToValue reads them: level, type, id.
            return String.Format("{0}\n{1}\n{2}", value.AccessLevelId, value.Type, value.Id);
        }

        #endregion
    }

    class ADBByte : IADBType<byte>
    {
        #region IADBType<byte> Members

        public string SqlType
        {
            get
            {
                return "tinyint";
            }
        }

        public byte ToValue(object value)
        {
            // Unboxing cast: the column value must be a boxed byte exactly, otherwise an
            // InvalidCastException is thrown.
            return (byte)value;
        }

        public object ToObject(byte value)
        {
            return value;
        }

        #endregion
    }

    class ADBCardId : IADBType<CardId>
    {
        #region IADBType<CardId> Members

        public string SqlType
        {
            get
            {
                return "nvarchar(542)";
            }
        }

        public CardId ToValue(object value)
        {
            // Uses the same three-part '\n' layout as ADBAccessPoint, but all parts stay strings,
            // so nothing can fail after the count check.
            string[] values = ((string)value).Split('\n');

            if (values.Length != 3)
            {
                throw new Exception(String.Format("Unknown value \"{0}\".", values));
            }
            else
            {
                return new CardId(values[0], values[1], values[2]);
            }
        }

        public object ToObject(CardId value)
        {
            // The order PersonId, Facility, Code must match the indices read in ToValue.
            return String.Format("{0}\n{1}\n{2}", value.PersonId, value.Facility, value.Code);
        }

        #endregion
    }

    class ADBDateTime : IADBType<DateTime>
    {
        private string _text;

        public ADBDateTime()
        {
            _text = "datetime";
        }

        #region IADBType<DateTime> Members

        public string SqlType
        {
            get
            {
                return _text;
            }
        }

        public DateTime ToValue(object value)
        {
            return (DateTime)value;
        }

        public object ToObject(DateTime value)
        {
            return value;
        }

        #endregion
    }

    class ADBDepartment : ADBString
    {
        /// <summary>
        /// Gives an nvarchar(40) column through the ADBString base.
        /// </summary>
        public ADBDepartment() : base(40)
        {
        }
    }

    class ADBGuid : IADBType<Guid>
    {
        #region IADBType<Guid> Members

        public string SqlType
        {
            get
            {
                return "uniqueidentifier";
            }
        }

        public Guid ToValue(object value)
        {
            return (Guid)value;
        }

        public object ToObject(Guid value)
        {
            return value;
        }

        #endregion
    }

    class ADBHoliday : ADBDateTime
    {
    }

    class ADBInt : IADBType<int>
    {
        #region IADBType<int> Members

        public string SqlType
        {
            get
            {
                return "int";
            }
        }

        public int ToValue(object value)
        {
            return (int)value;
        }

        public object ToObject(int value)
        {
            return value;
        }

        #endregion
    }

    /// <summary>
    /// Stores an IntervalId as "zone\nstart\nend\ndays"; for zone 2, 08:00 to 17:30 and days 31 the
    /// text is "2\n08:00:00\n17:30:00\n31".
    /// </summary>
    class ADBInterval : IADBType<IntervalId>
    {
        /// <summary>
        /// Only the time of day is written; the date part of Start and End is not stored.
        /// </summary>
        private const string TIME_FORMAT = "HH:mm:ss";

        private string _text;

        public ADBInterval()
        {
            _text = "nvarchar(69)";
        }

        #region IADBType<IntervalId> Members

        public string SqlType
        {
            get
            {
                return _text;
            }
        }

        public IntervalId ToValue(object value)
        {
            string[] values = ((string)value).Split('\n');

            // Exactly four parts are required, in the order zone, start, end, days.
            if (values.Length != 4)
            {
                throw new Exception(String.Format("Unknown value \"{0}\".", values));
            }
            else
            {
                try
                {
                    int timeZoneId = int.Parse(values[0]);
                    // With no date in the format, ParseExact returns a DateTime on the current
                    // date, so Start and End come back with their time but not their original
                    // date.
                    DateTime start = DateTime.ParseExact(values[1], TIME_FORMAT, CultureInfo.InvariantCulture);
                    DateTime end = DateTime.ParseExact(values[2], TIME_FORMAT, CultureInfo.InvariantCulture);
                    int days = int.Parse(values[3]);

                    return new IntervalId(timeZoneId, start, end, days);
                }
                catch (Exception exeption)
                {
                    throw new Exception(String.Format("Unknown value \"{0}\".", values), exeption);
                }
            }
        }

        public object ToObject(IntervalId value)
        {
            // Invariant culture is used here and in ToValue so the HH:mm:ss text reads back the
            // same on machines with different culture settings.
            return String.Format("{0}\n{1}\n{2}\n{3}", value.TimeZoneId, value.Start.ToString(TIME_FORMAT, CultureInfo.InvariantCulture), value.End.ToString(TIME_FORMAT, CultureInfo.InvariantCulture), value.Days);
        }

        #endregion
    }

    class ADBName : ADBText
    {
    }

    class ADBPerson : ADBString
    {
        public ADBPerson() : base(40)
        {
        }
    }

    /// <summary>
    /// sbyte is stored in a smallint column.
    /// </summary>
    class ADBSByte : IADBType<SByte>
    {
        #region IADBType<SByte> Members

        public string SqlType
        {
            get
            {
                return "smallint";
            }
        }

        public SByte ToValue(object value)
        {
            // The column gives a boxed short, so it is unboxed as short and then narrowed; values
            // written by ToObject lie in -128..127 and come back unchanged.
            return (SByte)(short)value;
        }

        public object ToObject(SByte value)
        {
            // Widens to short before boxing so the stored object matches the smallint column.
            return (short)value;
        }

        #endregion
    }

    class ADBShort : IADBType<short>
    {
        #region IADBType<short> Members

        public string SqlType
        {
            get
            {
                return "smallint";
            }
        }

        public short ToValue(object value)
        {
            return (short)value;
        }

        public object ToObject(short value)
        {
            return value;
        }

        #endregion
    }

    class ADBString : IADBType<string>
    {
        private string _text;

        /// <summary>
        /// The length becomes the nvarchar width; 40 gives "nvarchar(40)".
        /// </summary>
        public ADBString(int length)
        {
            _text = string.Format("nvarchar({0})", length);
        }

        #region IADBType<String> Members

        public string SqlType
        {
            get
            {
                return _text;
            }
        }

        public string ToValue(object value)
        {
            return (string)value;
        }

        public object ToObject(string value)
        {
            return value;
        }

        #endregion
    }

    /// <summary>
    /// Unbounded ntext column, with no length to pass.
    /// </summary>
    class ADBText : IADBType<string>
    {
        #region IADBType<String> Members

        public string SqlType
        {
            get
            {
                return "ntext";
            }
        }

        public string ToValue(object value)
        {
            return (string)value;
        }

        public object ToObject(string value)
        {
            return value;
        }

        #endregion
    }

    class ADBTimeZone : ADBInt
    {
    }

    /// <summary>
    /// Registry of converters: each accessor except String returns one static instance shared by
    /// every caller, so these converters must not keep per-call state.
    /// </summary>
    static class ADBType
    {
        private static ADBHoliday _holiday = new ADBHoliday();
        private static ADBTimeZone _timeZone = new ADBTimeZone();
        private static ADBInterval _interval = new ADBInterval();

        private static ADBAccessLevel _accessLevel = new ADBAccessLevel();
        private static ADBAccessPoint _accessPoint = new ADBAccessPoint();
        private static ADBDepartment _department = new ADBDepartment();
        private static ADBPerson _person = new ADBPerson();
        private static ADBCardId _cardId = new ADBCardId();
        private static ADBName _name = new ADBName();

        private static ADBSByte _sbyte = new ADBSByte();
        private static ADBByte _byte = new ADBByte();
        private static ADBShort _short = new ADBShort();
        private static ADBUShort _ushort = new ADBUShort();
        private static ADBInt _int = new ADBInt();
        private static ADBUInt _uint = new ADBUInt();
        private static ADBText _text = new ADBText();
        private static ADBDateTime _dateTime = new ADBDateTime();
        private static ADBGuid _guid = new ADBGuid();

        public static ADBHoliday Holiday()
        {
            return _holiday;
        }

        public static ADBTimeZone TimeZone()
        {
            return _timeZone;
        }

        public static ADBInterval Interval()
        {
            return _interval;
        }

        public static ADBAccessLevel AccessLevel()
        {
            return _accessLevel;
        }

        public static ADBAccessPoint AccessPoint()
        {
            return _accessPoint;
        }

        public static ADBDepartment Department()
        {
            return _department;
        }

        public static ADBPerson Person()
        {
            return _person;
        }

        public static ADBCardId CardId()
        {
            return _cardId;
        }

        public static ADBName Name()
        {
            return _name;
        }

        public static ADBSByte SByte()
        {
            return _sbyte;
        }

        public static ADBByte Byte()
        {
            return _byte;
        }

        public static ADBShort Short()
        {
            return _short;
        }

        public static ADBUShort UShort()
        {
            return _ushort;
        }

        public static ADBInt Int()
        {
            return _int;
        }

        public static ADBUInt UInt()
        {
            return _uint;
        }

        public static ADBText Text()
        {
            return _text;
        }

        /// <summary>
        /// Builds a new ADBString on each call because the width is part of its state.
        /// </summary>
        public static ADBString String(int length)
        {
            return new ADBString(length);
        }

        public static ADBDateTime DateTime()
        {
            return _dateTime;
        }

        public static ADBGuid Guid()
        {
            return _guid;
        }
    }

    /// <summary>
    /// uint reaches 4294967295, beyond the int range, so it is stored in a bigint column.
    /// </summary>
    class ADBUInt : IADBType<uint>
    {
        #region IADBType<uint> Members

        public string SqlType
        {
            get
            {
                return "bigint";
            }
        }

        public uint ToValue(object value)
        {
            // Unboxes as Int64 to match the bigint column, then narrows; values stored by ToObject
            // fit in uint.
            return (uint)(Int64)value;
        }

        public object ToObject(uint value)
        {
            return (Int64)value;
        }

        #endregion
    }

    /// <summary>
    /// ushort reaches 65535, beyond smallint's 32767, so it is stored in an integer column.
    /// </summary>
    class ADBUShort : IADBType<ushort>
    {
        #region IADBType<ushort> Members

        public string SqlType
        {
            get
            {
                return "integer";
            }
        }

        public ushort ToValue(object value)
        {
            // Unboxes as int first, then narrows back to ushort.
            return (ushort)(int)value;
        }

        public object ToObject(ushort value)
        {
            return (int)value;
        }

        #endregion
    }
}
