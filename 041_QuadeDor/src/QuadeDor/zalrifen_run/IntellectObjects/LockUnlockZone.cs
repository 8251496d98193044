/*
 * Reads a zone's lock and unlock time-zone ids and its door list from its parameters. A time-zone
 * id that SprParser does not know becomes 0.
 */
using System.Collections.Generic;
using System.Linq;

using SharpUtils;

using QuadeDor.zalrifen_run.IntellectObjects.Base;

namespace QuadeDor.zalrifen_run.IntellectObjects {
	internal class LockUnlockZone : ZalrifenTreeBase {
		internal int LockTimeZoneId {
			get {
				var id = ItvParams.GetParamAsInt32("_lock_time_zone_id");
				return SprParser.Get().IntellectTimeZones.ContainsKey(id) ? id : 0;
			}
		}

		internal int UnlockTimeZoneId {
			get {
				var id = ItvParams.GetParamAsInt32("_unlock_time_zone_id");
				return SprParser.Get().IntellectTimeZones.ContainsKey(id) ? id : 0;
			}
		}

		internal IReadOnlyDictionary<string, uint> DoorIds {
			get {
				var doorControllers = Root.FindAllChildren<DoorIntellectObject>(true);

				var doorIds = doorControllers.ToDictionary(d => d.CoreId, d => d.Id);

				// Reads DOORS.id.0 up to count-1 and keeps the core ids that match a
				// DoorIntellectObject under Root, mapping each one to its Id. ToDictionary throws
				// if two doors share a CoreId or if the list repeats an id.
				return Enumerable.Range(0, ItvParams.GetParamAsInt32("DOORS.id.count"))
					.Select(i => ItvParams.GetParam(string.Format("DOORS.id.{0}", i)))
					.Where(doorIds.ContainsKey)
					.ToDictionary(coreId => coreId, coreId => doorIds[coreId]);
			}
		}

		internal LockUnlockZone(ITV.Misc.Msg msg) : base(msg) { }
	}
}
