using System;

namespace QuadeDor
{
    /// <summary>
    /// Список состояний
    /// </summary>
    internal static class FenvabexStates
    {
        /// <summary>
        /// Норма
        /// </summary>
        internal const string Norm = "NORM";
        /// <summary>
        /// Нет связи с подчиненным устройством
        /// </summary>
        internal const string Offline = "OFFLINE";
        /// <summary>
        /// Ошибка подчиненных устройств
        /// </summary>
        internal const string ChildFault = "CHILD_FAULT";
        /// <summary>
        /// Подчиненные устройства отключены
        /// </summary>
        internal const string CHILD_DISABLE = "CHILD_DISABLE";
        /// <summary>
        /// Включено
        /// </summary>
        internal const string On = "ON";
        /// <summary>
        /// Выключено
        /// </summary>
        internal const string Off = "OFF";
        /// <summary>
        /// Пожар
        /// </summary>
        internal const string Fire = "FIRE";
        /// <summary>
        /// Неисправность
        /// </summary>
        internal const string Fault = "FAULT";
        /// <summary>
        /// Тревога по совпадению
        /// </summary>
        internal const string Coincidence = "COINCIDENCE";
        /// <summary>
        /// Изоляция (тревога)
        /// </summary>
        internal const string Isolated = "ISOLATED";
        /// <summary>
        /// Тест
        /// </summary>
        internal const string Test = "TEST";
        /// <summary>
        /// Состояние
        /// </summary>
        internal const string Condition = "CONDITION";
        /// <summary>
        /// Доступно
        /// </summary>
        internal const string Enabled = "ENABLED";
        /// <summary>
        /// Автоматическая пожарная тревога
        /// </summary>
        internal const string AutoFire = "AUTO_FIRE";
        /// <summary>
        /// Предварительная пожарная тревога
        /// </summary>
        internal const string PreWarning = "PRE_WARNING";
        /// <summary>
        /// Перегрузка группы A
        /// </summary>
        internal const string OverloadA = "OVERLOAD_A";
        /// <summary>
        /// Перегрузка группы B
        /// </summary>
        internal const string OverloadB = "OVERLOAD_B";
        /// <summary>
        /// Разрыв цепи
        /// </summary>
        internal const string OpenLoop = "OPEN_LOOP";
        /// <summary>
        /// Изоляция (неисправность)
        /// </summary>
        internal const string IsolatedP = "ISOLATED_P";
        /// <summary>
        /// Отключено
        /// </summary>
        internal const string Disabled = "DISABLED";
        /// <summary>
        /// Wrong type (same serial number as existing sensor)
        /// </summary>
        internal const string WrongType = "WRONG_TYPE";
        /// <summary>
        /// Double address (same sensor address as existing sensor)
        /// </summary>
        internal const string DoubleAddress = "DOUBLE_ADDR";
        /// <summary>
        /// Предварительное состояние
        /// </summary>
        internal const string PreCondition = "PRE_CONDITION";
        /// <summary>
        /// Вызов тех. обслуживания
        /// </summary>
        internal const string Maintenance = "MAINTENANCE";
        /// <summary>
        /// Без модуля расширения
        /// </summary>
        internal const string NoType = "NO_TYPE";
        /// <summary>
        /// Set/Unset
        /// </summary>
        internal const string TwoSet = "TWO_SET";
        /// <summary>
        /// 7-сегментный
        /// </summary>
        internal const string SevenSegment = "7_SEGMENT";
        /// <summary>
        /// 7-сег+DigiSpam+LED
        /// </summary>
        internal const string LED = "LED";
        /// <summary>
        /// Совместимый с 7-сегм
        /// </summary>
        internal const string SevenSegmentC = "7_SEGMENT_C";
        /// <summary>
        /// Флаг
        /// </summary>
        internal const string Flag = "FLAG";
        /// <summary>
        /// В ожидании тревоги
        /// </summary>
        internal const string AlarmPending = "ALARM_PENDING";
    }
}
