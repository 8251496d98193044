using System;

namespace QuadeDor
{
    /// <summary>
    /// "Тип" события
    /// </summary>
    internal enum EventTypes
    {  
        /// <summary>
        /// Выдержка датчика
        /// </summary>
        SensorSoak = 0,
        /// <summary>
        /// Область
        /// </summary>
        Area,
        /// <summary>
        /// Зона
        /// </summary>
        Zone,
        /// <summary>
        /// Датчик
        /// </summary>
        Sensor,
        /// <summary>
        /// Общее
        /// </summary>
        General,
        /// <summary>
        /// Выход
        /// </summary>
        Output,
        /// <summary>
        /// Вход
        /// </summary>
        Input,
        /// <summary>
        /// Действие
        /// </summary>
        Action,
        /// <summary>
        /// Шлейф
        /// </summary>
        Loop,
        /// <summary>
        /// Вход/Выход
        /// </summary>
        InputOutput,
        /// <summary>
        /// Все
        /// </summary>
        All
    }
}
