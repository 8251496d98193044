/*
 * Plain holder linking a sub-device, through SubDeviceFK, to a registration unit, through
 * RegistrationUnitFK, in a numbered slot. It has no base class and no JSON attributes.
 */
using System;

namespace DBObjects
{
    /// <summary>
    /// Представляет объект БД типа SubDeviceComponent
    /// </summary>
    internal sealed class SubDeviceComponent
    {
        #region properties
        internal int ID { get; set; }
        internal int SubDeviceFK { get; set; }
        internal int RegistrationUnitFK { get; set; }
        internal int Type { get; set; }
        internal int SlotID { get; set; }
        internal string SubDeviceComponentUID { get; set; }
        #endregion
    }
}
