namespace DbImport2.DbImport2Run
{
    /// <summary>
    /// Результат длительной операции.
    /// </summary>
    internal class LongOperationResult
    {
        /// <summary>
        /// Создает LongOperationResult.
        /// </summary>
        internal LongOperationResult(LongOperationResultCode code, string message = "")
        {
            Code    = code;
            // If no message is given, Message is an empty string rather than null.
            Message = message;
        }

        /// <summary>
        /// Код результата.
        /// </summary>
        internal LongOperationResultCode Code { get; private set; }

        /// <summary>
        /// Сообщение о результате.
        /// </summary>
        internal string Message { get; private set; }
    }

    /// <summary>
    /// Код результата длительной операции.
    /// </summary>
    internal enum LongOperationResultCode
    {
        /// <summary>
        /// Successful is the first member, so it is the enum's zero default value.
        /// </summary>
        Successful, // Завершено успешно
        Cancelled,  // Отменено
        Failed      // Произошла ошибка при выполнении
    }
}
