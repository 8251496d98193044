namespace QuadeDor
{
    /// <summary>
    /// Варианты получения события
    /// </summary>
    internal enum EventEMS
    {  
        /// <summary>
        /// Самое последнее событие
        /// (не зависит от параметров функции)
        /// </summary>
        MostRecent = 0,
        /// <summary>
        /// Следующее событие вперед
        /// (не зависит от параметров функции)
        /// </summary>
        NextForward,
        /// <summary>
        /// Предыдущее событие назад
        /// (не зависит от параметров функции)
        /// </summary>
        PreviousBackward,
        /// <summary>
        /// Выбор события по его номеру
        /// </summary>
        ByNumber,
        /// <summary>
        /// Событие с наивысшим приоритетом
        /// (не зависит от параметров функции)
        /// </summary>
        HighestPriority
    }
}
