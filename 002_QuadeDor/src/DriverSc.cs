using AplSDKCore;
using CoreProtocol;
using ITV.Misc;
using QuadeDor.Sc;
using static QuadeDor.SDK;

namespace QuadeDor
{
	/// <summary>
	/// Класс драйверов SC.
	/// </summary>
	internal class DriverSc : DriverBase
	{
		/// <summary>
		/// Драйвер.
		/// </summary>
		internal IAplSCDrv Driver
		{
			get;
			private set;
		}

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="msg">Параметры объекта.</param>
		internal DriverSc(Msg msg)
			: base(msg)
		{
		}

		/// <summary>
		/// Создать и зарегистрировать драйвер.
		/// </summary>
		protected override void adaptDriver()
		{
			// создаем драйвер
			if (ItvParams.GetParamAsInt32("drv_type") == 1)
			{
                Driver = new AplSDKCore.AplSCNetworkDrv();
				(Driver as AplSCNetworkDrv).IPName = ItvParams.GetParam("net_ip");
				(Driver as AplSCNetworkDrv).IPPortName = ItvParams.GetParam("net_port");
			}
			else
			{
                // drv_type 1 selects the network driver; any other value falls back to serial.
                Driver = new AplSDKCore.AplSCSerialDrv();
				(Driver as AplSCSerialDrv).PortName = "COM" + ItvParams.GetParam("com_port");
				(Driver as AplSCSerialDrv).BaudRate = (ushort)ItvParams.GetParamAsInt32("com_baud");
			}

			// The new driver is registered with the shared core every time it is adapted.
			GetParent<Root>().EvmeriaCore.registerDrv(Driver);
		}
	}
}
