/*
 * Two tree node types built from a tree message: a controller and a device. Each returns its
 * identifying key by reading one named parameter from ItvParams, so the key is whatever the
 * message carried. The device also starts with a fresh, empty DeviceState.
 */
using JalmeMex.run.Notices;
using SharpHandlers;
using SharpUtils;

namespace JalmeMex.run.Devices
{
	internal class Controller : JalmeMexTreeBase
	{
		internal Controller(ITV.Misc.Msg prms)
			: base(prms)
		{
		}

		protected override void onInit(ITV.Misc.Msg message)
		{
			base.onInit(message);
		}

		#region Internal Methods

		/// <summary>
		/// Получить ключ-идентификатор контроллера.
		/// </summary>
		/// <returns>Ключ-идентификатор.</returns>
		internal string GetDeviceKey()
		{
			return ItvParams.GetParam("ctrl_key");
		}
		#endregion
	}

	class Device : JalmeMexTreeBase
	{

		#region Constructors
		internal Device(ITV.Misc.Msg prms)
			: base(prms)
		{
			State = new Utils.DeviceState();
		}
		#endregion

		#region Internal Methods

		/// <summary>
		/// Получить ключ-идентификатор устройства.
		/// </summary>
		/// <returns>Ключ-идентификатор.</returns>
		internal string GetKey()
		{
			return ItvParams.GetParam("service_key");
		}

		#endregion
	}
}
