using ITV.AplApi;
using ITV.DB;
using ITV.Misc;
using ITV.Security;
using QuadeDor.apl2_run;
using static QuadeDor.SDK;
using AplSDKCntrs;
using ProtocolLibrary;
using ProtocolLibrary.Xagent;
using ProtocolLibrary.Executor;
using DebugForm;
using System.Windows.Forms;

namespace QuadeDor
{
	/// <summary>
	/// Конфигурация входа.
	/// </summary>
	class AIOInputCfg
	{
		/// <summary>
		/// Находится в ОЗ.
		/// </summary>
		internal bool IsMasked { get; private set; }
		/// <summary>
		/// Привязка к временной зоне (0..64).
		/// </summary>
		internal byte MaskTz { get; private set; }
		/// <summary>
		/// Можно узнать, что сработка была
		/// после установки на охрану.
		/// </summary>
		internal bool IsLatched { get; private set; }
		/// <summary>
		/// Задержка взятия (в мс).
		/// </summary>
		internal ushort EntryDelay { get; private set; }
		/// <summary>
		/// Задержка снятия (в мс).
		/// </summary>
		internal ushort ExitDelay { get; private set; }

		/// <summary>
		/// All values are stored as given; no range check for the time zone or delays is made here.
		/// </summary>
		internal AIOInputCfg(bool isMasked, byte maskTz,
				   bool isLathed, ushort entryDelay, ushort exitDelay)
		{
			IsMasked = isMasked;
			MaskTz = maskTz;
			IsLatched = isLathed;
			EntryDelay = entryDelay;
			ExitDelay = exitDelay;
		}
	}	
}
