/*
 * Represents one access point under a device and maps it to the web API. Lifecycle hooks raise
 * Dynamic with (old, new) pairs, and WriteConfig sends the door's parameters together with its
 * parent device's token. Operator actions become single-door commands addressed by this object's
 * token. Root finds the door by matching an event sender against EntranceToken or ExitToken, then
 * passes it events to publish and state reports to turn into state names.
 */
using ITV.Misc;
using SharpUtils;
using QuadeDor.WebAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeDor
{
	/// <summary>
	/// Элемент дерева точка доступа
	/// </summary>
	internal class Door : CommonTreeBase
	{
		internal EventHandler<DynamicArgs<Door>> Dynamic;

		/// <summary>
		/// Entrance and exit tokens come from the parameters; Root compares them with the sender
		/// token of incoming events to pick this door.
		/// </summary>
		internal int EntranceToken
		{
			get { return ItvParams.GetParamAsInt32("entrancetoken"); }
		}
		internal int ExitToken
		{
			get { return ItvParams.GetParamAsInt32("exittoken"); }
		}
		/// <summary>
		/// Resolved from the tree on every access; WriteConfig needs it to fill DeviceToken.
		/// </summary>
		internal Device Device
		{
			get { return GetParent<Device>(); }
		}

		/// <summary>
		/// Инициализация объекта
		/// </summary>
		/// <param name="prms">базовые параметры объекта</param>
		internal Door(Msg prms)
			: base(prms)
		{
		}

		/// <summary>
		/// Вызывается при инициализации
		/// </summary>
		/// <param name="message">Полный конфиг</param>
		protected override void onInit(Msg message)
		{
			base.onInit(message);

			Dynamic.Raise(this, new DynamicArgs<Door>(null, this));
		}

		/// <summary>
		/// Вызывается при релоаде конфига
		/// </summary>
		/// <param name="oldParams">Старый конфиг</param>
		protected override void onSetParams(Msg oldParams)
		{
			base.onSetParams(oldParams);

			Dynamic.Raise(this, new DynamicArgs<Door>(this, this));
		}

		/// <summary>
		/// Вызывается при удалении объекта
		/// </summary>
		protected override void onDelete()
		{
			Dynamic.Raise(this, new DynamicArgs<Door>(this, null));

			base.onDelete();
		}

		/// <summary>
		/// Записывает в RTD конфигурацию точки доступа
		/// </summary>
		internal async Task WriteConfig(CancellationToken token)
		{
			var req = new DoorSetRequest
			{
				Name = ItvParams.GetParam("name"),
				Token = ObjectToken,
				DeviceToken = Device.ObjectToken,
				PINTime = ItvParams.GetParamAsInt32("pintime"),
				DoorTime = ItvParams.GetParamAsInt32("doortime"),
				UnknownCardsAlarm = ItvParams.GetParamAsInt32("unknowncardsalarm"),
				AntipassbackMode = ItvParams.GetParamAsInt32("antipassbackmode"),
				DoorForcedAlarmEnabled = ItvParams.GetParamAsBool("doorforcedalarmenabled"),
				DoorLeftOpenAlarmEnabled = ItvParams.GetParamAsBool("doorleftopenalarmenabled")
			};

			await Api.DoorSet(req, token);
		}

		override protected async Task  onMessageAsync(Msg message, CancellationToken token)
		{
			// One request carrying this door's token serves whichever command the action selects;
			// unknown actions send nothing.
			var req = new CommandRequest { Token = this.ObjectToken };
			switch (message.Action)
			{
				case "NORMAL":
					await Api.DoorLock(req, token);
					break;
					
				case "FREE_PASSAGE":
					await Api.DoorUnlock(req, token);
					break;
										
				case "BLOCK":
					await Api.DoorBlock(req, token);
					break;
				case "IN":
					await Api.DoorAccessIn(req, token);
					break;

				case "OUT":
					await Api.DoorAccessOut(req, token);
					break;
			}
		}

		/// <summary>
		/// Публикует сообщение
		/// </summary>
		/// <param name="ev">Сообщение</param>
		internal void ProcessEvent(EventDetails ev)
		{
			// The check runs on the raw integer before the cast. An unknown code is published as
			// SYSTEM_MESSAGE with the event name, or with the numeric code when the name is blank,
			// and is also logged.
			if (!Enum.IsDefined(typeof(QuadeDor.WebAPI.DoorCode), ev.Message.Code))
			{
				SendMessage("SYSTEM_MESSAGE",
					new Dictionary<string, object>
						{
							{  "param0", string.IsNullOrWhiteSpace(ev.Message.Name) ? "" + ev.Message.Code : ev.Message.Name },
							{ "code", ev.Message.Code }
						});
				System.Diagnostics.Trace.TraceWarning(
					"{0}:{1}:ProcessEvent:Unrecognized message code {2}",
					CoreType, CoreId, ev.Message.Code);

				return;
			}

			var code = (QuadeDor.WebAPI.DoorCode)ev.Message.Code;
			// param0 starts as the event name and grows with card details. For example, name N
			// with facility 12, card 345 and no matching user becomes "N (12)345"; a matching user
			// adds " user name" before the bracket and puts the user id in param1.
			var param = new StringBuilder(ev.Message.Name);
			var parms = new Dictionary<string, object>();

			if (ev.CardCode.IsValidCardCode())
			{
				var facility = ev.CardCode.GetFacilityCode().ToString();
				var cardNumber = ev.CardCode.GetCardNumber().ToString();
				parms.Add("facility_code", facility);
				parms.Add("card", cardNumber);

				// A user matches when any of their cards has the same number and facility, both
				// compared as strings; the first matching user wins.
				var user = Spr.IntellectUsers.Values
					.FirstOrDefault(u => u.Cards.Any(c => c.Code == cardNumber && c.Facility == facility));
				if (user != null)
				{
					parms.Add("param1", user.Id);
					param.AppendFormat(" {0}", user.Name);
				}

				param.AppendFormat(" ({0}){1}", facility, cardNumber);
			}
			else if (!string.IsNullOrWhiteSpace(ev.CardCode))
			{
				// A card code that fails validation but is not blank is appended as is, and no
				// facility_code or card entries are added.
				param.AppendFormat(" {0}", ev.CardCode);
			}

			parms.Add("param0", param);

			string msg;

			// Only the three access-refusal codes and NOT_OPEN keep their own names; every other
			// defined door code is sent as SYSTEM_MESSAGE with the same parameters.
			switch (code)
			{
				case QuadeDor.WebAPI.DoorCode.ACCESS_DENIED:

				case QuadeDor.WebAPI.DoorCode.ACCESS_WRONG_TIME:
				case QuadeDor.WebAPI.DoorCode.ACCESS_EXPIRED:

				case QuadeDor.WebAPI.DoorCode.NOT_OPEN:

					msg = "" + code;
					break;

				default:
					msg = "SYSTEM_MESSAGE";
					break;
			}

			SendMessage(msg, parms);
		}
		/// <summary>
		/// Публикует текущее состояние
		/// </summary>
		/// <param name="details">Состояние</param>
		internal void ProcessState(DoorDetails details)
		{
			UpdateState(calculateStates(details).ToArray());
		}

		private IEnumerable<string> calculateStates(DoorDetails details)
		{
			// Undefined health gives UNKNOWN, and any health other than OK gives just its name,
			// with no hardware flags.
			if (!Enum.IsDefined(typeof(DoorHealth), details.HealthStatus))
			{
				yield return "UNKNOWN";
				yield break;
			}

			if (details.HealthStatus != DoorHealth.OK)
			{
				yield return "" + details.HealthStatus;
				yield break;
			}

			// Each DoorState member whose flag is set in HardwareState is emitted by name, in the
			// order Enum.GetValues returns them; if none match, the single state NORMAL is
			// emitted.
			foreach (var st in Enum.GetValues(typeof(DoorState)).Cast<DoorState>()
				.Where(s => details.HardwareState.HasFlag(s))
				.Select(s => "" + s).DefaultIfEmpty("NORMAL"))
			{
				yield return st;
			}
		}
	}
}
