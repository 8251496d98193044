/*
 * Declares how a door is identified, fixed upper limits for counts, and two interfaces: one for
 * objects receiving command responses and one for types that read themselves from and write
 * themselves to XML nodes.
 */
namespace Salto.Run.Types
{
    internal enum DoorIDAs
    {
        DoorName,
        ExtDoorID,
    }

    internal static class MaxBound
    {
        internal const int PERIOD_IN_TIMEZONE = 8;
        internal const int TIMEZONE_COUNT = 256;
        internal const int READ_MAX_USER = 512;
        internal const int MAX_DOOR_COUNT = 1024;
        /// <summary>
        /// 29 allows for the leap-year day.
        /// </summary>
        internal const int DAYS_IN_FEBRUARY = 29;
        internal const int MAX_ZONE_COUNT = 1024;
        internal const int MAX_ACCESS_LEVEL_COUNT = 1024;
    }

    public interface ICommandSender
    {
        void ProcessResponse(CommandArgs cmdArgs);
    }
    public interface ISALTOType
    {
        void Parse(System.Xml.XmlNode node);

        System.Xml.XmlNode GetXmlNode(System.Xml.XmlDocument xmlDoc);
    }
}
