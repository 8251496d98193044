using ITV.Misc;
using System.Collections.Generic;


namespace QuadeDor
{
	/// <summary>
	/// Фасадный класс для хранения иерархии XML объектов
	/// </summary>

	internal class AbcStorage
	{
		// Карта <(type,id) <-> JHardware> - индекс в дерево объектов
		private Dictionary<KeyValuePair<string, string>, JHardware> _storage;
		/// <summary>
		/// Keyed by API LID, while the hardware map is keyed by core type and id.
		/// </summary>
		private Dictionary<string, JStateList.JHardwareStat> _stateStorage;

		internal AbcStorage()
		{
			_storage = new Dictionary<KeyValuePair<string, string>, JHardware>();
			_stateStorage = new Dictionary<string, JStateList.JHardwareStat>();
		}

		internal bool TryGetHardwareByTypeId(string type, string id, out JHardware hardware)
		{
			// Lookup by core type and id is a hash lookup; lookup by LID elsewhere scans every
			// entry.
			return _storage.TryGetValue(new KeyValuePair<string, string>(type, id), out hardware);
		}

		internal bool Insert(Msg obj)
		{
			// A null result means the API params were unusable; nothing is stored then.
			JHardware hw = JHardware.CreateInstance(
				obj.GetParam("api_lid"),
				obj.GetParam("api_name"),
				string.Empty,
				obj.GetParam("api_type"),
				obj.GetParam("api_model"),
				obj.GetParam("api_descr")
			);

			if (hw != null)
				_storage[new KeyValuePair<string, string>(obj.SourceType, obj.SourceId)] = hw;

			return hw != null;
		}

		/// <summary> Построение в памяти карты всех объектов дерева с плоской структурой </summary>
		internal Dictionary<string, KeyValuePair<string, string>> GetFlatTree()
		{
			Dictionary<string, KeyValuePair<string, string>> map = new Dictionary<string, KeyValuePair<string, string>>();

			foreach (KeyValuePair<KeyValuePair<string, string>, JHardware> main in _storage)
			{
				// Add throws if two core objects carry the same LID.
				map.Add(main.Value.LID, main.Key);
			}

			return map;
		}

		internal bool GetIntellectObject(string lid, out Msg obj)
		{
			obj = null;
			foreach (KeyValuePair<KeyValuePair<string, string>, JHardware> pair in _storage)
			{
				// Linear search; with duplicate LIDs the first found in enumeration order wins.
				if (pair.Value.LID == lid)
				{
					obj = new Msg(pair.Key.Key, pair.Key.Value, string.Empty, string.Empty);
					return true;
				}
			}
			return false;
		}


		/// <summary>   Удаляет объект и его состояние из хранилища
		/// </summary>
		/// <param name="intellectObject">Удаляемый объект</param>
		internal void RemoveItem(KeyValuePair<string, string> intellectObject)
		{
			JHardware hw = null;
			// State is dropped together with the object so a later object with the same LID starts
			// from no state.
			if (_storage.TryGetValue(intellectObject, out hw) && hw != null)
			{
				lock (_stateStorage) _stateStorage.Remove(hw.LID);
				_storage.Remove(intellectObject);
			}
		}

		internal JStateList.JHardwareStat GetState(string lid)
		{
			JStateList.JHardwareStat hw = null;
			lock (_stateStorage) _stateStorage.TryGetValue(lid, out hw);

			return hw;
		}

		internal void SetState(JStateList.JHardware hw)
		{
			// The online stream's thread and the core's messages both store states.
			lock (_stateStorage) _stateStorage[hw.LID] = hw.HardwareStat;
		}
	}
}
