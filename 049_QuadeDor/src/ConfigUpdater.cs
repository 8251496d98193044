/*
 * Reconciles the core's object tree with the hardware list returned by the API. Sync first builds
 * a flat map from lid to (type, id) out of AbcStorage, adding "-1" for the root. It then walks the
 * API tree from the children of "-1", collecting an update for each known lid and a create for
 * each new lid whose master is already mapped. Stored lids that the API no longer lists get delete
 * messages. All collected messages are sent to the core only at the end. The fields are set by
 * Sync, so the private methods work only within it.
 */
using System;
using System.Collections.Generic;
using SharpHandlers;
using ITV.Misc;
using System.Linq;
using QuadeDor.xabc_run.Properties;

namespace QuadeDor
{
    /// <summary> Обновляет конфигурацию (новая структура по данным из API)
    /// Config refresh (applies the new structure)
    /// </summary>
    internal class ConfigUpdater
	{
		private Dictionary<string, KeyValuePair<string, string>> _flatTree;
		private List<Msg> _changesList;
		private JHardwareList _hardwareList;

		/// <summary>
		/// Looks at objects of the same type whose id starts with parentId and returns the first
		/// parentId.N, counting from 1, that none of them uses exactly. For example, with 3.1 and
		/// 3.2 taken, it returns 3.3. It throws once 9999 is reached.
		/// </summary>
		private string getFreeChildId(string parentId, string type)
		{
			var objects = _flatTree.Values.ToList().FindAll(x => (x.Key == type && x.Value.StartsWith(parentId)));
			//Зарезервировали 10000 шт макс
			for (int i = 1; i < 10000; i++)
			{
				string newId = String.Format("{0}.{1}", parentId, i);
				if (objects.FindIndex(x => x.Value == newId) == -1)
				{
					return newId;
				}
			}
			throw new InvalidOperationException(
					String.Format(Resources.UnableToSetObjectId, parentId, type)
			);
		}

		private void processRecurse(string lid)
		{
			bool isObjectExist = _flatTree.ContainsKey(lid);
			JHardware hardware = null;
			bool isHardwareExist = _hardwareList.IsLidExist(lid, out hardware);
			var childs = _hardwareList.GetChildsByMaster(lid);
			var Name = hardware != null ? Utils.FixParam(hardware.Name) : string.Empty;

			if (isHardwareExist && isObjectExist)
			{
				//update
				var msg = SharpUtils.CoreMessageHelper.GetUpdateObjectMessage(_flatTree[lid].Key, _flatTree[lid].Value, new Dictionary<string, object>());
				// Names take the form "name (id)", for example "Door (3.2)".
				msg.SetParam("name", String.Format("{0} ({1})", Name, _flatTree[lid].Value));
				hardware.InjectParams(msg);

				_changesList.Add(msg);
			}
			else if (isHardwareExist && !isObjectExist)
			{

				string masterLid = _hardwareList.GetMasterByChild(lid);
				// A new lid is created only under a master that is already mapped. New objects are
				// added to the map at once, so their own children, visited next, find them here.
				if (_flatTree.ContainsKey(masterLid))
				{
					string type = ObjUtils.GetChildTypeByKind(_flatTree[masterLid].Key, hardware.HardwareKind);
					string newId = getFreeChildId(_flatTree[masterLid].Value, type);

					if (!String.IsNullOrEmpty(masterLid) && !String.IsNullOrEmpty(newId) && !String.IsNullOrEmpty(type))
					{
						//create
						var msg = SharpUtils.CoreMessageHelper.GetCreateObjectMessage(type, _flatTree[masterLid].Value, new Dictionary<string, object>());
						msg.SetParam("name", String.Format("{0} ({1})", Name, newId));
						hardware.InjectParams(msg);

						_changesList.Add(msg);
						_flatTree.Add(lid, new KeyValuePair<string, string>(type, newId));
					}
				}


			}
			else if (!isHardwareExist && isObjectExist)
			{
				//delete
				_changesList.Add(
					  SharpUtils.CoreMessageHelper.GetDeleteObjectMessage(_flatTree[lid].Key, _flatTree[lid].Value)
					);
			}

			if (isHardwareExist || isHardwareExist && isObjectExist)
			{
				//recurse
				childs.ForEach(child => processRecurse(child.LID));
			}
		}

		internal void Sync(AbcStorage currentStorage, JHardwareList hardwareList, IMessageSender sender, string rootCoreId)
		{
			//Выгружаем в дерево
			_flatTree = currentStorage.GetFlatTree();
			// Mapping "-1" to the root lets top-level API items resolve the root as their master.
			_flatTree.Add("-1", new KeyValuePair<string, string>("XABC_ROOT", rootCoreId));

			_hardwareList = hardwareList;
			//наполняем change manager сообщениями
			_changesList = new List<Msg>();
			_hardwareList.GetChildsByMaster("-1").ForEach(computer => processRecurse(computer.LID));
			// The walk only reaches lids listed by the API. Stored lids missing from that list are
			// found here, and each one except "-1" gets a delete message.
			foreach (var storedLid in _flatTree.Keys.ToList())
			{
				JHardware storedHardware;
				if (storedLid != "-1" && !_hardwareList.IsLidExist(storedLid, out storedHardware))
				{
					processRecurse(storedLid);
				}
			}

			_changesList.ForEach((message) => CoreSenderSingleton.SendToCore(message));
		}
	}
}
