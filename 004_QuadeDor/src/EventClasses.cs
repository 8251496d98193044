using System;

namespace QuadeDor
{
    /// <summary>
    /// "Класс" событий
    /// </summary>
    internal enum EventClasses
    {
        /// <summary>
        /// Действие
        /// </summary>
        Action = 0,
        /// <summary>
        /// Пожар
        /// </summary>
        Fire,
        /// <summary>
        /// Неисправность
        /// </summary>
        Fault,
        /// <summary>
        /// Состояние
        /// </summary>
        Condition,
        /// <summary>
        /// Все без исключения
        /// </summary>
        All,
        /// <summary>
        /// Пожар и Неисправность и Состояние
        /// </summary>
        FireFaultCondition
    }
}
