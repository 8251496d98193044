/*
 * Keeps Salto zones in the worker's shared set and refreshes each zone's door ids from a door
 * list, under the shared Lock.
 */
using ITV.Misc;
using INTELLECT.Logging;
using Salto.Run.Types;
using System.Collections.Generic;
namespace Salto.Run
{
    internal class ZoneWorker : ObjectWorker<SaltoZone>
    {
        #region INITIALIZATION
        internal ZoneWorker() : base()
        { }
        #endregion
        #region OBJECT HANDLE
        internal void UpdateZonesDoorIds(List<SaltoDoor> doors, bool processNew)
        {
            lock (Lock)
            {
                foreach (SaltoZone zone in Objects.Values)
                {
                    zone.UpdateDoorIds(doors);
                }
                // Zones held in NewObjects are refreshed as well, but only when processNew is
                // true.
                if (!processNew)
                    return;
                foreach (SaltoZone zone in NewObjects)
                {
                    zone.UpdateDoorIds(doors);
                }
            }
        }
        #endregion
    }
}
