namespace DbImport2.DbImport2Run
{
    /// <summary>
    /// Виды reаct_ов, приходящих из TreeForm.exe.
    /// </summary>
    internal static class DbImport2Reacts
    {
        /// <summary>
        /// Отображение объекта на экран.
        /// </summary>
        internal const string ACTIVATE = "ACTIVATE";
        
        /// <summary>
        /// Скрытие объекта с экрана.
        /// </summary>
        internal const string DEACTIVATE = "DEACTIVATE";
    }
}
