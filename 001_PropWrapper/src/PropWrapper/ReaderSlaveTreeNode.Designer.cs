using System.Windows.Forms;

namespace PropWrapper
{
	/// <summary>
	/// TreeNode-объект, представляющий собой Slave-устройство в дереве слэйвов в окне выбора считывателей.
	/// </summary>
	internal sealed class ReaderSlaveTreeNode : TreeNode
	{
		/// <summary>
		/// Создаёт новый экземпляр объекта - Slave-устройства.
		/// </summary>
		/// <param name="slaveName">Имя Slave-устройства.</param>
		internal ReaderSlaveTreeNode(string slaveName) : base(slaveName, 1, 1) { }
	}
}
