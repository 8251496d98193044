using System;
using ITV.Misc;

namespace QuadeDor
{
	/// <summary>
	/// Базовый класс драйверов.
	/// </summary>
	internal abstract class DriverBase : AplTreeBase
	{
		/// <summary>
		/// Адаптировать драйвер.
		/// </summary>
		protected abstract void adaptDriver();

		/// <summary>
		/// Событие, возникающее после завершения смены драйвера.
		/// </summary>
		internal event EventHandler AfterDriverChanged;

		/// <summary>
		/// Событие, возникающее до начала смены драйвера.
		/// </summary>
		internal event EventHandler BeforeDriverChanged;

		#region AplTreeBase
		
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="msg">Конфигурация.</param>            
		internal DriverBase(Msg msg)
			: base(msg)
		{
			// The driver subscribes to the root's inits-received event at construction.
			Root.OnInitsReceived += new EventHandler(onInitsReceived);
		}

		/// <summary>
		/// Обработка инициализирующего сообщения.
		/// </summary>
		/// <param name="message">Сообщение.</param>
		protected override void onInit(Msg message)
		{
			base.onInit(message);
			// The driver is created once init parameters are available.
			adaptDriver();
		}

        /// <summary>
        /// Обработка obj.set
        /// </summary>
        /// <param name="oldParams">Предыдущие параметры.</param>
        protected override void onSetParams(Msg oldParams)
		{
			// The driver is rebuilt only when a connection parameter changes; other parameter
			// edits leave it in place.
			if (Utils.IsParamChanged(oldParams, ItvParams, "drv_type")
				|| Utils.IsParamChanged(oldParams, ItvParams, "com_baud")
				|| Utils.IsParamChanged(oldParams, ItvParams, "com_port")
				|| Utils.IsParamChanged(oldParams, ItvParams, "net_ip")
				|| Utils.IsParamChanged(oldParams, ItvParams, "net_port"))
			{
				// Before and after events bracket the rebuild so subscribers can detach from and
				// reattach to the new driver.
				if (BeforeDriverChanged != null)
				{
                    BeforeDriverChanged(this, new EventArgs());
				}
				adaptDriver();
				if (AfterDriverChanged != null)
				{
                    AfterDriverChanged(this, new EventArgs());
				}
			}
        }

		/// <summary>
		/// Обработчик события, возникающего после приема сообщений об инициализации.
		/// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Аргументы события.</param>
		private void onInitsReceived(object sender, EventArgs e)
		{
		}

		#endregion
	}
}
