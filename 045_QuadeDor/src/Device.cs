/*
 * Represents one controller in the object tree and connects it to the web API. Its lifecycle hooks
 * announce the object through Dynamic as an (old, new) pair. Operator actions become API calls,
 * and WriteCfg writes the device first, then its doors, then a device upload. Root passes it
 * incoming events and state reports, which become published messages and a list of state names for
 * UpdateState.
 */
using ITV.Misc;
using SharpUtils;
using QuadeDor.WebAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeDor
{
	/// <summary>
	/// Элемент дерева устройство
	/// </summary>
	internal class Device : CommonTreeBase
	{
		/// <summary>
		/// Subscribers receive (old, new): (null, this) on init, (this, this) on a parameter reload
		/// and (this, null) on delete.
		/// </summary>
		internal EventHandler<DynamicArgs<Device>> Dynamic;

		/// <summary>
		/// Инициализация объекта
		/// </summary>
		/// <param name="prms">базовые параметры объекта</param>
		internal Device(Msg prms)
			: base(prms)
		{
		}

		/// <summary>
		/// Вызывается при инициализации
		/// </summary>
		/// <param name="message">Полный конфиг</param>
		override protected void onInit(Msg message)
		{
			base.onInit(message);

			Dynamic.Raise(this, new DynamicArgs<Device>(null, this));
		}

		override protected void onSetParams(Msg oldParams)
		{
			base.onSetParams(oldParams);

			Dynamic.Raise(this, new DynamicArgs<Device>(this, this));
		}

		/// <summary>
		/// Вызывается при удалении объекта
		/// </summary>
		override protected void onDelete()
		{
			Dynamic.Raise(this, new DynamicArgs<Device>(this, null));

			base.onDelete();
		}

		override protected async Task onMessageAsync(Msg message, CancellationToken token)
		{
			switch (message.Action)
			{
				// Both bulk actions send a CommandRequest with no token set; unrecognised actions
				// fall through and do nothing.
				case "NORMAL_ALL":
					await Api.DoorLockAll(new CommandRequest(), token);
					break;

				case "BLOCK_ALL":
					await Api.DoorBlockAll(new CommandRequest(), token);
					break;

				case "DEVICE_UPLOAD":
					await DeviceUpload(token);
					break;
			}
		}

		/// <summary>
		/// Записывает в RTD конфигурацию устройства и его детей
		/// </summary>
		internal async Task WriteCfg(CancellationToken token)
		{
			await Api.DeviceSet(new DeviceSetRequest
			{
				Token = ObjectToken,
				Name = ItvParams.GetParam("name"),
				Serial = ItvParams.GetParam("serial")
			}, token);
			// Doors are written in parallel, and all of them must finish before the upload starts,
			// so the upload follows the configuration just written.
			await Task.WhenAll(FindAllChildren<Door>(false).Select(d => d.WriteConfig(token)));
			await DeviceUpload(token);
		}

		/// <summary>
		/// Отравляет в RTD запрос на экспорт всех токенов хранящихся в IConfig
		/// </summary>
		/// <returns></returns>
		internal Task DeviceUpload(CancellationToken token)
		{
			var req = new DeviceUploadRequest 
			{
				Tokens = new List<int> { ObjectToken } 
			};
			return Api.DeviceUpload(req, token);
		}

		/// <summary>
		/// Публикует сообщение
		/// </summary>
		/// <param name="ev">Сообщение</param>
		internal void ProcessEvent(EventDetails ev)
		{
			// The cast happens before the check, and an undefined code keeps its numeric value, so
			// "" + code gives digits rather than a member name.
			var code = (QuadeDor.WebAPI.DeviceCode)ev.Message.Code;
			if (!Enum.IsDefined(typeof(QuadeDor.WebAPI.DeviceCode), code))
			{
				SendMessage("SYSTEM_MESSAGE",
					new Dictionary<string, object>
						{
							{ "param0", string.IsNullOrWhiteSpace(ev.Message.Name) ? "" + code : ev.Message.Name },
							{ "code", ev.Message.Code }
						});
				System.Diagnostics.Trace.TraceWarning(
					"{0}:{1}:ProcessEvent:Unrecognized message code {2}",
					CoreType, CoreId, ev.Message.Code);

				return;
			}

			string msg;
			// Both fault codes collapse into one FAULT message; every other defined code is
			// published under its enum member name, with the event name as the parameter.
			if (code == QuadeDor.WebAPI.DeviceCode.FAULT_CURRENT || code == QuadeDor.WebAPI.DeviceCode.FAULT_BATTERY)
			{
				msg = "FAULT";
			}
			else
			{
				msg = "" + code;
			}

			SendMessage(msg, ev.Message.Name);
		}

		/// <summary>
		/// Публикует текущее состояние
		/// </summary>
		/// <param name="details">Состояние</param>
		internal void ProcessState(DeviceDetails details)
		{
			UpdateState(calculateStates(details).ToArray());
		}

		/// <summary>
		/// Вычисляет текущее состояние
		/// </summary>
		/// <param name="details">Состояние</param>
		private IEnumerable<string> calculateStates(DeviceDetails details)
		{
			// An undefined health value yields just UNKNOWN and ends the list.
			if (!Enum.IsDefined(typeof(DeviceHealth), details.HealthStatus))
			{
				yield return "UNKNOWN";
				yield break;
			}

			// These three health values end the list on their own, with no tamper or battery
			// entries.
			switch (details.HealthStatus)
			{
				case DeviceHealth.NOT_CONNECTED:
				case DeviceHealth.DEVICE_FAULT:
				case DeviceHealth.NOT_INITIALIZED:
					yield return "" + details.HealthStatus;
					yield break;
			}

			if (details.TamperAlarm)
				yield return "TAMPER";

			if (details.BatteryLevel != BatteryLevel.BATTERY_NORM)
				yield return "" + details.BatteryLevel;

			// Health always comes last; for example, with tamper set and a battery level other
			// than BATTERY_NORM, the list is TAMPER, the battery level name, then the health name.
			yield return "" + details.HealthStatus;
		}
	}
}
