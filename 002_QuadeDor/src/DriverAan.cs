/*
 * Creates the APL2 communication driver that the object's parameters choose, either a network or a
 * serial driver, and registers it with the root's EvmeriaCore. adaptDriver runs again each time
 * one of the connection parameters changes.
 */
using AplSDKCore;
using CoreProtocol;
using ITV.Misc;

namespace QuadeDor
{
	/// <summary>
	/// Класс драйверов APL2.
	/// </summary>
	internal class DriverAan : DriverBase
	{
		/// <summary>
		/// Драйвер.
		/// </summary>
		internal IAplDrv Driver
		{
			get;
			private set;
		}

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="msg">Параметры объекта.</param>
		internal DriverAan(Msg msg)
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
                // A drv_type of 1 selects the network driver. Any other value, including a missing
                // one, selects the serial driver.
                Driver = new AplSDKCore.AplNetworkDrv();
                (Driver as AplNetworkDrv).IPName = ItvParams.GetParam("net_ip");
                (Driver as AplNetworkDrv).IPPortName = ItvParams.GetParam("net_port");
			}
			else
			{
                Driver = new AplSDKCore.AplSerialDrv();
                (Driver as AplSerialDrv).PortName = "COM" + ItvParams.GetParam("com_port");

				var baud = (ushort)ItvParams.GetParamAsInt32("com_baud");
				(Driver as AplSerialDrv).BaudRate = baud;
				// Both read and write timeouts are 500 at 57600 baud and 2000 at any other rate.
				uint timeout = (uint)(baud == 57600 ? 500 : 2000);
                (Driver as AplSerialDrv).MaxReadTO = timeout;
				(Driver as AplSerialDrv).MaxWriteTO = timeout;
			}

			// Registration happens after all properties are set, so the core receives a fully
			// configured driver.
			GetParent<Root>().EvmeriaCore.registerDrv(Driver);
		}
	}
}
