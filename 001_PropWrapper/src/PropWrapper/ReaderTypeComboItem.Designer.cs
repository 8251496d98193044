namespace PropWrapper
{
	/// <summary>
	/// Объект, представляющий тип считывателя в комбо-боксе типов устройств.
	/// </summary>
	internal sealed class ReaderTypeComboItem
	{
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
		internal ReaderTypeComboItem(string readerType, string readerTypeName)
		{
			ReaderType = readerType;
			ReaderTypeName = readerTypeName;
		}

		/// <summary>
		/// Основной метод - выводит представление объекта.
		/// </summary>
		public override string ToString()
		{
			return ReaderTypeName;
		}
	}
}
