/*
 * Root of log records; carries the log type that becomes the event action.
 */
using System.Xml.Serialization;

namespace lorvevia.run.Protocol.Impl
{
    public abstract class LogBase
    {
        [XmlAttribute("LOG_TYP")]
        public string LogType
        {
            get;
            set;
        }
    }
}
