using System.Windows.Forms;

namespace PropWrapper
{
	/// <summary>
	/// TreeNode-объект, представляющий тип считывателя в дереве типов устройств в окне выбора.
	/// </summary>
	internal sealed class ReaderTypeTreeNode : TreeNode
	{
		private int _usageCounter;

		/// <summary>
		/// Внутренний тип считывателя.
		/// </summary>
		internal readonly string ReaderType;

		/// <summary>
		/// Представляемый тип считывателя.
		/// </summary>
		internal readonly string ReaderTypeName;

		/// <summary>
		/// Создаёт новый экземпляр объекта - группы типа считывателей.
		/// </summary>
		/// <param name="readerType">Внутренний тип считывателей.</param>
		/// <param name="readerTypeName">Представляемый тип считывателей.</param>
		/// <param name="iconIndex">Индекс иконки для отображения.</param>
		internal ReaderTypeTreeNode(string readerType, string readerTypeName, int iconIndex)
			: base(readerTypeName, iconIndex, iconIndex)
		{
			_usageCounter = 0;
			ReaderType = readerType;
			ReaderTypeName = readerTypeName;
		}

		/// <summary>
		/// Изменяет счётчик использования элементов (null - сброс).
		/// </summary>
		/// <param name="delta">Размер смещения.</param>
		internal void ShiftCounter(int? delta)
		{
			if (!delta.HasValue)
			{
				_usageCounter = 0;
				Text = ReaderTypeName;
			}
			else
			{
				_usageCounter += delta.Value;
				if (_usageCounter <= 0)
				{
					_usageCounter = 0;
					Text = ReaderTypeName;
				}
				else Text = string.Format("{0} ({1})", ReaderTypeName, _usageCounter);
			}
		}
	}
}
