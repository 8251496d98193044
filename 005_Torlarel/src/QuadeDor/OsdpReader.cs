/*
 * Handles one reader node in the device tree. At creation it stores the "serial" parameter. On
 * init it reports LINK_OK or LINK_LOST depending on the parent UnipassPro connection. Incoming
 * GET_INFO, RELAY_ON and RELAY_OFF actions do nothing until a device is attached through
 * InitAbstarctDevice. After that, GET_INFO is passed on to the parent Controller and the relay
 * actions go to the attached device.
 */
using System;
using SharpUtils;
using ITV.Misc;
using com.ComOcx;
using Ocx.ReaderOsdp;

namespace QuadeDor
{
	class OsdpReader : BsTreeBase
	{
		private TorlaRel.AbstractDevice _abstractReader;
		internal uint Serial;

		public OsdpReader(ITV.Misc.Msg prms) : base(prms)
		{
			Serial = (UInt32)prms.GetParamAsInt32("serial");
			initExtentionManager();
		}

		protected override void onInit(ITV.Misc.Msg message)
		{
			base.onInit(message);
			string state = "LINK_LOST";

			UnipassPro unipass = GetParent<UnipassPro>();				//	Драйвер ищет у себя родителя и проверяет для него состояние соединения
																		//	Если соединение родителя установлено,
																		//	Драйвер переходит в состояние "Готов", иначе - "Нет связи"
			if (unipass != null && unipass._abstractDevice.IsConnected)
			{
				state = "LINK_OK";
			}
			TreeBase.SendMessage(CoreMessageHelper.GetSetStateMessage(CoreType, CoreId, state));
		}


		protected override void onMessage(ITV.Misc.Msg message)
		{
			// Every action is dropped with a system notice while no device is attached, including
			// GET_INFO, which does not itself use the reader.
			if (readerIsNull()) return;

			switch (message.Action)
			{
				case "GET_INFO": 
					getUserCount();
					break;
				case "RELAY_ON":
					// Relay commands are ignored without notice when the device does not report
					// the Relay feature.
					if (_abstractReader.HasFeature(TorlaRel.Features.Relay)) _abstractReader.OpenRelay();
					break;
				case "RELAY_OFF":
					if (_abstractReader.HasFeature(TorlaRel.Features.Relay)) _abstractReader.CloseRelay();
					break;
			}
		}

		/// <summary>
		/// Вызывается команда получить количество пользоятелей
		/// </summary>
		private void getUserCount()
		{
			Controller l_parent = GetParent<Controller>();
			// No answer is produced here: a GET_DB_INFO reaction is queued on the nearest
			// Controller parent, and nothing happens if there is none.
			if (l_parent != null) l_parent.AddReact(new DeviceReactSDK(this, DeviceCommands.GET_DB_INFO, ""));
		}

		internal void InitAbstarctDevice(TorlaRel.AbstractDevice abstractReader)
		{
			_abstractReader = abstractReader;
			// Attaching connects at once, so calling this again replaces the reader and connects
			// the new one.
			_abstractReader.Connect("", 0, 100);
		}

		private bool readerIsNull()
		{
				if (_abstractReader == null)
				{
					this.SendSysMessage(dorranor_run.Properties.Resources.NoConnectionToReader);
					return true;
				}
				else return false;
		}
	}
}
