using System.Linq;
using Salto.Run.Types;

namespace Salto.Run
{
    /// <summary>Holds the doors and maps between platform door ids and lock door ids (ExtDoorID).</summary>
    internal class DoorWorker : ObjectWorker<SaltoDoor>
    {
        /// <summary>Empty when the door is unknown.</summary>
        internal string GetSaltoId(string intellectId)
        {
            SaltoDoor door;
            lock (Lock) return Objects.TryGetValue(intellectId, out door) ? door.SaltoId : string.Empty;
        }

        /// <summary>Empty when no door has that lock id.</summary>
        internal string GetIntellectId(string saltoId)
        {
            lock (Lock) return Objects.Values.Where(d => d.SaltoId == saltoId).Select(d => d.IntellectId).FirstOrDefault() ?? string.Empty;
        }
    }
}
