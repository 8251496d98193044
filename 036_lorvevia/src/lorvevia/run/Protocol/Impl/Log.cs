/*
 * XML shape of one access-log record. The tree objects use it to pick the block, slot and key that
 * handle it and to fill the event's parameters and time.
 */
using System;
using System.Xml.Serialization;

namespace lorvevia.run.Protocol.Impl
{
    public  class Log : LogBase
    {
        [XmlAttribute("GID")]
        public int Guid
        {
            get;
            set;
        }

        [XmlAttribute("LOG_NUM")]
        public Int64 LogNumber
        {
            get;
            set;
        }
        
        /// <summary>
        /// Block number the record belongs to.
        /// </summary>
        [XmlAttribute("BLOCK")]
        public int Block
        {
            get;
            set;
        }

        /// <summary>
        /// Slot number. When it is 0, Block sends the event itself and does not pass the log to its
        /// slots.
        /// </summary>
        [XmlAttribute("KEYPLACE")]
        public int KeyPlace
        {
            get;
            set;
        }

        /// <summary>
        /// When not blank, Place passes the log to every Key under the Root with this Id.
        /// </summary>
        [XmlAttribute("KEY_ID")]
        public string KeyId
        {
            get;
            set;
        }
        
        [XmlAttribute("KEY_NAME")]
        public string KeyName
        {
            get;
            set;
        }

        [XmlAttribute("DATE_K")]
        public DateTime DateK
        {
            get;
            set;
        }
        
        /// <summary>
        /// Time used for the event that ProcessLog sends.
        /// </summary>
        [XmlAttribute("DATE_E")]
        public DateTime DateE
        {
            get;
            set;
        }

        /// <summary>
        /// Sent as both param1 and person_id; null is sent as empty.
        /// </summary>
        [XmlAttribute("OWNER_ID")]
        public string OwnerId
        {
            get;
            set;
        }

        [XmlAttribute("NAME_PREFIX")]
        public string NamePrefix
        {
            get;
            set;
        }

        [XmlAttribute("FIRSTNAME")]
        public string FirstName
        {
            get;
            set;
        }

        [XmlAttribute("MIDNAME")]
        public string MidName
        {
            get;
            set;
        }

        [XmlAttribute("LASTNAME")]
        public string LastName
        {
            get;
            set;
        }

        [XmlAttribute("ACCESS_ID")]
        public string AccessId
        {
            get;
            set;
        }

        [XmlAttribute("ACCESS_NAME")]
        public string AccessName
        {
            get;
            set;
        }
    }
}
