/*
 * Packet<T> holds an address and a command, and subclasses supply serialization to T.
 * GenericPacket<T> adds an optional payload, and a payload constructor copies the payload's
 * Command into the packet.
 */
using System;

namespace QuadeDor
{
    abstract class GenericPacket<T> : Packet<T>
    {
        internal abstract override T Serialize();

        internal override bool InludeData
        {
            get
            {
                // A null payload and one of length zero both count as no data, so ToString prints
                // "without data" for either.
                return Data != null && Data.Lenght > 0;
            }
        }
        internal ISerializable<T> Data
        {
            get;
            private set;
        }

        internal GenericPacket(ISerializable<T> data)
            : base(0, data.Command)
        {
            Data = data;
        }

        internal GenericPacket(int address, ISerializable<T> data) 
            : base(address, data.Command)
        {
            Data = data;
        }

        internal GenericPacket(int address, int command)
            : base(address, command)
        {
            Data = null;
        }


        public override string ToString()
        {
            return base.ToString() + "   " + (InludeData ? Data.Lenght.ToString() : "without data");
        }
    }

    public abstract class Packet<T>
    {
        protected Int32 _cmnd;

        internal abstract T Serialize();

        internal virtual bool InludeData
        {
            get
            {
                return false;
            }
        }

        internal Int32 Address
        {
            get;
            set;
        }

        public Int32 Command
        {
            get
            {
                return _cmnd;
            }

            protected set
            {
                // Only the low 8 bits are kept in the default unchecked context, so a command of
                // 300 is stored as 44 and -1 as 255.
                _cmnd = (Byte)value;
            }
        }

        internal Packet(Int32 address, Int32 command)
        {
            Address = address;
            Command = command;
        }


        public override string ToString()
        {
            return String.Format("Address: {0}, Command: {1}", Address, Command);
        }
    }
}
