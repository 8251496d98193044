using System.Drawing;
using System.Windows.Forms;
using QuadeDor.StorageObjects;

namespace PropWrapper
{
	/// <summary>
	/// TreeNode-объект, представляющий считыватель в группе считывателей в дереве устройств в окне выбора.
	/// </summary>
	internal sealed class ReaderTreeNode : TreeNode
	{
		/// <summary>
		/// Свойство признака использования считывателя.
		/// </summary>
		internal bool IsUsed { get; private set; }

		/// <summary>
		/// Считыватель.
		/// </summary>
		internal readonly CoreObject Reader;

		/// <summary>
		/// Создаёт новый экземпляр объекта - считывателя.
		/// </summary>
		/// <param name="reader">Считыватель.</param>
		/// <param name="isUsed">Индикатор уже используемого в скрипте считывателя.</param>
		/// <param name="iconIndex">Индекс иконки для отображения.</param>
		internal ReaderTreeNode(CoreObject reader, bool isUsed, int iconIndex) : base(reader.CoreName, iconIndex, iconIndex)
		{
			Reader = reader;
			SetUsed(isUsed);
		}

		/// <summary>
		/// Устанавливает состояние "используем".
		/// </summary>
		internal void SetUsed(bool isUsed)
		{
			IsUsed = isUsed;
			NodeFont = new Font(Control.DefaultFont, isUsed ? FontStyle.Bold : FontStyle.Regular);
			string s = Text;
			Text = s;
		}
	}
}
