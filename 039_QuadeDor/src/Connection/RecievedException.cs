/*
 * An exception that carries a parameter string and, when given, a read-only view of the device
 * bytes that were being handled.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace QuadeDor.Connection
{
	internal class RecievedException : System.Exception
	{
		internal string Param { get; private set; }
		internal ReadOnlyCollection<byte> DeviceData { get; private set; }

		internal RecievedException(string param, IList<byte> workedData = null)
		{
			Param = param;
			if (workedData != null)
				DeviceData = new ReadOnlyCollection<byte>(workedData);
		}
	}
}
