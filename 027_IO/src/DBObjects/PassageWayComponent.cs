/*
 * Plain holder for one component of a passageway, linked to it through PassagewayFK. Unlike the
 * DBObject types it has no base class and no JSON attributes.
 */
namespace DBObjects
{
    /// <summary>
    /// Представляет объект БД типа PassagewayComponent
    /// </summary>
    internal sealed class PassageWayComponent
    {
        #region properties
        internal int ID { get; set; }
        internal int PassagewayFK { get; set; }
        internal int Side { get; set; }
        internal string DeviceType { get; set; }
        internal string Address { get; set; }
        internal string PassagewayComponentUID { get; set; }
        #endregion
    }
}
